    /*
     * Shows a skill's localized name and description in two labels, and hides the whole panel by
     * deactivating its GameObject.
     */
    using UnityEngine;

public class UISkillDescription : MonoBehaviour
{
    public UISprite m_sprIcon;
    public UILabel m_lbName;
    public UILabel m_lbDesc;

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetSkill( SkillConfigure conf)
    {
        // Activating first means a panel left hidden by Hide shows again each time a skill is set.
        gameObject.SetActive(true);

        // name description
        m_lbName.text = Localization.instance.Get(conf.name);
        m_lbDesc.text = Localization.instance.Get(conf.description);
    }

    public void SetSkill(AlchemySkillConfigure conf)
    {
        gameObject.SetActive(true);

        // name description
        m_lbName.text = Localization.instance.Get(conf.name);
        m_lbDesc.text = Localization.instance.Get(conf.description);
    }

}
