/*
 * Wraps delegates as ICommand implementations. The non-generic version ignores the command
 * parameter; MvxCommand<T> passes it on. When no can-execute delegate is given, the command always
 * reports that it can execute.
 */
using System;
using System.Windows.Input;

namespace EvvoNor.Utils.CommandBuilder
{
    public class MvxCommand : CommandBase, IMvxCommand, ICommand
    {
        private readonly Func<bool> _canExecute;
        private readonly Action _execute;

        /// <summary>
        /// This constructor rejects a null execute delegate up front.
        /// </summary>
        public MvxCommand(Action execute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
        }

        public MvxCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// The parameter is discarded, so a binding's CommandParameter has no effect on this
        /// command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
                return CanExecute();
        }

        public bool CanExecute()
        {
                return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
                Execute();
        }

        public void Execute()
        {
                _execute();
        }
    }

    public class MvxCommand<T> : CommandBase, IMvxCommand, ICommand
    {
        private readonly Func<T, bool> _canExecute;
        private readonly Action<T> _execute;

        public MvxCommand(Action<T> execute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
        }

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
                // A parameter that is not a T, including null, becomes default(T). For example,
                // MvxCommand<int> given the string "5" calls canExecute(0).
                return _canExecute == null || _canExecute(parameter is T ? (T)parameter : default(T));
        }

        public bool CanExecute()
        {
                // The parameterless overloads always use default(T), which is null for reference
                // types.
                return _canExecute == null || _canExecute(default(T));
        }

        public void Execute(object parameter)
        {
                // Uses the same conversion as CanExecute, so an execute delegate on a value type
                // receives 0 or false instead of throwing on a mismatched parameter.
                _execute(parameter is T ? (T)parameter : default(T));
        }

        public void Execute()
        {
                _execute(default(T));
        }
    }
}
