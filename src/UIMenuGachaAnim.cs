using UnityEngine;

//*********************************************************************
/// <summary>
/// controller of MenuGachaAnim: shows the drawn maids one after another, each for m_showTime
/// seconds or until a tap (OnNext), and unloads the menu after the last one
/// </summary>
//*********************************************************************
public class UIMenuGachaAnim : MenuRootController
{
    public UITexture m_texMaid;         // whole picture of the shown maid
    public UILabel m_lbName;            // name of the shown maid
    public float m_showTime = 2.0f;     // seconds each maid stays

    private int[] m_maidIDs;
    private int m_index;
    private float m_shownTime;

    public void Initialize(int[] maidIDs)
    {
        m_maidIDs = maidIDs;
        m_index = -1;
        OnNext();
    }

    private void Update()
    {
        if( m_maidIDs == null ) {
            return;
        }
        m_shownTime += Time.deltaTime;
        if( m_shownTime >= m_showTime ) {
            OnNext();
        }
    }

    private void OnNext()
    {
        if( m_maidIDs == null ) {
            return;
        }
        m_shownTime = 0.0f;
        m_index++;
        if( m_index >= m_maidIDs.Length ) {
            m_maidIDs = null;
            Unload();
            return;
        }
        MaidConfigure conf = StaticConfigure.ins.maids.Find(x => x.id == m_maidIDs[m_index]);
        UIMaidIcon512Whole.SetTexture(m_texMaid, conf.pic1);
        m_lbName.text = Localization.instance.Get(conf.name);
    }
}
