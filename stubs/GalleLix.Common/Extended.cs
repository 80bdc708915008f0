// Stand-in for the namespace GalleLix.Common.Extended (outside library, not served on NuGet): EnityWindow imports it
// but calls nothing from it, so it only has to exist.
namespace GalleLix.Common.Extended
{
    internal static class ExtendedNamespace
    {
    }
}
