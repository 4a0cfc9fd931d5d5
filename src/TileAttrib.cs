using UnityEngine;

/// <summary>
/// Tile属性
/// </summary>
public enum TileAttrib    //按照不同的Attrib计算F
{
    /// <summary>
    /// Path cost adjustment per tile: Block and Cliff cannot be walked; Swamp costs +2 and Ice and
    /// Venom -2.
    /// </summary>
    Stand = 0,	    // 普通地上    F + 0
    Block=1,        // 不能行走    F = ∞
    Foundation=2,   // 地基       F - 1
    Cliff=3,        // 悬崖        F = ∞
    Swamp = 4,	    // 泥沼 F + 2
    Ice = 5,	      // 氷瓦 F - 2
    Venom = 6,	    // 猛毒瓦 F - 2
}
