/*
 * Attribute for methods only. It stores a command name and, optionally, the name of a property
 * that decides whether that command can execute.
 */
using System;

namespace EvvoNor.Utils.CommandBuilder
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        private string _commandName;

        private string _canExecutePropertyName;

        /// <summary>
        /// When canExecutePropertyName is omitted it stays null, meaning no property is named.
        /// </summary>
        public CommandAttribute(string commandName, string canExecutePropertyName = null)
        {
            CommandName = commandName;
            CanExecutePropertyName = canExecutePropertyName;
        }

        public string CommandName
        {
            get { return _commandName; }
            set { _commandName = value; }
        }

        public string CanExecutePropertyName
        {
            get { return _canExecutePropertyName; }
            set { _canExecutePropertyName = value; }
        }
    }
}
