/*
 * A menu controller whose Initialize takes an onClose callback and sets up nothing.
 */
using System;

//*********************************************************************
//  controller of MenuTower
//*********************************************************************
public class UIMenuTower : MenuRootController
{
    public void Initialize(Action onClose)
    {
    }
}
