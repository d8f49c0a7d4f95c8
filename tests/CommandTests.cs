/*
 * Runs the program on typed commands at the title menu and checks the panels left open: a click
 * naming a missing object is printed as an error without failing the run, and the back key closes
 * panels from the top.
 */
using System.IO;
using Xunit;

public class CommandTests
{
    [Fact]
    public void The_title_menu_answers_clicks_typed_at_the_player()
    {
        var output = new StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        try { Assert.Equal(0, Program.Run(new string[0], new StringReader("click UILoginPanel LimitedButton_Set\nclick UILoginPanel NoSuchButton\n"))); }
        finally { System.Console.SetOut(console); }
        Assert.Contains(Commands.OpenPanels(), p => p is UIGameSetPanel);
        Assert.Contains("no active object NoSuchButton in UILoginPanel", output.ToString());
    }

    [Fact]
    public void The_back_key_closes_the_topmost_panel_and_leaves_the_one_below_open()
    {
        HubTests.Play("click UILoginPanel LimitedButton_Notice\nclick UILoginPanel LimitedButton_Set\n");
        Assert.Contains(Commands.OpenPanels(), p => p is UIGameSetPanel);
        // Escape must close only the settings panel, the one opened last.
        HubTests.Then("key Escape\n");
        Assert.DoesNotContain(Commands.OpenPanels(), p => p is UIGameSetPanel);
        Assert.Contains(Commands.OpenPanels(), p => p is UIBulletinBoardPanel);
    }
}
