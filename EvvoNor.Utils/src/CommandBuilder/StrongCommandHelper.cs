/*
 * Keeps CanExecuteChanged subscribers on an ordinary strong event and raises it for the given
 * sender.
 */
using System;

namespace EvvoNor.Utils.CommandBuilder
{
    public class StrongCommandHelper : ICommandHelper
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged(object sender)
        {

            // Copying the delegate first prevents a null invocation if the last subscriber leaves
            // between the check and the call.
            var h = CanExecuteChanged;
            if (h != null)
            {
                h(sender, new EventArgs());
            }
        }
    }
}
