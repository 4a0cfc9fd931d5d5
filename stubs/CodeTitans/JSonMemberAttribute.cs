// Stand-in for the CodeTitans.JSon library: marks a field or property that JSonSerializer reads and writes.
using System;

namespace CodeTitans.JSon
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JSonMemberAttribute : Attribute
    {
        /// <summary>
        /// When false, reading JSON that lacks this member throws.
        /// </summary>
        public bool SuppressThrowWhenMissing { get; set; }
    }
}
