using UnityEngine;

/// <summary>
/// Plays the battle's rounds on the battle menu, one every ROUND_TIME seconds (twice as fast when
/// sped up): an action takes its value off its target's health, and a Pause round pauses the view
/// until m_paused is cleared. When the rounds run out, the battle's finish handler runs.
/// </summary>
public class BattleView : MonoBehaviour
{
    private const float ROUND_TIME = 0.5f;
    private static BattleView s_curView;

    public bool m_paused = false;
    private BattleLog m_log;
    private int m_round = 0;
    private float m_time = 0f;
    private bool m_shaking = false;

    public static BattleView CurView
    {
        get { return s_curView; }
    }

    void Awake()
    {
        s_curView = this;
        m_log = BattleManager.ins.m_log;
    }

    void OnDestroy()
    {
        if (s_curView == this) {
            s_curView = null;
        }
    }

    void Update()
    {
        if (m_shaking) {
            Transform menu = Singleton<MenuBattle>.ins.Controller.transform;
            menu.localPosition = new Vector3(menu.localPosition.x > 0 ? -8 : 8, 0, menu.localPosition.z);
        }
        if (m_paused || m_log == null) {
            return;
        }
        m_time += Time.deltaTime * (Singleton<MenuBattle>.ins.m_speedUp ? 2 : 1);
        if (m_time < ROUND_TIME) {
            return;
        }
        m_time = 0f;
        if (m_round == m_log.m_roundList.Count) {
            m_log = null;
            if (BattleManager.ins.m_onFinish != null) {
                BattleManager.ins.m_onFinish();
            }
            return;
        }
        BattleRound round = m_log.m_roundList[m_round++];
        if (round.m_action == (int)E_BattleAction.Pause) {
            m_paused = true;
            return;
        }
        BattleUnit target = m_log.m_init.AllUnits.Find(x => x.m_position == round.m_target);
        target.m_health = Mathf.Max(0, target.m_health - round.m_value);
        Debug.Log("Battle round " + m_round + ": " + (E_BattleAction)round.m_action + " from seat " + round.m_actor + " on seat " + round.m_target + ", HP " + target.m_health + "/" + target.m_maxHealth);
        Singleton<MenuBattle>.ins.m_menuCtrl.Refresh();
    }

    /// <summary>
    /// The battle menu shakes until stopped.
    /// </summary>
    public static void ShakeScreen(bool on)
    {
        s_curView.m_shaking = on;
        Transform menu = Singleton<MenuBattle>.ins.Controller.transform;
        menu.localPosition = new Vector3(0, 0, menu.localPosition.z);
    }

    public static void ScreenFlash()
    {
        UISprite flash = Singleton<MenuBattle>.ins.m_menuCtrl.m_flash;
        flash.alpha = 1f;
        TweenAlpha.Begin(flash.gameObject, 0.5f, 0f);
    }
}
