using System.Collections.Generic;
using CodeTitans.JSon;

/// <summary>
/// The player's state as the server sends it with the "onPlayer" push.
/// </summary>
[JSonSerializable]
public class PlayerInfo
{
    [JSonMember]
    public long id;
    [JSonMember]
    public string uid;
    [JSonMember]
    public ProfileInfo profile = new ProfileInfo();
    [JSonMember(SuppressThrowWhenMissing = true)]
    public ItemInfo[] items = new ItemInfo[0];
    [JSonMember(SuppressThrowWhenMissing = true)]
    public MaidInfo[] maids = new MaidInfo[0];
    [JSonMember(SuppressThrowWhenMissing = true)]
    public List<CarriageInfo> carriageList = new List<CarriageInfo>();
    /// <summary>
    /// The alchemy pots, as the "onPlayerChange" push of area.alchemyHandler.getAlchemyInfo gives them.
    /// </summary>
    public AlchemyPotInfo[] pots = new AlchemyPotInfo[0];

    public List<MaidInfo> maidList
    {
        get { return new List<MaidInfo>(maids); }
    }

    public static int MaxLevel
    {
        get
        {
            PlayerLevelConfigure[] levels = StaticConfigure.ins.playerLevels;
            return levels.Length == 0 ? 1 : levels[levels.Length - 1].level;
        }
    }

    /// <summary>
    /// Total exp at which the level starts; 0 for a level with no row.
    /// </summary>
    public static int GetExpByLevel(int level)
    {
        PlayerLevelConfigure row = StaticConfigure.ins.playerLevels.Find(x => x.level == level);
        return row == null ? 0 : row.exp;
    }

    /// <summary>
    /// The player of local mode, with no server.
    /// </summary>
    public static PlayerInfo GetDefaultPlayerInfo()
    {
        PlayerInfo info = new PlayerInfo();
        info.id = 1;
        info.uid = "local";
        info.profile.name = "Local";
        info.profile.lv = 1;
        info.profile.AP = StaticConfigure.ins.playerAttr.maxAP;
        info.profile.BP = StaticConfigure.ins.playerAttr.maxBP;
        info.profile.gold = 1000;
        info.profile.money = 1000;
        return info;
    }
}
