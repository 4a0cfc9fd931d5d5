using UnityEngine;

//*********************************************************************
//  controller of MenuWorldMap: the stage the player picked, the main-line level window and the
//  activity banners
//*********************************************************************
public class UIMenuWorldMap : MenuRootController
{
    public GameObject m_levelWindow;
    public UIGrid m_activityGrid;

    public int SelectId { get; set; }
    public int SelectArrayIdIndex { get; set; }
    public bool SelectLevel { get; set; }

    public void ShowLevel()
    {
        m_levelWindow.SetActive(true);
    }

    /// <summary>
    /// The banner of the index-th activity, or null when there are fewer.
    /// </summary>
    public Transform GetActivityBanner(int index)
    {
        return index < m_activityGrid.transform.childCount ? m_activityGrid.transform.GetChild(index) : null;
    }
}
