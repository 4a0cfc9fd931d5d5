using System;

/// <summary>
/// Names the sheet column a table row's field or property is exported from. A marker only: the
/// game never reads it, and the name stays readable through CustomAttributeData.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class ColumnAttribute : Attribute
{
	public ColumnAttribute(string name)
	{
	}
}
