using System;

//*********************************************************************
// Menu class of a tutorial step: a TutorialCommand's picture, bubble text and the place to tap
// (or the icon to drag) over the menus it leads through; the step's callbacks run on the touch
//*********************************************************************
public class MenuCommonTutorial : MenuBase<MenuCommonTutorial>
{
    public UIMenuCommonTutorial m_menuCtrl;    // controller of this menu

    public override bool IsFullScreen
    {
        get { return false; }
    }

    public void Show(TutorialCommand command, Action onClick, float delay)
    {
        Show(command, onClick, null, null, delay);
    }

    /// <summary>
    /// The step shows after delay seconds; it stays shown, and takes no touch, until then.
    /// </summary>
    public void Show(TutorialCommand command, Action onClick, Action<bool> onPress, Action onDrag, float delay)
    {
        SetLayer(E_ModalLayer.System);
        base.Show(true);

        m_menuCtrl = Controller as UIMenuCommonTutorial;
        m_menuCtrl.Initialize(command.m_data, onClick, onPress, onDrag, delay);
    }
}
