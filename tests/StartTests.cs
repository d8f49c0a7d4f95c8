/*
 * Runs the program with no commands and checks that the save and hall managers exist and the login
 * panel is active.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void Launcher_starts_every_manager_and_opens_the_login_panel()
    {
        Assert.Equal(0, Program.Run(new string[0], System.IO.TextReader.Null));
        Assert.True(Singleton<SaveManager>.HasInstance);
        Assert.True(Singleton<HallWorld>.HasInstance);
        Assert.True(PrefabSingleton<UILoginPanel>.Instance.gameObject.activeInHierarchy);
    }
}
