/*
 * Refreshes the player header from the local player's profile, once at Start and then every
 * second. It shows name, level and experience bar, VIP badge, monthly badge, money and gold, and
 * AP and BP values with their fill bars. It returns early while the component is disabled or
 * before a local player exists.
 */
using UnityEngine;

public class UIPlayerInfoBoard : MonoBehaviour
{

    public UILabel m_lbPlayerName;
    public UILabel m_lbPlayerLevel;
    public UISprite m_spPlayerExp;

    public UILabel m_lbVIPLevel;
    public UISprite m_spVIP;
    public UISprite m_spMonthly;


    public UILabel m_lbMoney;
    public UILabel m_lbGold;

    public UILabel m_lbAPCurrent;
    public UILabel m_lbAPMax;
    public UISprite m_spAP;

    public UILabel m_lbBPCurrent;
    public UILabel m_lbBPMax;
    public UISprite m_spBP;

    public void Start()
    {
        // The repeating call first fires after one second, so the direct call below fills the
        // board right away.
        InvokeRepeating("UpdatePlayerInfo", 1.0f, 1.0f);
        UpdatePlayerInfo();
    }

    public void UpdatePlayerInfo()
    {
		// A repeating invoke keeps firing on a disabled component, so this check is what pauses
		// the refresh.
		if (enabled == false) {
            return;
        }

        if (!Singleton<PlayerInfoManager>.HasInstance || Singleton<PlayerInfoManager>.ins.LocalPlayer == null)
        {
            return;
        }
        PlayerInfo player = Singleton<PlayerInfoManager>.ins.LocalPlayer;

        m_lbPlayerName.text = player.profile.name;

        // display level and exp
        m_lbPlayerLevel.text = player.profile.lv.ToString();
        if (player.profile.lv < PlayerInfo.MaxLevel)
        {
            float currentExp = (float)player.profile.exp;
            float thisLevelExp = PlayerInfo.GetExpByLevel(player.profile.lv);
            float nextLevelExp = PlayerInfo.GetExpByLevel(player.profile.lv + 1);
            // Fill shows progress within the current level. If GetExpByLevel gives 100 for this
            // level and 200 for the next and the player has 150, then (150-100)/(200-100) gives
            // 0.5.
            m_spPlayerExp.fillAmount = (currentExp - thisLevelExp) / (nextLevelExp - thisLevelExp);
        }
        else
        {
            m_spPlayerExp.fillAmount = 1.0f;
        }


        // display vip lavel
        if (player.profile.vipLv == 0)
        {
            m_lbVIPLevel.text = string.Empty;
            // The badge is hidden by scaling it to zero rather than deactivating it; the other
            // branch restores its visible size.
            m_spVIP.cachedTransform.localScale = new Vector3(0, 0, 1);
        }
        else
        {
            m_spVIP.cachedTransform.localScale = new Vector3(80, 26, 1);
            // Levels 1 to 4 use vip123, 5 to 7 use vip456, and 8 and up use vip789.
            if (player.profile.vipLv > 7)
            {
                m_spVIP.spriteName = "vip789";
            }
            else if (player.profile.vipLv > 4)
            {
                m_spVIP.spriteName = "vip456";
            }
            else
            {
                m_spVIP.spriteName = "vip123";
            }
            m_lbVIPLevel.text = "VIP " + player.profile.vipLv.ToString();
        }

        // display monthly info
        if (player.profile.IsMonthlyPlayer == false)
        {
            m_spMonthly.cachedTransform.localScale = new Vector3(0, 0, 1);
        }
        else
        {
            m_spMonthly.cachedTransform.localScale = new Vector3(26, 26, 1);
        }

        m_lbMoney.text = player.profile.money.ToString();
        m_lbGold.text = player.profile.gold.ToString();

        m_lbAPCurrent.text = player.profile.CurAP.ToString();
        m_lbAPMax.text = player.profile.MaxAP.ToString();
        m_spAP.fillAmount = (float)player.profile.CurAP / (float)player.profile.MaxAP;

        m_lbBPCurrent.text = player.profile.CurBP.ToString();
        m_lbBPMax.text = player.profile.MaxBP.ToString();
        m_spBP.fillAmount = (float)player.profile.CurBP / (float)player.profile.MaxBP;
    }
}
