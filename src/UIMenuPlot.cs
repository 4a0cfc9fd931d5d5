/*
 * Controller for the plot menu, adding nothing to MenuRootController.
 */
using UnityEngine;


public class UIMenuPlot : MenuRootController
{
  
}
