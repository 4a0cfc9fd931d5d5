/*
 * Exposes the TweenAlpha that MenuConnecting sets to zero alpha and fades in on first show.
 */
using UnityEngine;

//*********************************************************************
//  controller of MenuConnecting
//*********************************************************************
public class UIMenuConnecting : MenuRootController
{
    public TweenAlpha m_tweenAlpha;
}
