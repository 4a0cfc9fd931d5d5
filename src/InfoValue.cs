using System;
using System.Reflection;

/// <summary>
/// A value watched by the CKDebug window: the field or property called name on obj (a static one
/// when obj is a Type), read afresh on each Get. The same obj and name watch the same value.
/// </summary>
public class InfoValue
{
    private const BindingFlags FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public object m_obj;
    public string name;

    public InfoValue(object obj, string name)
    {
        m_obj = obj;
        this.name = name;
    }

    public object Get()
    {
        Type type = m_obj as Type ?? m_obj.GetType();
        object target = m_obj is Type ? null : m_obj;
        FieldInfo field = type.GetField(name, FLAGS);
        if (field != null)
            return field.GetValue(target);
        PropertyInfo prop = type.GetProperty(name, FLAGS);
        return prop != null ? prop.GetValue(target, null) : null;
    }

    public override bool Equals(object other)
    {
        InfoValue v = other as InfoValue;
        return v != null && ReferenceEquals(v.m_obj, m_obj) && v.name == name;
    }

    public override int GetHashCode()
    {
        return name.GetHashCode();
    }
}
