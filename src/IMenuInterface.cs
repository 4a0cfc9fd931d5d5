/// <summary>
/// Contract for a menu that its root controller can show, hide and unload.
/// </summary>
public interface IMenuInterface
{
    string MenuName { get; }

    MenuRootController Controller { get; set; }

    bool IsFullScreen { get; }

    void Show(bool isModal);

    void Hide();

    void Unload();
}
