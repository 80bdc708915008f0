/*
 * A WPF dialog, exported through MEF as an action view, edits one action whose source is a
 * multi-screen control. The exported instance acts as a factory: its AcitionView overloads open a
 * new dialog either to create an action, which is appended to a list on OK, or to edit an existing
 * action in place. On Loaded the dialog wires the radio buttons, fills the layout and command
 * pickers, checks the radio that matches the stored Condition and fills the inputs by parsing
 * Parameter. Each radio change stores its Tag as the pending condition and switches which input
 * panels are visible. OK writes Condition, a localized Action caption and a Parameter string back
 * to the action, using the same formats the loader parses.
 */
using EvvoNor.Enity;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WPFLocalizeExtension.Extensions;

namespace EvvoNor.View
{
    [Export(typeof(EvvoNor.Enity.IAcitonView))]
    public partial class BigScreenAction : MahApps.Metro.Controls.MetroWindow, EvvoNor.Enity.IAcitonView
    {
        /// <summary>
        /// Target list for a newly created action. It is set only by the create constructor and
        /// used only when isEdit is false, so it stays null in edit mode.
        /// </summary>
        ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// The multi-screen control the action belongs to. The `as` casts in both constructors
        /// leave it null when the source is of another type. OK stores it as SourceObje and reads
        /// its Name and Code for the screen join, copy and disconnect cases.
        /// </summary>
        EnityBigScreen dragBigScreen;
        /// <summary>
        /// The action being built or edited. Its Condition, Parameter and Action are changed
        /// directly, so in edit mode the caller's object is changed in place.
        /// </summary>
        EnityAction desingerAction;
        /// <summary>
        /// Condition chosen in the dialog. It is copied into the action only when OK is pressed,
        /// and each radio's Checked handler overwrites it with that radio's Tag.
        /// </summary>
        string tmpAction;
        /// <summary>
        /// True only when the edit constructor is used; it stops OK from adding the action to a
        /// list a second time.
        /// </summary>
        bool isEdit = false;

        /// <summary>
        /// This constructor does not subscribe to Loaded, so none of the setup runs for an instance
        /// built this way; such an instance is only useful as the factory that calls the other
        /// constructors.
        /// </summary>
        public BigScreenAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Create mode: the finished action is added to mouseActionList on OK.
        /// </summary>
        public BigScreenAction(ObservableCollection<EnityAction> mouseActionList, EnityBigScreen dragObj, EnityAction action)
        {
            InitializeComponent();
            this.dragBigScreen = dragObj;
            this.mouseActionList = mouseActionList;
            this.desingerAction = action;

            this.Loaded += BigScreenAction_Loaded;
        }

        /// <summary>
        /// Edit mode: the source control is taken from the action itself, and no list is needed
        /// because the action already belongs to one.
        /// </summary>
        public BigScreenAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            this.dragBigScreen = action.SourceObje as EnityBigScreen;

            this.isEdit = true;
            this.Loaded += BigScreenAction_Loaded;
        }

        /// <summary>
        /// Setup is done on Loaded rather than in the constructor so that it runs once the window's
        /// controls are ready.
        /// </summary>
        private void BigScreenAction_Loaded(object sender, RoutedEventArgs e)
        {
            // The zoom-reset and subtitle options are hidden here, but an action that already has
            // one of those conditions still has its inputs filled below.
            ZoomReset.Visibility = System.Windows.Visibility.Collapsed;
            rbSubtitle.Visibility = System.Windows.Visibility.Collapsed;

            // The handlers must be attached before SetRadioButtonState runs further down, because
            // checking a radio there fires radioChange_Checked. That call sets tmpAction and the
            // panel visibility for the stored condition.
            rbLoad.Checked += radioChange_Checked;
            rbSave.Checked += radioChange_Checked;
            rbCmd.Checked += radioChange_Checked;
            rbSplit.Checked += radioChange_Checked;
            rbLayout.Checked += radioChange_Checked;
            rbCopy.Checked += radioChange_Checked;
            rbJoin.Checked += radioChange_Checked;
            rbdisconnect.Checked += radioChange_Checked;
            rbSubtitle.Checked += radioChange_Checked;
            ZoomReset.Checked += radioChange_Checked;
            LayoutReset.Checked += radioChange_Checked;

            // Split defaults of 1 x 1 cover any condition other than SetSplit, and any SetSplit
            // parameter that does not parse.
            texRow.Value = 1;
            textCol.Value = 1;

            // A new action with no condition starts as a layout load. This assignment changes the
            // action even if the dialog is later cancelled.
            if (string.IsNullOrEmpty(desingerAction.Condition))
            {
                desingerAction.Condition = "LoadModel";
            }

            tmpAction = this.desingerAction.Condition;

            // The layout picker is bound to the shared layout list, so SetLayout below matches the
            // stored Parameter against those items by Name.
            cbbLayout.ItemsSource = CustomLayoutManager.Instance.LayoutList;

            // 执行命令：多屏控件的预加载命令，Tag 为命令名，默认选第一项
            cboxCommand.Items.Add(new ComboBoxItem { Content = "开始预加载", Tag = EnityBigScreen.StartPrevLoad });
            cboxCommand.Items.Add(new ComboBoxItem { Content = "应用预加载", Tag = EnityBigScreen.ApplyPrevLoad });
            cboxCommand.Items.Add(new ComboBoxItem { Content = "取消预加载", Tag = EnityBigScreen.CancelPrevLoad });
            cboxCommand.SelectedIndex = 0;

            // Selects the radio whose Tag equals the condition. If no radio matches, rbCopy is
            // checked instead.
            SetRadioButtonState(this.desingerAction.Condition);

            // Each case reverses the Parameter format that btnOk_Click writes for that condition.
            switch (this.desingerAction.Condition)
            {
                case "LoadModel":
                case "SaveModel":
                    this.textName.Text = this.desingerAction.Parameter;
                    break;
                case "SetLayout":
                    // Leaves the picker without a selection if no layout has the stored name.
                    foreach (CustomLayout item in cbbLayout.ItemsSource)
                    {
                        if (item.Name == desingerAction.Parameter)
                        {
                            cbbLayout.SelectedItem = item;
                            break;
                        }
                    }
                    break;
                case "Command":
                    // Matches the stored Parameter against each item's Tag, not its caption. If
                    // nothing matches, the first command chosen above stays selected.
                    foreach (ComboBoxItem cb in cboxCommand.Items)
                    {
                        if (cb.Tag.ToString() == desingerAction.Parameter)
                        {
                            cboxCommand.SelectedItem = cb;
                            break;
                        }
                    }
                    break;
                case "SetSplit":
                    {
                        // The parameter is "row_column". For example "3_4" gives 3 rows and 4
                        // columns, "x_2" gives 1 and 2 because a failed parse falls back to 1, and
                        // "5" has one part and gives 1 x 1.
                        string[] row_column = desingerAction.Parameter.Split('_');
                        if (row_column.Length == 2)
                        {
                            int row;
                            if (!int.TryParse(row_column[0], out row))
                            {
                                row = 1;
                            }
                            texRow.Value = row;

                            int column;
                            if (!int.TryParse(row_column[1], out column))
                            {
                                column = 1;
                            }
                            textCol.Value = column;
                        }
                        else
                        {
                            texRow.Value = 1;
                            textCol.Value = 1;
                        }
                    }
                    break;
                case "ScreenJoin":
                case "ScreenCopy":
                case "ScreenDisconnect":
                    {
                        // The parameter is "sourceCode_targetCode" as written on OK, so the second
                        // part, the target code, goes back into the text box. For example "A_B"
                        // shows "B".
                        var codes = desingerAction.Parameter.Split('_');
                        textBox_TartgetCode.Text = codes[1];
                    }
                    break;
                case "Subtitle":
                    {
                        // The parameter is "index_enable". An enable part of exactly "1" selects
                        // item 1, and any other value selects item 0.
                        var s = desingerAction.Parameter.Split('_');
                        textBox_index.Text = s[0];
                        cobEnable.SelectedIndex = s[1] == "1" ? 1 : 0;
                    }
                    break;
                case "ZoomReset":
                    {
                        // Checking this hidden radio fires radioChange_Checked, which sets
                        // tmpAction to its Tag and shows the screen-code panel.
                        ZoomReset.IsChecked = true;
                        textBlock_Des.Text = LocExtension.GetLocalizedValue<string>("prop.layout.screencode") + "：";
                        textBox_TartgetCode.Text = desingerAction.Parameter;
                    }
                    break;
                case "LayoutReset":
                    textBox_TartgetCode.Text = desingerAction.Parameter;
                    break;
            }
        }

        /// <summary>
        /// Every radio shares this handler, and the radio's Tag string is the condition name used
        /// by the switches in the load and OK methods.
        /// </summary>
        private void radioChange_Checked(object sender, RoutedEventArgs e)
        {
            var rd = sender as RadioButton;
            tmpAction = rd.Tag as string;

            // These two panels are hidden first so that only the cases that need them make them
            // visible again; the other panels are set case by case.
            grid_Window.Visibility = Visibility.Collapsed;
            grid_subtitle.Visibility = Visibility.Collapsed;
            switch (tmpAction)
            {
                case "LoadModel":
                    textName.Visibility = Visibility.Visible;
                    labName.Text = LocExtension.GetLocalizedValue<string>("actionview.screen.layoutname") + "：";
                    cboxCommand.Visibility = Visibility.Collapsed;
                    grid_other.Visibility = Visibility.Visible;
                    grid_Split.Visibility = Visibility.Collapsed;
                    break;
                case "SaveModel":
                    textName.Visibility = Visibility.Visible;
                    labName.Text = LocExtension.GetLocalizedValue<string>("actionview.screen.layoutname") + "：";
                    cboxCommand.Visibility = Visibility.Collapsed;
                    grid_other.Visibility = Visibility.Visible;
                    grid_Split.Visibility = Visibility.Collapsed;
                    break;
                case "Command":
                    textName.Visibility = Visibility.Collapsed;
                    labName.Text = LocExtension.GetLocalizedValue<string>("prop.slider.cmd") + "：";
                    cboxCommand.Visibility = Visibility.Visible;
                    grid_other.Visibility = Visibility.Visible;
                    grid_Split.Visibility = Visibility.Collapsed;
                    break;
                case "SetSplit":
                    grid_other.Visibility = Visibility.Collapsed;
                    grid_Split.Visibility = Visibility.Visible; ;
                    break;
                case "SetLayout":
                    labName.Text = LocExtension.GetLocalizedValue<string>("action.screen.layoutname") + "：";
                    cboxCommand.Visibility = Visibility.Collapsed;
                    grid_other.Visibility = Visibility.Collapsed;
                    grid_Split.Visibility = Visibility.Collapsed;
                    break;
                case "ScreenJoin":
                case "ScreenCopy":
                case "ScreenDisconnect":
                    labName.Text = "";
                    cboxCommand.Visibility = Visibility.Collapsed;
                    textName.Visibility = Visibility.Collapsed;
                    grid_other.Visibility = Visibility.Collapsed;
                    grid_Split.Visibility = Visibility.Collapsed;
                    textBlock_Des.Text = LocExtension.GetLocalizedValue<string>("prop.action.screencodefollow") + "：";
                    grid_Window.Visibility = Visibility.Visible;
                    break;
                case "Subtitle":
                    textName.Visibility = Visibility.Collapsed;
                    cboxCommand.Visibility = Visibility.Collapsed;
                    grid_other.Visibility = Visibility.Collapsed;
                    grid_Split.Visibility = Visibility.Collapsed;
                    grid_subtitle.Visibility = Visibility.Visible;
                    break;
                case "ZoomReset":
                    textName.Visibility = Visibility.Collapsed;
                    cboxCommand.Visibility = Visibility.Collapsed;
                    grid_other.Visibility = Visibility.Collapsed;
                    grid_Split.Visibility = Visibility.Collapsed;
                    grid_subtitle.Visibility = Visibility.Collapsed;
                    textBlock_Des.Text = LocExtension.GetLocalizedValue<string>("prop.layout.screencode") + "：";
                    grid_Window.Visibility = Visibility.Visible;
                    break;
                case "LayoutReset":
                    textName.Visibility = Visibility.Collapsed;
                    cboxCommand.Visibility = Visibility.Collapsed;
                    grid_other.Visibility = Visibility.Collapsed;
                    grid_Split.Visibility = Visibility.Collapsed;
                    grid_subtitle.Visibility = Visibility.Collapsed;
                    textBlock_Des.Text = LocExtension.GetLocalizedValue<string>("prop.layout.screencode") + "：";
                    grid_Window.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the direct children of grid_radioButton are searched, and the first radio with a
        /// matching Tag wins.
        /// </summary>
        private void SetRadioButtonState(string state)
        {
            foreach (var item in this.grid_radioButton.Children)
            {
                var radio = item as RadioButton;
                if (radio != null && (radio.Tag as string) == state)
                {
                    radio.IsChecked = true;
                    return;
                }
            }

            // Fallback when no radio carries the given condition.
            this.rbCopy.IsChecked = true;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The source and condition are assigned before any validation below, so an early
            // return still leaves them changed on the action.
            this.desingerAction.SourceObje = this.dragBigScreen;
            this.desingerAction.Condition = this.tmpAction;

            // Action is a readable caption made of a localized label, a full-width colon and the
            // value. Parameter is the string the load switch parses back.
            switch (this.desingerAction.Condition)
            {
                case "LoadModel":
                    {
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.loadlayout") + "：" + this.textName.Text;
                        desingerAction.Parameter = this.textName.Text;
                    }
                    break;
                case "SaveModel":
                    {
                        this.desingerAction.Condition = "SaveModel";
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.savelayout") + "： " + this.textName.Text;
                        desingerAction.Parameter = this.textName.Text;
                    }
                    break;
                case "Command":
                    {
                        this.desingerAction.Condition = "Command";
                        // Returning here keeps the window open so that a command can still be
                        // chosen.
                        if (this.cboxCommand.SelectedIndex < 0)
                        {
                            MessageBox.Show("未选择命令");
                            return;
                        }
                        // The caption uses the item's displayed text, while the Parameter stores
                        // the item's Tag.
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.execcmd") + "：" + this.cboxCommand.Text;
                        desingerAction.Parameter = (this.cboxCommand.Items[this.cboxCommand.SelectedIndex] as ComboBoxItem).Tag.ToString();
                    }
                    break;
                case "SetSplit":
                    {
                        this.desingerAction.Condition = "SetSplit";
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.setsplit") + "：" + this.texRow.Value.ToString() + " x " + this.textCol.Value.ToString();
                        // For example 3 rows and 4 columns give the caption "3 x 4" and the
                        // Parameter "3_4".
                        desingerAction.Parameter = this.texRow.Value.ToString() + "_" + this.textCol.Value.ToString();
                    }
                    break;
                case "SetLayout":
                    {
                        var layout = cbbLayout.SelectedItem as CustomLayout;
                        // With no layout selected the dialog stays open and nothing is added to
                        // the list.
                        if (layout == null)
                        {
                            MessageBox.Show("未选择布局");
                            return;
                        }

                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.custlayout") + "：" + layout.Name;
                        desingerAction.Parameter = layout.Name;
                    }
                    break;
                case "ScreenJoin":
                    {
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.join") + "：" + this.dragBigScreen.Name + "_" + textBox_TartgetCode.Text;
                        // The Parameter pairs the source control's Code with the typed target
                        // code, such as "A_B". The caption uses the control's Name instead.
                        desingerAction.Parameter = this.dragBigScreen.Code + "_" + textBox_TartgetCode.Text;
                    }
                    break;
                case "ScreenCopy":
                    {
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.join") + "：" + this.dragBigScreen.Name + "_" + textBox_TartgetCode.Text;
                        desingerAction.Parameter = this.dragBigScreen.Code + "_" + textBox_TartgetCode.Text;
                    }
                    break;
                case "ScreenDisconnect":
                    {
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("actionview.screen.join") + "：" + this.dragBigScreen.Name + "_" + textBox_TartgetCode.Text;
                        desingerAction.Parameter = this.dragBigScreen.Code + "_" + textBox_TartgetCode.Text;
                    }
                    break;
                case "Subtitle":
                    {
                        this.desingerAction.Condition = "Subtitle";
                        // The caption shows the chosen enable item's text, and the Parameter
                        // stores its index, so the load step reads 1 as the second item.
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("action.screen.subtitle") + "：" + (cobEnable.SelectedItem as ComboBoxItem).Content?.ToString();
                        desingerAction.Parameter = textBox_index.Text.Trim() + "_" + cobEnable.SelectedIndex;
                    }
                    break;
                case "ZoomReset":
                    {
                        this.desingerAction.Condition = "ZoomReset";
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("action.screen.reset") + "：" + textBox_TartgetCode.Text;
                        desingerAction.Parameter = textBox_TartgetCode.Text;
                    }
                    break;
                case "LayoutReset":
                    {
                        this.desingerAction.Condition = "LayoutReset";
                        desingerAction.Action = LocExtension.GetLocalizedValue<string>("action.screen.reset") + "：" + textBox_TartgetCode.Text;
                        desingerAction.Parameter = textBox_TartgetCode.Text;
                    }
                    break;
                default:
                    break;
            }

            // A new action is added only after all its fields are set. An edited action already
            // sits in its owner's list and has been updated in place.
            if (!isEdit)
            {
                mouseActionList.Add(desingerAction);
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Factory used through the interface: the drag object is cast to the multi-screen type,
        /// and a fresh dialog in create mode is returned.
        /// </summary>
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new BigScreenAction(mouseActionList, dragInfo as EnityBigScreen, action);
        }

        /// <summary>
        /// Factory for edit mode; the returned dialog takes its source from the action.
        /// </summary>
        public Window AcitionView(EnityAction action)
        {
            return new BigScreenAction(action);
        }

        /// <summary>
        /// This value ties the exported view to actions whose source type is BigScreen.
        /// </summary>
        public ActionSourceType ActionType
        {
            get { return ActionSourceType.BigScreen; }
        }
    }
}
