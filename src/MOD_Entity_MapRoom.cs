/*
 * Map room entity: GetConfig casts Config to MapRoomConfig, giving null for other types, and
 * PreEnterRoom awaits opening the map view panel with that config and this room.
 */
using System.Threading.Tasks;

public class MOD_Entity_MapRoom : MOD_Entity_BaseRoom
{
    public override Task Install(BaseRoomConfig config)
    {
        return base.Install(config);
    }

    public MapRoomConfig GetConfig()
    {
        return Config as MapRoomConfig;
    }

    protected override void FreshData()
    {
    }

    public override async Task PreEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        MapRoomConfig config = GetConfig();
        await PrefabSingleton<UIMapViewPanel>.Instance.Open(config, this);
    }
}
