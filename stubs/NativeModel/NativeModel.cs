// Stand-in for the namespace NativeModel (outside library, not served on NuGet): EnityLiveBroadcast and
// EntityTerminalList import it but call nothing from it, so it only has to exist.
namespace NativeModel
{
    public static class NativeModelNamespace
    {
    }
}
