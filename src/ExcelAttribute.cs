using System;

/// <summary>
/// Names the workbook, row type and sheet (0 when omitted) a StaticConfigure table is exported
/// from. A field may carry several when its rows come from more than one workbook. A marker
/// only: the game never reads it, and the arguments stay readable through CustomAttributeData.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class ExcelAttribute : Attribute
{
	public ExcelAttribute(string name, Type type)
	{
	}

	public ExcelAttribute(string name, Type type, int sheet)
	{
	}
}
