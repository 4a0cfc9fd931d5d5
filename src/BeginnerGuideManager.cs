using System;
using UnityEngine;

//*************************************************************************
/// <summary>
/// The new player's beginner guide: its tutorials run one after another, each started when the one
/// before it ends (TutorialBehaviour.OnTutorialEnd calls NextState), which is then destroyed.
/// After the last one the game goes to the lobby.
/// </summary>
//*************************************************************************
public class BeginnerGuideManager
{
    private static BeginnerGuideManager s_instance;

    /// <summary>
    /// The reward a guided tour shows at its end.
    /// </summary>
    public static CKReward[] CommonReward = { new CKReward() { type = (int)CKReward.E_Type.Money, count = 1000 } };

    private static readonly Type[] s_states = { typeof(BGB_CreateRole), typeof(BGB2_MaouBattle), typeof(BGB_GameTarget), typeof(BGB_GetNewMaids), typeof(BGB2_BattleAndStrengthen) };
    private int m_state = -1;
    private MonoBehaviour m_current;

    public static BeginnerGuideManager Instance()
    {
        if (s_instance == null) {
            s_instance = new BeginnerGuideManager();
        }
        return s_instance;
    }

    public void NextState()
    {
        if (m_current != null) {
            UnityEngine.Object.Destroy(m_current.gameObject);
        }
        if (++m_state < s_states.Length) {
            m_current = MonoUtil.CreateBehaviour(s_states[m_state]);
            return;
        }
        m_state = -1;
        MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Lobby));
    }
}
