// Stand-in for TextMesh Pro (TMPro) and Dreamteck Splines (Dreamteck.Splines): the game only names these
// namespaces in `using` lines, so each holds one empty marker type.
namespace TMPro
{
    internal static class NamespaceMarker
    {
    }
}

namespace Dreamteck.Splines
{
    internal static class NamespaceMarker
    {
    }
}
