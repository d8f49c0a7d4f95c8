
namespace Game.TextParser
{
    public partial class DoorStateCommandConversion
    {
    }
}
