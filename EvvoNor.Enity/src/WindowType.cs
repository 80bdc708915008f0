/*
 * Lists window kinds: normal (0), main or login.
 */
namespace EvvoNor.Enity
{
    public enum WindowType
    {
        Normal = 0,
        Main,
        Login,
    }
}
