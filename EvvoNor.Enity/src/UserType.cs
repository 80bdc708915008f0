/*
 * Lists user kinds: none (0), local or system.
 */
namespace EvvoNor.Enity
{
    public enum UserType
    {
        NoUser = 0,
        LocalUser,
        SystemUser,
    }
}
