using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;

namespace EvvoNor.Utils.CommandBuilder
{
    /// <summary>
    /// 属性变更通知的基类
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler first means a subscriber removed after the null check cannot
            // turn the call into a null dereference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public interface ICommandHelper
    {
        event EventHandler CanExecuteChanged;

        void RaiseCanExecuteChanged(object sender);
    }

    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();

        bool CanExecute();

        void Execute();
    }

    /// <summary>
    /// 按命令名取命令
    /// </summary>
    public interface ICommandCollection
    {
        ICommand this[string name] { get; }
    }

    /// <summary>
    /// 由视图模型中标记了[Command]的方法生成的命令集合
    /// </summary>
    public class CommandCollection : ICommandCollection
    {
        private readonly Dictionary<string, ICommand> _commands = new Dictionary<string, ICommand>();

        public ICommand this[string name]
        {
            get
            {
                ICommand command;
                // Unknown names give null instead of throwing.
                return _commands.TryGetValue(name, out command) ? command : null;
            }
        }

        /// <summary>
        /// 无参方法生成MvxCommand，单参方法生成MvxCommand&lt;T&gt;；CanExecutePropertyName指向的bool属性决定能否执行，
        /// 该属性变更时通知CanExecuteChanged
        /// </summary>
        public static ICommandCollection Create(object owner)
        {
            var collection = new CommandCollection();
            // Private methods declared on base classes are not returned by GetMethods, so only
            // this type's private methods and inherited public or protected ones can become
            // commands.
            foreach (MethodInfo method in owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attribute = method.GetCustomAttribute<CommandAttribute>();
                if (attribute == null)
                    continue;

                // GetProperty without flags finds public properties only; a missing or non-public
                // name leaves canProperty null and the command always enabled.
                PropertyInfo canProperty = attribute.CanExecutePropertyName == null ? null : owner.GetType().GetProperty(attribute.CanExecutePropertyName);
                // The property must be a bool, or the cast throws each time CanExecute is asked.
                Func<bool> canExecute = () => canProperty == null || (bool)canProperty.GetValue(owner);
                ParameterInfo[] parameters = method.GetParameters();
                IMvxCommand command;
                if (parameters.Length == 0)
                {
                    // Exceptions from the method reach callers wrapped in
                    // TargetInvocationException.
                    command = new MvxCommand(() => method.Invoke(owner, null), canExecute);
                }
                else
                {
                    Type type = typeof(MvxCommand<>).MakeGenericType(parameters[0].ParameterType);
                    Type actionType = typeof(Action<>).MakeGenericType(parameters[0].ParameterType);
                    Type funcType = typeof(Func<,>).MakeGenericType(parameters[0].ParameterType, typeof(bool));
                    // Only the first parameter is used; a method with more parameters does not
                    // match Action<T> and CreateDelegate throws.
                    Delegate execute = Delegate.CreateDelegate(actionType, owner, method);
                    // canExecute is bound as the first argument of Ignore<T>, giving a
                    // Func<T,bool> that disregards the command parameter.
                    Delegate can = Delegate.CreateDelegate(funcType, canExecute, typeof(CommandCollection).GetMethod(nameof(Ignore), BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(parameters[0].ParameterType));
                    command = (IMvxCommand)Activator.CreateInstance(type, execute, can);
                }

                var notify = owner as INotifyPropertyChanged;
                if (notify != null && canProperty != null)
                {
                    // The handler keeps the command alive for as long as owner raises events.
                    notify.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == canProperty.Name)
                            command.RaiseCanExecuteChanged();
                    };
                }
                // A later method with the same CommandName replaces the earlier one.
                collection._commands[attribute.CommandName] = command;
            }
            return collection;
        }

        private static bool Ignore<T>(Func<bool> canExecute, T parameter)
        {
            return canExecute();
        }
    }
}
