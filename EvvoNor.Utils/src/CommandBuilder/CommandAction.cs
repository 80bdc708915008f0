/*
 * Adds an attached ICommand property, DropData, that connects a UIElement's Drop event to a
 * command. Setting the property subscribes the handler. On a file drop, the handler reads the
 * command back from the element and executes it with the dropped file list.
 */
using System.Windows;
using System.Windows.Input;

namespace EvvoNor.Utils.CommandBuilder
{
    public class CommandAction
    {
        #region prop DragDrop
        public static DependencyProperty DropDataProperty = DependencyProperty.RegisterAttached("DropData",
          typeof(ICommand), typeof(CommandAction), new UIPropertyMetadata(DropDataCommandChanged));

        public static void SetDropData(UIElement target, ICommand value)
        {
            target.SetValue(DropDataProperty, value);
        }

        private static void DropDataCommandChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var element = target as UIElement;
            if (element != null)
            {
                // Removing the handler before adding it keeps a single subscription even when the
                // property is set several times.
                element.Drop -= element_Drop;
                element.Drop += element_Drop;
            }
        }

        static void element_Drop(object sender, DragEventArgs e)
        {
            // Only file drops are forwarded; drops of any other data format are ignored.
            if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var element = sender as DependencyObject;
                if (element != null)
                    (element.GetValue(DropDataProperty) as ICommand).Execute(e.Data.GetData(DataFormats.FileDrop));
            }
        }
        #endregion
    }
}
