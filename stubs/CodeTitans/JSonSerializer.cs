// Stand-in for the CodeTitans.JSon library: reads and writes objects as JSON through their [JSonMember] fields and properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SimpleJson;

namespace CodeTitans.JSon
{
    public static class JSonSerializer
    {
        private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static string Write(object value)
        {
            return SimpleJson.SimpleJson.SerializeObject(ToNode(value));
        }

        /// <summary>
        /// Throws when a member without SuppressThrowWhenMissing is absent from the text.
        /// </summary>
        public static object Read(string json, Type type)
        {
            return Read(json, type, false);
        }

        /// <summary>
        /// keepMissing leaves every absent member at its default instead of throwing.
        /// </summary>
        public static object Read(string json, Type type, bool keepMissing)
        {
            return FromNode(SimpleJson.SimpleJson.DeserializeObject(json), type, keepMissing);
        }

        /// <summary>
        /// The [JSonMember] fields and properties; a type with none (a plain struct such as a
        /// vector) uses its public fields.
        /// </summary>
        private static List<MemberInfo> Members(Type type)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            foreach (MemberInfo member in type.GetMembers(MemberFlags))
            {
                if ((member is FieldInfo || member is PropertyInfo) && member.IsDefined(typeof(JSonMemberAttribute), true))
                    members.Add(member);
            }
            if (members.Count == 0)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!field.IsDefined(typeof(JSonIgnoreAttribute), true))
                        members.Add(field);
                }
            }
            return members;
        }

        private static object ToNode(object value)
        {
            if (value == null || value is string || value is JsonObject || value is JsonArray)
                return value;
            Type type = value.GetType();
            if (type.IsEnum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (type.IsPrimitive || value is decimal)
                return value;
            if (value is IEnumerable)
            {
                JsonArray array = new JsonArray();
                foreach (object item in (IEnumerable)value)
                    array.Add(ToNode(item));
                return array;
            }
            JsonObject obj = new JsonObject();
            foreach (MemberInfo member in Members(type))
            {
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;
                if (field != null)
                    obj[member.Name] = ToNode(field.GetValue(value));
                else if (property.CanRead)
                    obj[member.Name] = ToNode(property.GetValue(value, null));
            }
            return obj;
        }

        private static object FromNode(object node, Type type, bool keepMissing)
        {
            if (type == typeof(object) || type.IsInstanceOfType(node) && (node is JsonObject || node is JsonArray))
                return node;
            if (node == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum)
                return node is string ? Enum.Parse(type, (string)node) : Enum.ToObject(type, Convert.ToInt64(node, CultureInfo.InvariantCulture));
            if (type == typeof(string) || type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(node, type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                IList items = FromArray(node, type.GetElementType(), keepMissing);
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in FromArray(node, type.GetGenericArguments()[0], keepMissing))
                    list.Add(item);
                return list;
            }
            JsonObject obj = node as JsonObject;
            if (obj == null)
                throw new FormatException("JSON object expected for " + type.Name);
            object result = Activator.CreateInstance(type, true);
            foreach (MemberInfo member in Members(type))
            {
                object value;
                if (!obj.TryGetValue(member.Name, out value))
                {
                    JSonMemberAttribute attribute = (JSonMemberAttribute)Attribute.GetCustomAttribute(member, typeof(JSonMemberAttribute), true);
                    if (keepMissing || attribute == null || attribute.SuppressThrowWhenMissing)
                        continue;
                    throw new FormatException("JSON member '" + member.Name + "' missing for " + type.Name);
                }
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;
                if (field != null)
                    field.SetValue(result, FromNode(value, field.FieldType, keepMissing));
                else if (property.CanWrite)
                    property.SetValue(result, FromNode(value, property.PropertyType, keepMissing), null);
            }
            return result;
        }

        private static IList FromArray(object node, Type elementType, bool keepMissing)
        {
            JsonArray array = node as JsonArray;
            if (array == null)
                throw new FormatException("JSON array expected for " + elementType.Name + "[]");
            List<object> items = new List<object>();
            foreach (object item in array)
                items.Add(FromNode(item, elementType, keepMissing));
            return items;
        }
    }
}
