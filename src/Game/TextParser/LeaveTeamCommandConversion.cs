
namespace Game.TextParser
{
    public partial class LeaveTeamCommandConversion
    {
    }
}
