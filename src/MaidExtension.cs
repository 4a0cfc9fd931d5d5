/// <summary>
/// Holds nature and growth lookup tables plus extension methods on E_MaidNature. GetNatureFactor
/// indexes a 3 by 3 table by the two natures' int values. GetNatureSpriteName maps a nature to a
/// sprite name string. s_growthTypes has fifteen rows of three growth values, and row 7 is left at
/// default values.
/// </summary>
public static class MaidExtension
{
	/// <summary>
	/// NFX is read once, when the static tables are built. Field initializers run in textual order,
	/// so NFX must stay above s_natureFactors, and later changes to NFX do not alter the table.
	/// </summary>
	public static float NFX = 0.5f;

	/// <summary>
	/// Indexed by the row of myNature and the column of the target. Factor(0,1) is 0.5, factor(1,0)
	/// is -0.5, and equal natures give 0.
	/// </summary>
	public static float[][] s_natureFactors = new float[][]
	{
		new float[] { 0, NFX, -NFX },
		new float[] { -NFX, 0, NFX },
		new float[] { NFX, -NFX, 0 },
	};

	public static E_MaidGrowth[][] s_growthTypes = new E_MaidGrowth[][]
	{
		new E_MaidGrowth[] {E_MaidGrowth.Average,E_MaidGrowth.Average,E_MaidGrowth.Average },
		new E_MaidGrowth[] {E_MaidGrowth.Average,E_MaidGrowth.Average,E_MaidGrowth.Early },
		new E_MaidGrowth[] {E_MaidGrowth.Average,E_MaidGrowth.Early,E_MaidGrowth.Average },
		new E_MaidGrowth[] {E_MaidGrowth.Average,E_MaidGrowth.Early,E_MaidGrowth.Early },
		new E_MaidGrowth[] {E_MaidGrowth.Early,E_MaidGrowth.Average,E_MaidGrowth.Average },
		new E_MaidGrowth[] {E_MaidGrowth.Early,E_MaidGrowth.Average,E_MaidGrowth.Early },
		new E_MaidGrowth[] {E_MaidGrowth.Early,E_MaidGrowth.Early,E_MaidGrowth.Average },
		new E_MaidGrowth[3],//极限属性不存在成长属性，默认为0
		new E_MaidGrowth[] {E_MaidGrowth.Average,E_MaidGrowth.Average,E_MaidGrowth.Late },
		new E_MaidGrowth[] {E_MaidGrowth.Average,E_MaidGrowth.Late,E_MaidGrowth.Average },
		new E_MaidGrowth[] {E_MaidGrowth.Average,E_MaidGrowth.Late,E_MaidGrowth.Late },
		new E_MaidGrowth[] {E_MaidGrowth.Late,E_MaidGrowth.Average,E_MaidGrowth.Average },
		new E_MaidGrowth[] {E_MaidGrowth.Late,E_MaidGrowth.Late,E_MaidGrowth.Average },
		new E_MaidGrowth[] {E_MaidGrowth.Late,E_MaidGrowth.Average,E_MaidGrowth.Late },
		new E_MaidGrowth[] {E_MaidGrowth.Late,E_MaidGrowth.Late,E_MaidGrowth.Late },	
	};

	/// <summary>
	/// Any enum value outside 0 to 2 throws IndexOutOfRangeException.
	/// </summary>
	public static float GetNatureFactor(this E_MaidNature myNature, E_MaidNature targetNature)
	{
		return s_natureFactors[(int)myNature][(int)targetNature];
	}

	public static string GetNatureSpriteName(this E_MaidNature nature)
	{
		switch (nature)
		{
			case E_MaidNature.Solid:return "img_element_solid";
			case E_MaidNature.Liquid: return "img_element_liquid";
			case E_MaidNature.Gas: return "img_element_Vapour";
            default: return "img_element_all";
		}
	}
}
