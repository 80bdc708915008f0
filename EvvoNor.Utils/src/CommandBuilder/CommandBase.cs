/*
 * Supplies the CanExecuteChanged event shared by the command classes, plus a method that raises it
 * with empty arguments.
 */
using System;

namespace EvvoNor.Utils.CommandBuilder
{
    /// <summary>
    /// Base of both MvxCommand types. It declares its own CanExecuteChanged event.
    /// </summary>
    public class CommandBase
    {
        private readonly ICommandHelper _commandHelper;
        private bool _shouldAlwaysRaiseCECOnUserInterfaceThread;


        public CommandBase()
        {
            _commandHelper = null;
        }

        public event EventHandler CanExecuteChanged;

        public bool ShouldAlwaysRaiseCECOnUserInterfaceThread
        {
            get { return true; }
            set
            {
            }
        }

        public void RaiseCanExecuteChanged()
        {
            // Copying the delegate first keeps a handler that is removed on another thread,
            // between the null check and the call, from causing a null invocation.
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
