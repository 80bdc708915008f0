/*
 * Defines a group-list panel that offers script actions and functions rather than holding
 * children. GetActions lists five actions under one fixed key. GetFunctions supplies function
 * entries for the first three of them: change visible range, show and hide. Layout settings (width
 * mode, spacing, item size, font size, foreground and header images) are kept in plain fields with
 * no change notification. All is a static collection refilled by Init, and CreateEnity builds a
 * positioned instance with a generated code and name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using EvvoNor.DataProviders;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    public class EnityDisplayGroupList : EnityControl, IActionSource
    {
        public static ObservableCollection<EnityDisplayGroupList> All = new ObservableCollection<EnityDisplayGroupList>();
        /// <summary>
        /// Replaces the contents of All in place, keeping the same collection instance.
        /// </summary>
        public static void Init(ObservableCollection<EnityDisplayGroupList> list)
        {
            All.Clear();
            foreach (EnityBase enbase in list)
            {
                EnityDisplayGroupList.All.Add(enbase as EnityDisplayGroupList);
            }
        }

        public override bool IsPanel
        {
            get { return true; }
        }

        public override string EnityName
        {
            get { return "编组列表"; }
        }

        /// <summary>
        /// As an action source this panel reports an empty code. The code generated in CreateEnity
        /// is stored in the base Code, which CreateEnity reaches through a cast.
        /// </summary>
        public string Code
        {
            get
            {
                return "";
            }
        }
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.DisplayGroupList;
            }
        }

        /// <summary>
        /// Copies placement, size, window, foreground, header image, item size and spacing.
        /// WidthType, Banding, FontSize and the selected-header image keep their field defaults in
        /// the copy, and no new code or name is drawn.
        /// </summary>
        public override EnityControl Clone()
        {
            EnityDisplayGroupList ed = new EnityDisplayGroupList();
            ed.Left = Left;
            ed.Top = Top;
            ed.Width = Width;
            ed.Height = Height;
            ed.ZIndex = ZIndex;
            ed.WindowID = WindowID;
            ed.Foreground = Foreground;
            ed.HeaderBackgroundImage = HeaderBackgroundImage;
            ed.ItemSize = ItemSize;
            ed.Spacing = Spacing;
            return ed;
        }
        /// <summary>
        /// Holds no children: the count is 0, the list is null, and add and remove are ignored.
        /// </summary>
        public override void EnityAdd(EnityControl enobj)
        {
        }
        public override List<EnityControl> EnityAll()
        {
            return null;

        }
        public override int EnityCount()
        {
            return 0;
        }
        public override void EnityRemove(EnityControl enobj)
        {
        }

        //声明事件
       
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<string, ObservableCollection<EnityAction>> diclist = new Dictionary<string, ObservableCollection<EnityAction>>();
            var v2 = new System.Collections.ObjectModel.ObservableCollection<EnityAction>();
            // The range change takes two string parameters whose names carry the allowed ranges,
            // width 1 to 30 and height 1 to 20. Nothing here checks the values against those
            // ranges.
            v2.Add(new EnityAction("", "", "更改可视范围", new System.Collections.ObjectModel.ObservableCollection<ActionParam>() { new ActionParam()
                                                                { PlaceName = "当前窗口", PlaceCode = "",ParamName="可视宽度(1-30)",ParamDataType=ParamType.String,ParamDataValue=""}
                                            ,new ActionParam()
            { PlaceName = "当前窗口", PlaceCode = "", ParamName = "可视高度(1-20)", ParamDataType = ParamType.String, ParamDataValue = "" }
                                        }));
            // Show, hide and both direction switches each take a single parameter bound to the
            // current window, with no parameter name or value.
            v2.Add(new EnityAction("", "", "显示编组", new System.Collections.ObjectModel.ObservableCollection<ActionParam>() { new ActionParam()
                                                                { PlaceName = "当前窗口", PlaceCode = ""}
                                        }));
            v2.Add(new EnityAction("", "", "隐藏编组", new System.Collections.ObjectModel.ObservableCollection<ActionParam>() { new ActionParam()
                                                                { PlaceName = "当前窗口", PlaceCode = ""}
                                        }));
            v2.Add(new EnityAction("", "", "切换GroupList方向为横向", new System.Collections.ObjectModel.ObservableCollection<ActionParam>() { new ActionParam()
                                                                { PlaceName = "当前窗口", PlaceCode = ""}
                                        }));
            v2.Add(new EnityAction("", "", "切换GroupList方向为纵向", new System.Collections.ObjectModel.ObservableCollection<ActionParam>() { new ActionParam()
                                                                { PlaceName = "当前窗口", PlaceCode = ""}
                                        }));
            // All five actions go under one fixed key, so every group list presents the same
            // single entry.
            diclist.Add("编组列表", v2);

            return diclist;
        }
        /// <summary>
        /// Function list matching the actions above. Show and hide share the name "PanelVisible"
        /// and differ only by the IsVisible value, the strings "true" or "false".
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            List<EMFunctionInfo> emfilst = new List<EMFunctionInfo>();
            // This entry has no Name set. Its two parameters map the keys width and height to the
            // labelled ranges.
            var v2 = new EMFunctionInfo() { Description = "更改可视范围" };
            v2.Parameterses.Add(new EMParameters() { Key = "width", Value = "可视宽度(1-30)" });
            v2.Parameterses.Add(new EMParameters() { Key = "height", Value = "可视高度(1-20)" });
            emfilst.Add(v2);
            // Parameterses gets a new list here before the IsVisible pair is added, and v5 below
            // does the same.
            var v4 = new EMFunctionInfo() { Description = "显示编组", Name = "PanelVisible",Parameterses=new List<EMParameters>() };
            v4.Parameterses.Add(new EMParameters() { Key = "IsVisible", Value = "true" });
            var v5 = new EMFunctionInfo() { Description = "隐藏编组", Name = "PanelVisible", Parameterses = new List<EMParameters>() };
            v5.Parameterses.Add(new EMParameters() { Key = "IsVisible", Value = "false" });
            // Only three functions are listed, in the order range, show, hide. The two direction
            // switches offered by GetActions have no function entry.
            emfilst.Add(v4);
            emfilst.Add(v5);
            return emfilst;

        }
        /// <summary>
        /// These setters store the value without raising a property change, so a bound view is not
        /// told when a setting changes.
        /// </summary>
        public EWidthType WidthType
        {
            get
            {
                return _widthType;
            }

            set
            {
                _widthType = value;
            }
        }

        public int Spacing
        {
            get
            {
                return _spacing;
            }

            set
            {
                _spacing = value;
            }
        }
        public int ItemSize
        {
            get
            {
                return _itemSize;
            }

            set
            {
                _itemSize = value;
            }
        }

        public string Banding
        {
            get
            {
                return _banding;
            }

            set
            {
                _banding = value;
            }
        }

        public int FontSize
        {
            get
            {
                return _fontSize;
            }

            set
            {
                _fontSize = value;
            }
        }

        public Brush Foreground
        {
            get
            {
                return _foreground;
            }

            set
            {
                _foreground = value;
            }
        }

        public string HeaderBackgroundImage
        {
            get
            {
                return _headerBackgroundImage;
            }

            set
            {
                _headerBackgroundImage = value;
            }
        }

        /// <summary>
        /// The plain and selected header images are kept apart. Only the plain one is carried over
        /// by Clone.
        /// </summary>
        public string HeaderSltBackgroundImage
        {
            get
            {
                return _headerSltBackgroundImage;
            }

            set
            {
                _headerSltBackgroundImage = value;
            }
        }

        /// <summary>
        /// Defaults: horizontal fixed width, spacing 15, item size 225, font size 14, black
        /// foreground and empty header image paths.
        /// </summary>
        EWidthType _widthType = EWidthType.HorizontalFixed;
        int _spacing = 15;
        int _itemSize = 225;
        string _banding = "";
        int _fontSize = 14;
        Brush _foreground = new SolidColorBrush(Colors.Black);
        string _headerBackgroundImage = "";
        string _headerSltBackgroundImage = "";
        /// <summary>
        /// Placed at left, top in window WinID. Requires Utility.CurrentApp for the code and
        /// for the generated name.
        /// </summary>
        public static EnityDisplayGroupList CreateEnity(double left, double top, string WinID)
        {
            // The coordinates truncate toward zero, so a drop at 40.6 gives 40.
            EnityDisplayGroupList ed = new EnityDisplayGroupList() { Left = (int)left, Top = (int)top, WindowID = WinID };
            // Sets the width mode explicitly, so a created panel is horizontal fixed even if the
            // field default is changed.
            ed.WidthType = EWidthType.HorizontalFixed;
            //设置
            ((EnityControl)ed).Code = Utility.CurrentApp.CreateCode("EnityDisplayGroupList");
            ed.Name = Utility.CurrentApp.CreateName("编组列表");
            return ed;
        }
    }
}
