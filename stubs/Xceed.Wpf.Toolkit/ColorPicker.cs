// Stand-in for Xceed.Wpf.Toolkit.ColorPicker: a button showing the colour that opens a popup with a few
// swatches and an #AARRGGBB text box; the chosen colour is SelectedColor (Color?).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : UserControl
    {
        /// <summary>
        /// A change raises no SelectedColorChanged event in this stub, unlike Xceed's ColorPicker,
        /// which raises one.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ColorPicker)d).ShowColor()));

        /// <summary>
        /// This stub offers only these sixteen fixed colours, unlike Xceed's picker, which shows
        /// its settable AvailableColors, StandardColors and RecentColors lists and has an advanced
        /// colour canvas.
        /// </summary>
        private static readonly Color[] Swatches =
        {
            Colors.Transparent, Colors.White, Colors.Silver, Colors.Gray, Colors.Black, Colors.Red, Colors.Orange, Colors.Yellow,
            Colors.Lime, Colors.Green, Colors.Cyan, Colors.Blue, Colors.Navy, Colors.Purple, Colors.Magenta, Colors.Brown
        };

        private readonly ToggleButton _button = new ToggleButton { HorizontalContentAlignment = HorizontalAlignment.Stretch, MinHeight = 22 };
        private readonly Border _swatch = new Border { Height = 14, Margin = new Thickness(2), BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
        private readonly TextBox _text = new TextBox { Margin = new Thickness(2) };
        private readonly Popup _popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };

        public ColorPicker()
        {
            _button.Content = _swatch;
            var grid = new UniformGrid { Columns = 8 };
            foreach (Color c in Swatches)
            {
                var b = new Button { Width = 20, Height = 20, Margin = new Thickness(1), Background = new SolidColorBrush(c), ToolTip = c.ToString() };
                b.Click += (s, e) => { SelectedColor = c; _popup.IsOpen = false; };
                grid.Children.Add(b);
            }
            var panel = new StackPanel { Background = SystemColors.ControlBrush };
            panel.Children.Add(grid);
            panel.Children.Add(_text);
            _popup.Child = new Border { Child = panel, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
            _popup.PlacementTarget = _button;
            _button.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(Popup.IsOpen)) { Source = _popup, Mode = BindingMode.TwoWay });
            // 弹出时按钮不接收点击，点按钮只会关闭弹出框而不会立刻重新打开
            _popup.Opened += (s, e) => _button.IsHitTestVisible = false;
            _popup.Closed += (s, e) => _button.IsHitTestVisible = true;
            _text.KeyDown += (s, e) => { if (e.Key == Key.Enter) { CommitText(); _popup.IsOpen = false; } };
            _text.LostFocus += (s, e) => CommitText();
            var root = new Grid();
            root.Children.Add(_button);
            root.Children.Add(_popup);
            Content = root;
            ShowColor();
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        private void CommitText()
        {
            if (string.IsNullOrWhiteSpace(_text.Text))
            {
                SelectedColor = null;
                return;
            }
            try
            {
                SelectedColor = (Color)ColorConverter.ConvertFromString(_text.Text.Trim());
            }
            catch (System.FormatException)
            {
                ShowColor();
            }
        }

        private void ShowColor()
        {
            _swatch.Background = SelectedColor.HasValue ? new SolidColorBrush(SelectedColor.Value) : null;
            _text.Text = SelectedColor.HasValue ? SelectedColor.Value.ToString() : "";
        }
    }
}
