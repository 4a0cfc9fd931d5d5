/*
 * Bit flags for battle unit roles that may be combined, e.g. Boss | NPC is 9.
 */
using System;

[Flags]
public enum E_BattleUnitType
{
    None = 0,
    NPC = 1 << 0,
    Assist = 1 << 1,
    Leader = 1 << 2,
    Boss = 1 << 3,
    Maid = 1 << 4,
}
