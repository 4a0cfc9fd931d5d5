/*
 * Empty role-creation menu and controller classes whose behaviour comes from their bases.
 */
using UnityEngine;

public class MenuRoleCreate : MenuBase<MenuRoleCreate>
{
	
}
public class UIMenuRoleCreate : MenuRootController
{

}
