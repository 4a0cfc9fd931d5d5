/*
 * Config rows for a tower mode. TowerConfigure holds type and state columns for six levels,
 * monster positions for five, a background and a direction, and exposes the types and states as
 * cached six-element arrays. TowerVipConfigure pairs a VIP level with a RefreshTimeMax.
 * TowerRefreshPriceConfigure pairs a RefreshTime with a Price.
 */
using CodeTitans.JSon;
using ProtoBuf;

[JSonSerializable]
[ProtoContract]
public class TowerConfigure
{
    #region save for sql  

    [ProtoMember(1)]
    [Column("id")]
    [JSonMember]
    public int ID;

    [ProtoMember(2)]
    [Column("type1")]
    [JSonMember]
    public int type1;

    [ProtoMember(3)]
    [Column("state1")]
    [JSonMember]
    public int state1;

    /// <summary>
    /// Only levels 1 to 5 have a monsterPos column; level 6 has a type and a state but no position.
    /// </summary>
    [ProtoMember(4)]
    [Column("monsterPos1")]
    [JSonMember]
    public int monsterPos1;

    [ProtoMember(5)]
    [Column("type2")]
    [JSonMember]
    public int type2;

    [ProtoMember(6)]
    [Column("state2")]
    [JSonMember]
    public int state2;

    [ProtoMember(7)]
    [Column("monsterPos2")]
    [JSonMember]
    public int monsterPos2;


    [ProtoMember(8)]
    [Column("type3")]
    [JSonMember]
    public int type3;

    [ProtoMember(9)]
    [Column("state3")]
    [JSonMember]
    public int state3;

    [ProtoMember(10)]
    [Column("monsterPos3")]
    [JSonMember]
    public int monsterPos3;


    [ProtoMember(11)]
    [Column("type4")]
    [JSonMember]
    public int type4;

    [ProtoMember(12)]
    [Column("state4")]
    [JSonMember]
    public int state4;

    [ProtoMember(13)]
    [Column("monsterPos4")]
    [JSonMember]
    public int monsterPos4;


    [ProtoMember(14)]
    [Column("type5")]
    [JSonMember]
    public int type5;

    [ProtoMember(15)]
    [Column("state5")]
    [JSonMember]
    public int state5;

    [ProtoMember(16)]
    [Column("monsterPos5")]
    [JSonMember]
    public int monsterPos5;


    [ProtoMember(17)]
    [Column("type6")]
    [JSonMember]
    public int type6;

    [ProtoMember(18)]
    [Column("state6")]
    [JSonMember]
    public int state6;

    [ProtoMember(19)]
    [Column("towerBg")]
    [JSonMember]
    public string towerBg;

    [ProtoMember(20)]
    [Column("PosDirection")]
    [JSonMember]
    public int posDirection;
    #endregion

    /// <summary>
    /// Both arrays are built once, on first read, and returned by reference. A caller writing into
    /// one changes what later readers see, and later edits to type1 to type6 or state1 to state6
    /// are not reflected.
    /// </summary>
    private int[] m_levelTypes;
    private int[] m_levelStates;

    public int[] levelTypes
    {
        get
        {
            if (m_levelTypes == null)
            {
                // Index 0 holds level 1, so levelTypes[i] is the type of level i + 1; for example,
                // levelTypes[5] is type6.
                m_levelTypes = new int[] { type1, type2, type3, type4, type5, type6 };
            }

            return m_levelTypes;
        }
    }

    public int[] levelStates
    {
        get
        {
            if (m_levelStates == null)
            {
                // Same order as levelTypes, so levelStates[i] and levelTypes[i] describe the same
                // level.
                m_levelStates = new int[] { state1, state2, state3, state4, state5, state6 };
            }

            return m_levelStates;
        }
    }
}

[JSonSerializable]
[ProtoContract]
public class TowerVipConfigure
{
    #region save for sql  

    [ProtoMember(1)]
    [Column("VipLevel")]
    [JSonMember]
    public int vipLevel;

    [ProtoMember(2)]
    [Column("RefreshTimeMax")]
    [JSonMember]
    public int refreshTimeMax;

    #endregion
}

[JSonSerializable]
[ProtoContract]
public class TowerRefreshPriceConfigure
{
    #region save for sql  

    [ProtoMember(1)]
    [Column("RefreshTime")]
    [JSonMember]
    public int refreshTime;

    [ProtoMember(2)]
    [Column("Price")]
    [JSonMember]
    public int price;

    #endregion
}
