// Stand-in for the CodeTitans.JSon library: marks a class whose [JSonMember] members are read and written as JSON.
using System;

namespace CodeTitans.JSon
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class JSonSerializableAttribute : Attribute
    {
    }
}
