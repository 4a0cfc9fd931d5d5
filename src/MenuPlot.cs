using UnityEngine;

/// <summary>
/// Menu区域
/// </summary>
public class MenuPlot : MenuBase<MenuPlot>
{
   
}
