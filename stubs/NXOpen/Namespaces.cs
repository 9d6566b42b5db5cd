// Stand-in for the NX Open API (not NX): namespaces that the plug-ins only import. A namespace
// exists in an assembly only through a type, so each holds one empty internal class.
namespace NXOpen.BlockStyler
{
    internal static class NamespaceMarker
    {
    }
}

namespace NXOpen.Preferences
{
    internal static class NamespaceMarker
    {
    }
}

namespace NXOpenUI
{
    internal static class NamespaceMarker
    {
    }
}
