/*
 * Raises CanExecuteChanged through an ordinary event field. It also has an iterator that yields,
 * under a lock, the handlers from a weak-reference list whose targets are still alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace EvvoNor.Utils.CommandBuilder
{
    public class WeakCommandHelper : ICommandHelper
    {
        private readonly List<WeakReference> _eventHandlers;
        private readonly object _syncRoot;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Because yield runs inside the lock, _syncRoot stays held for as long as the caller is
        /// enumerating. It is released when enumeration ends or the enumerator is disposed.
        /// </summary>
        private IEnumerable<EventHandler> SafeCopyEventHandlerList()
        {
            lock (_syncRoot)
            {
                foreach (EventHandler handler in _eventHandlers.Where(r => r.IsAlive).Select(r => r.Target as EventHandler))
                {
                    yield return handler;
                }
            }
        }

        #region Implementation of ICommandHelper

        public void RaiseCanExecuteChanged(object sender)
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(sender, new EventArgs());
            }
        }

        #endregion
    }
}
