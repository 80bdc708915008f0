/*
 * Checks that MvxCommand and MvxCommand<int> evaluate their predicate on every CanExecute call. It
 * also checks that EventNotify's static CloseEvent reaches any subscriber, while PropertyEidtEvent
 * only reaches handlers on the instance that raises it.
 */
using System;
using EvvoNor.Contract;
using EvvoNor.Utils.CommandBuilder;
using Xunit;

namespace EvvoNor.Tests
{
    public class CommandAndEventTests
    {
        [Fact]
        public void MvxCommandsHonourCanExecute()
        {
            // Both predicates capture this variable, so flipping it changes CanExecute without
            // rebuilding the commands.
            bool allowed = false;
            var plain = new MvxCommand(() => { }, () => allowed);
            var typed = new MvxCommand<int>(n => { }, n => allowed && n > 2);

            Assert.False(plain.CanExecute(null));
            // The typed command receives the argument boxed as object, as a binding would pass it.
            Assert.False(typed.CanExecute((object)5));
            allowed = true;
            Assert.True(plain.CanExecute(null));
            Assert.True(typed.CanExecute((object)5));
            Assert.False(typed.CanExecute((object)1));
            // A command built without a predicate can always execute.
            Assert.True(new MvxCommand(() => { }).CanExecute(null));
        }

        [Fact]
        public void PanelCloseReachesHostsAndPropertyEditReachesOnlyItsOwnNotifier()
        {
            object closedBy = null;
            EventHandler<EventArgs> onClose = (s, e) => closedBy = s;
            // CloseEvent is static, so the handler is removed in finally to keep it from firing in
            // other tests.
            EventNotify.CloseEvent += onClose;
            try
            {
                var token = new object();
                EventNotify.OnCloseUC(token);
                Assert.Same(token, closedBy);
            }
            finally
            {
                EventNotify.CloseEvent -= onClose;
            }

            var mine = new EventNotify();
            var other = new EventNotify();
            object edited = null;
            mine.PropertyEidtEvent += (s, e) => edited = s;
            // Raising on another instance must not reach the handler attached to mine.
            other.OnPropertyEidt("other", EventArgs.Empty);
            Assert.Null(edited);
            mine.OnPropertyEidt("uc", EventArgs.Empty);
            Assert.Equal("uc", edited);
        }
    }
}
