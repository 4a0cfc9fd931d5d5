// Stand-in for the CodeTitans.JSon library: namespaces the game imports but takes nothing from.
namespace CodeTitans.JSon.Serialization
{
}

namespace CodeTitans.JSon.Linq
{
}
