/*
 * Platform codes for lifetime-value money: Android is 0 and iOS is 1.
 */
using UnityEngine;

/// <summary>
/// LTV
/// </summary>
[System.Reflection.ObfuscationAttribute(Exclude = true)]
public enum EAppMoney
{
    AndroidMoney = 0,
    IOSMoney = 1,
}
