/// <summary>
/// Fills a panel with a skill's localized name and a description headed by its maids' full names,
/// comma-separated and wrapped in NGUI color tags. Both SetSkill overloads build this text the same
/// way and reactivate the panel that Hide deactivates.
/// </summary>
public class UIComboDescription : UnityEngine.MonoBehaviour
{
  public UISprite m_sprIcon;
  public UILabel m_lbName;
  public UILabel m_lbDesc;

  public void Hide()
  {
    this.gameObject.SetActive(false);
  }

  public void SetSkill(SkillConfigure conf)
  {
    this.gameObject.SetActive(true);

    this.m_lbName.text = Localization.instance.Get(conf.name);
    string text = string.Empty;
    foreach (MaidConfigure maid in conf.MaidConfs)
    {
      // The separator is added only after the first name, so two maids give "A, B" inside their
      // color tags, with no leading comma.
      if (string.IsNullOrEmpty(text) == false)
      {
        text += ", ";
      }
      text += "[ffe3b5]" + maid.FullName + "[-]";
    }
    // The newline is added only when a name was listed, so a skill with no maids shows just the
    // description.
    if (string.IsNullOrEmpty(text) == false)
    {
      text += "\n";
    }
    text += Localization.instance.Get(conf.description);
    this.m_lbDesc.text = text;
  }

  public void SetSkill(AlchemySkillConfigure conf)
  {
    this.gameObject.SetActive(true);

    this.m_lbName.text = Localization.instance.Get(conf.name);
    string text = string.Empty;
    // A null ComboMaid leaves the text empty, so both the name list and the newline are skipped.
    if (conf.ComboMaid != null)
    {
      foreach (MaidConfigure maid in conf.ComboMaid.MaidConfs)
      {
        if (string.IsNullOrEmpty(text) == false)
        {
          text += ", ";
        }
        text += "[ffe3b5]" + maid.FullName + "[-]";
      }
    }
    if (string.IsNullOrEmpty(text) == false)
    {
      text += "\n";
    }
    text += Localization.instance.Get(conf.description);
    this.m_lbDesc.text = text;
  }
}
