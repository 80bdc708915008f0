/*
 * Base view model that raises change notification for Title and builds its command collection from
 * itself during construction. Because the constructor calls LoadCommand, Commands is set before
 * any subclass constructor body runs. Start runs the OnLoaded hook that subclasses override.
 * Dispose walks a cache of weak references and disposes each target that is still alive and
 * implements IDisposable.
 */
using System;

namespace EvvoNor.Utils.CommandBuilder
{
    public class BaseViewModel : NotifyPropertyChanged, IDisposable
    {
        private ICommandCollection _commands;

        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                // Skipping equal values keeps PropertyChanged from firing when nothing changed.
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public ICommandCollection Commands
        {
            get { return _commands; }
            private set { _commands = value; }
        }

        public BaseViewModel()
        {
            LoadCommand();
        }

        public void LoadCommand()
        {
            // Replaces the whole collection, so calling this again swaps Commands for a freshly
            // built one for this instance.
            Commands = CommandCollection.Create(this);
        }

        public virtual void Start()
        {
            OnLoaded();
        }

        protected virtual void OnLoaded()
        {
        }

        #region Dispose

        protected virtual void Dispose(bool disposing)
        {
            // A collected target gives null from Target, and the `as` cast gives null for a target
            // that is not IDisposable, so both are skipped. The cache is cleared under the same
            // lock.
            lock (_viewCache)
            {
                foreach (WeakReference r in _viewCache.Values)
                {
                    var d = r.Target as IDisposable;
                    if (d != null)
                    {
                        d.Dispose();
                    }
                }
                _viewCache.Clear();
            }
        }

        #endregion Dispose

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion IDisposable Members

        #region cache

        private System.Collections.Generic.Dictionary<string, WeakReference> _viewCache = new System.Collections.Generic.Dictionary<string, WeakReference>();

        #endregion cache

        #region guid

        private Guid _guid = System.Guid.NewGuid();

        #endregion guid
    }
}
