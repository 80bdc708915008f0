// Stand-in for MahApps.Metro's NumericUpDown: a text box with up/down buttons holding a double? Value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MahApps.Metro.Controls
{
    public class NumericUpDown : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double?), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));
        /// <summary>
        /// Minimum and Maximum have no change callback in this stub, so a Value that is already set
        /// is clamped only when it is next set; MahApps re-coerces Value whenever either bound
        /// changes.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(NumericUpDown), new PropertyMetadata(double.MinValue));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(NumericUpDown), new PropertyMetadata(double.MaxValue));
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(nameof(Interval), typeof(double), typeof(NumericUpDown), new PropertyMetadata(1d));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(NumericUpDown),
            new PropertyMetadata(false, (d, e) => ((NumericUpDown)d).OnReadOnlyChanged()));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(ValueChanged), RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<double?>), typeof(NumericUpDown));

        private readonly TextBox _text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private readonly RepeatButton _up = new RepeatButton { Content = "+", Width = 18 };
        private readonly RepeatButton _down = new RepeatButton { Content = "-", Width = 18 };

        public NumericUpDown()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(_up, Dock.Right);
            DockPanel.SetDock(_down, Dock.Right);
            panel.Children.Add(_up);
            panel.Children.Add(_down);
            panel.Children.Add(_text);
            Content = panel;
            // These buttons raise no ValueIncremented or ValueDecremented event in this stub,
            // unlike MahApps's NumericUpDown, which raises them on each step.
            _up.Click += (s, e) => Value = (Value ?? 0) + Interval;
            _down.Click += (s, e) => Value = (Value ?? 0) - Interval;
            _text.LostFocus += (s, e) => CommitText();
            _text.KeyDown += (s, e) => { if (e.Key == System.Windows.Input.Key.Enter) CommitText(); };
        }

        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double Interval { get => (double)GetValue(IntervalProperty); set => SetValue(IntervalProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }

        public event RoutedPropertyChangedEventHandler<double?> ValueChanged
        {
            add => AddHandler(ValueChangedEvent, value);
            remove => RemoveHandler(ValueChangedEvent, value);
        }

        private void CommitText()
        {
            if (string.IsNullOrWhiteSpace(_text.Text)) Value = null;
            else if (double.TryParse(_text.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double v)) Value = v;
            else ShowValue();
        }

        private void ShowValue() => _text.Text = Value?.ToString(CultureInfo.CurrentCulture) ?? "";

        private void OnReadOnlyChanged()
        {
            _text.IsReadOnly = IsReadOnly;
            _up.IsEnabled = _down.IsEnabled = !IsReadOnly;
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var n = (NumericUpDown)d;
            if (value is double v) return Math.Max(n.Minimum, Math.Min(n.Maximum, v));
            return value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var n = (NumericUpDown)d;
            n.ShowValue();
            n.RaiseEvent(new RoutedPropertyChangedEventArgs<double?>((double?)e.OldValue, (double?)e.NewValue, ValueChangedEvent));
        }
    }
}
