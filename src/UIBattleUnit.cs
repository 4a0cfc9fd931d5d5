using UnityEngine;

/// <summary>
/// A unit on the battle menu: its picture in its form and its health.
/// </summary>
public class UIBattleUnit : MonoBehaviour
{
    public UITexture m_texture;
    public UILabel m_lbState;
    private BattleUnit m_unit;

    public void Initialize(BattleUnit unit)
    {
        m_unit = unit;
        ChangeForm(unit.m_form);
    }

    public void ChangeForm(int form)
    {
        m_unit.m_form = form;
        Singleton<CKResCache>.ins.LoadMaid256(m_unit.GetSpriteName(form), res => m_texture.mainTexture = res.m_obj as Texture);
        Refresh();
    }

    public void Refresh()
    {
        m_lbState.text = m_unit.GetSpriteName(m_unit.m_form) + " HP " + m_unit.m_health + "/" + m_unit.m_maxHealth;
    }
}
