// Stand-in for the CodeTitans.JSon library: marks a member JSonSerializer never reads or writes.
using System;

namespace CodeTitans.JSon
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JSonIgnoreAttribute : Attribute
    {
    }
}
