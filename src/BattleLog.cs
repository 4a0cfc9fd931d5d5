/*
 * Holds one battle record in a form that both protobuf-net and the CodeTitans JSON serializer can
 * read and write. BattleResult carries the outcome and rewards, and BattleLog bundles it with the
 * start-up info and the rounds. The rounds live in one list, which protobuf-net reads directly and
 * JSON reaches through an array property. The helper methods cope with a missing result, and
 * TestReport builds and caches a fixed sample log.
 */
using System.Collections.Generic;
using System.IO.Compression;
using CodeTitans.JSon;
using ProtoBuf;
using CodeTitans.JSon.Serialization;

[JSonSerializable]
[ProtoContract]
public class BattleResult
{
    /// <summary>
    /// The ProtoMember numbers are the wire tags, so existing data depends on them staying the
    /// same. SuppressThrowWhenMissing lets JSON input leave the field out, which keeps its default.
    /// </summary>
    [ProtoMember(1), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_winner;

    [ProtoMember(2), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_experience;

    [ProtoMember(3), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_money;

    [ProtoMember(4), JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_soulFragment;

    [ProtoMember(5), JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_getItems;

    [ProtoMember(6), JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_getMaids = new int[0];

    [ProtoMember(7), JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_combineMaid;

    [ProtoMember(8), JSonMember(SuppressThrowWhenMissing = true)] 
    public int m_restoreAP;

    [ProtoMember(9), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_restoreBP;

    [ProtoMember(10), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_pvpScore;

    [ProtoMember(11), JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_pvpItems;

    [ProtoMember(12), JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_deadMaids;

    [ProtoMember(13), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_towerScore;

    [ProtoMember(14), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_quickBattle;

    /// <summary>
    /// This field has no ProtoMember, so protobuf-net neither writes nor reads it. It starts as an
    /// empty array, which GetCatchedMaids hands out as is.
    /// </summary>
    public int[] m_catchedMaids = new int[0];
}

public class BattleUnitPRS
{
    public int id;

    public float[] m_rootPos;

    public float[] m_texturePos;

    public float[] m_textureScl;

    public float[] m_barPos;
}

[ProtoContract]
[JSonSerializable]
public class BattleLog
{
    [ProtoMember(1), JSonMember(SuppressThrowWhenMissing = true)]
    public BattleInitInfo m_init;

    [ProtoMember(3), JSonMember(SuppressThrowWhenMissing = true)]
    public BattleResult m_battleResult;

    [ProtoMember(2)]
    public List<BattleRound> m_roundList = new List<BattleRound>();

    /// <summary>
    /// Each read returns a new array, so replacing its slots does not touch m_roundList. The setter
    /// replaces the list's whole content, and List.AddRange rejects a null value.
    /// </summary>
    [JSonMember(SuppressThrowWhenMissing = true)]
    public BattleRound[] m_rounds
    {
        get
        {
            return m_roundList.ToArray();
        }
        set
        {
            m_roundList.Clear();
            m_roundList.AddRange(value);
        }
    }

    /// <summary>
    /// None of the fields from here on has a ProtoMember, so protobuf-net leaves them all out.
    /// </summary>
    public string[] m_requiredReses;

    public int[] m_swapPosArray;

    public BattleUnitPRS[] m_foePRS;

    public string m_BGPath;

    public string m_BGM;

    public bool m_hideItemBar;

    public bool m_isServerBattle;

    public E_BattleType m_battleType;

    private static BattleLog s_testReport;

    public bool IsVictory()
    {
        // A winner of 0 counts as a victory, and a log with no result is never a victory.
        return m_battleResult != null &&m_battleResult.m_winner == 0;
    }

    public int[] GetDroppedItems()
    {
        // Never returns null: a missing result and a missing item list both give an empty array.
        return m_battleResult != null ? (m_battleResult.m_getItems != null ? m_battleResult.m_getItems : new int[0]) : new int[0];
    }

    public int[] GetCatchedMaids()
    {
        // Returns the result's own array rather than a copy, so changing it changes the result.
        return m_battleResult != null ? m_battleResult.m_catchedMaids : new int[0];
    }

    
    public void Save(string path)
    {
        
    }
    
    public static BattleLog Load(string path)
    {
        return null;
    }

    public static BattleLog TestReport
    {
        get
        {
            // Built on first access and kept in a static field, so later calls return the same
            // instance and any change made to it persists.
            if (s_testReport != null)
            {
                return s_testReport;
            }

            // Only the two init teams are filled and m_battleResult stays null, so IsVictory is
            // false and GetDroppedItems is empty for this report.
            s_testReport = new BattleLog();
            s_testReport.m_init = new BattleInitInfo();
            s_testReport.m_init.m_team1Init = new BattleInitTeam();
            // Team one has four fighters: the leader first with no position set, then the others
            // at positions 1 to 3.
            s_testReport.m_init.m_team1Init.m_fighters = new BattleInitFighter[]
                {
                    new BattleInitFighter()
                        {
                            m_maidID = 3020,
                            m_maidLV = 35,
                            m_form = 2,
                            m_type = (int)E_BattleUnitType.Leader
                        },
                    new BattleInitFighter()
                        {
                            m_maidID = 3012,
                            m_maidLV = 32,
                            m_form = 2,
                            m_pos = 1
                        },
                    new BattleInitFighter()
                        {
                            m_maidID = 3001,
                            m_maidLV = 35,
                            m_form = 2,
                            m_pos = 2
                        },
                    new BattleInitFighter()
                        {
                            m_maidID = 3014,
                            m_maidLV = 30,
                            m_form = 2,
                            m_pos = 3
                        }
                };
            s_testReport.m_init.m_team2Init = new BattleInitTeam();
            // Team two has five fighters at positions 5 to 9, with its leader at 5.
            s_testReport.m_init.m_team2Init.m_fighters = new BattleInitFighter[]
                {
                    new BattleInitFighter()
                    {
                        m_maidID = 3010,
                        m_maidLV = 32,
                        m_form = 2,
                        m_pos = 5,
                        m_type = (int)E_BattleUnitType.Leader
                    },
                    new BattleInitFighter()
                    {
                        m_maidID = 3008,
                        m_maidLV = 30,
                        m_form = 2,
                        m_pos = 6
                    },
                    new BattleInitFighter()
                    {
                        m_maidID = 3021,
                        m_maidLV = 30,
                        m_form = 2,
                        m_pos = 7
                    },
                    new BattleInitFighter()
                    {
                        m_maidID = 3012,
                        m_maidLV = 32,
                        m_form = 2,
                        m_pos = 8
                    },
                    new BattleInitFighter()
                    {
                        m_maidID = 3003,
                        m_maidLV = 30,
                        m_form = 2,
                        m_pos = 9
                    }
                };

            return s_testReport;
        }
    }
}
