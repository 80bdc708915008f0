// Stand-in for MahApps.Metro.Controls.Dialogs: the project's files import the namespace and call nothing in it.
namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }
}
