/// <summary>
/// 菜单处理对话框等阻断性菜单时 的 层类型
/// </summary>
public enum E_ModalLayer
{
	/// <summary>
	/// SIZE follows the real layers and counts them, 3 here.
	/// </summary>
	Normal = 0,		//	强制转换菜单为非模态，首先要更改示例isModalDefaultValue为false
	Top,			//	主层，保存上一个显示的菜单
	System,			//	一直显示最上的系统菜单
	SIZE,			//	错误时返回用
}
