/*
 * Defines a panel-like control that shows group items. Its layout and styling properties include
 * spacing, item size, the bound field, fonts and item colours. CreateEnity builds a new instance
 * through the factory with fixed defaults, a fresh GUID ID and the given window. Init loads
 * instances from the container XML in two passes: the first builds each control, the second finds
 * each one again, links it to its parent window or control, and adds it to All. As an action
 * source, it offers no functions and no actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Xml;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 仅用于JS导出
    /// </summary>
    public class EnityPreviewGroupList : EnityControl, IActionSource
    {
        /// <summary>
        /// Reports itself as a panel, yet EnityAdd and EnityRemove are no-ops and EnityAll returns
        /// null, so it never holds child controls.
        /// </summary>
        public override bool IsPanel
        {
            get { return true; }
        }

        public override string EnityName
        {
            get { return "PreviewGroupList"; }
        }
        /// <summary>
        /// Builds a fresh instance and lets the base-class CloneOwn copy state from this one.
        /// </summary>
        public override EnityControl Clone()
        {
            EnityPreviewGroupList obj = new EnityPreviewGroupList();
            obj.CloneOwn(this);
            return obj;
        }

        public override void EnityAdd(EnityControl enobj)
        {
        }

        public override void EnityRemove(EnityControl enobj)
        {
        }

        /// <summary>
        /// Returns null, not an empty list. EnityCount returns 0 to match.
        /// </summary>
        public override List<EnityControl> EnityAll()
        {
            return null;
        }

        public override int EnityCount()
        {
            return 0;
        }

        private EWidthType _widthtype;
        public EWidthType WidthType
        {
            get { return _widthtype; }
            set { _widthtype = value; }
        }

        private int _spacing;
        public int Spacing
        {
            get { return _spacing; }
            set { _spacing = value; }
        }


        private int _itemsize;
        public int ItemSize
        {
            get { return _itemsize; }
            set { _itemsize = value; }
        }

        private string _banding;
        public string Banding
        {
            get { return _banding; }
            set { _banding = value; }
        }

        private int _fontsize;
        public int FontSize
        {
            get { return _fontsize; }
            set { _fontsize = value; }
        }

        /// <summary>
        /// Backs Foreground. Init fills it by converting the ForegroundStringColor attribute into a
        /// Brush.
        /// </summary>
        private Brush _fontcolor;
        public Brush Foreground
        {
            get { return _fontcolor; }
            set { _fontcolor = value; }
        }

        /// <summary>
        /// Colour kept as text. CreateEnity fills it from RGBToHex, and Init copies the attribute
        /// unchanged.
        /// </summary>
        private string _itembackground;
        public string ItemBackground
        {
            get { return _itembackground; }
            set { _itembackground = value; }
        }

        /// <summary>
        /// 鼠标指针
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Windows.Input.Cursor Cursor { get; set; }

        /// <summary>
        /// 绑定状态
        /// </summary>
        public EntityBindState EntityBindState { get; set; }

        /// <summary>
        /// 边框宽度
        /// </summary>
        public int BoardWidth { get; set; }

        /// <summary>
        /// 边框圆角
        /// </summary>
        public int BoardRadius { get; set; }

        /// <summary>
        /// 动作列表
        /// </summary>
        public ObservableCollection<EnityAction> ActionList { get; set; }

        private string _itemslbackground;
        public string ItemSltBackground
        {
            get { return _itemslbackground; }
            set { _itemslbackground = value; }
        }

        /// <summary>
        /// Gets the instance from the factory by the name "PreviewGroupList". If the factory
        /// returns another type, the as-cast yields null and the next line throws
        /// NullReferenceException.
        /// </summary>
        public static EnityPreviewGroupList CreateEnity(double left,double top,string WinID)
        {
            EnityPreviewGroupList etytmp = EnityFactory.Create("PreviewGroupList") as EnityPreviewGroupList;
            etytmp.Cursor = System.Windows.Input.Cursors.Hand;

            etytmp.WidthType = EWidthType.HorizontalFixed;
            etytmp.Spacing = 10;
            etytmp.ItemSize = 150;
            etytmp.Banding = "影像分组名称";
            etytmp.FontSize = 20;
            etytmp.Foreground = System.Windows.Media.Brushes.Black;
            // The brush's text form is passed through RGBToHex, and the result is stored as a
            // string. For WPF solid brushes, that text form is #AARRGGBB. Both background colours
            // are derived this way.
            etytmp.ItemBackground = global::Common.Helper.HexColorHelper.RGBToHex(System.Windows.Media.Brushes.White.ToString()).ToString();
            etytmp.ItemSltBackground = global::Common.Helper.HexColorHelper.RGBToHex(System.Windows.Media.Brushes.Red.ToString()).ToString();
            etytmp.ActionList = new ObservableCollection<EnityAction>();
            // Fractional positions are truncated. A left of 35.8 becomes 35.
            etytmp.Left = (int)left;
            etytmp.Top = (int)top;
            etytmp.Width = 200;
            etytmp.Height = 50;
            etytmp.ZIndex = 1;
            // A GUID string is 36 characters, so Code's Substring always succeeds: the code
            // becomes "D" plus the last 13 characters, which are "-" and the final 12 hex digits.
            etytmp.ID = Guid.NewGuid().ToString();
            etytmp.EntityBindState = EntityBindState.ALL;
            etytmp.WindowID = WinID;
            return etytmp;
        }

        /// <summary>
        /// 所有影像分组列表数据
        /// </summary>
        public new static ObservableCollection<EnityPreviewGroupList> All = new ObservableCollection<EnityPreviewGroupList>();

        /// <summary>
        /// Uses the same "D" prefix as EnityMonitor codes. Requires an ID of at least 13
        /// characters.
        /// </summary>
        public string Code
        {
            get { return "D" + ID.Substring(ID.Length - 13); }
        }

        #region IActionSource 成员
        /// <summary>
        /// Pass one builds a control from each EnityPreviewGroupList element. The listed attributes
        /// are required, and a missing one throws. ActionList and Cursor are left unassigned by
        /// this method. Pass two needs pass one's results, because it finds each control in the
        /// list again before binding it to its parent.
        /// </summary>
        public static void Init(ObservableCollection<EnityPreviewGroupList> list)
        {
            string path = Util.TemplateConfig.DataDirectoryPath + Path.ContainerPath;
            if (!System.IO.File.Exists(path))
                return;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            XmlNodeList nodes = doc.GetElementsByTagName("EnityPreviewGroupList");
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];
                string ID = node.Attributes.GetNamedItem("ID").Value;
                double Top = Convert.ToDouble(node.Attributes.GetNamedItem("Top").Value);
                double Left = Convert.ToDouble(node.Attributes.GetNamedItem("Left").Value);
                double Height = Convert.ToDouble(node.Attributes.GetNamedItem("Height").Value);
                double Width = Convert.ToDouble(node.Attributes.GetNamedItem("Width").Value);
                int Z = Convert.ToInt32(node.Attributes.GetNamedItem("Z").Value);
                // Enum.Parse is case-sensitive and accepts a member name or a numeric string. An
                // unknown name throws ArgumentException.
                EWidthType WidthType=(EWidthType)Enum.Parse(typeof(EWidthType),node.Attributes.GetNamedItem("WidthType").Value);
                int Spacing = Convert.ToInt32(node.Attributes.GetNamedItem("Spacing").Value);
                int ItemSize = Convert.ToInt32(node.Attributes.GetNamedItem("ItemSize").Value);
                string Banding = node.Attributes.GetNamedItem("Banding").Value;
                int FontSize = Convert.ToInt32(node.Attributes.GetNamedItem("FontSize").Value);
                string Foreground = node.Attributes.GetNamedItem("ForegroundStringColor").Value;
                string ItemBackground = node.Attributes.GetNamedItem("ItemBackground").Value;
                string ItemSltBackground = node.Attributes.GetNamedItem("ItemSltBackground").Value;
                EnityPreviewGroupList ep = new EnityPreviewGroupList();
                ep.ID = ID;
                ep.Top = (int)Top;
                ep.Left = (int)Left;
                ep.Height = (int)Height;
                ep.Width = (int)Width;
                ep.ZIndex = Z;
                ep.WidthType = WidthType;
                ep.Spacing = Spacing;
                ep.ItemSize = ItemSize;
                ep.Banding = Banding;
                ep.FontSize = FontSize;
                // BrushConverter accepts colour names and hex forms such as #FF000000. Text it
                // cannot parse throws.
                ep.Foreground = (Brush)new BrushConverter().ConvertFromString(Foreground);
                ep.ItemBackground = ItemBackground;
                ep.ItemSltBackground = ItemSltBackground;
                // The border values are not in the XML, so loaded controls always start with no
                // border and no rounding.
                ep.BoardWidth = 0;
                ep.BoardRadius = 0;
                list.Add(ep);

            }
            // Second pass over the same elements, in the same document order.
            nodes = doc.GetElementsByTagName("EnityPreviewGroupList");
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];
                string ID = node.Attributes.GetNamedItem("ID").Value;
                double Top = Convert.ToDouble(node.Attributes.GetNamedItem("Top").Value);
                double Left = Convert.ToDouble(node.Attributes.GetNamedItem("Left").Value);
                XmlNode ename = node.ParentNode;
                // Matches by ID and also by Top and Left. The stored positions are truncated ints
                // while the attribute values stay doubles, so only whole-number positions match. A
                // Top of "10.5" is stored as 10, 10 differs from 10.5, and that control is neither
                // bound nor added to All. When several list items match, the first one wins.
                EnityPreviewGroupList ti = list.FirstOrDefault(p => p.ID == ID && p.Top == Top && p.Left == Left);
                if (ti != null)
                {
                    // The parent element decides the binding. Under WindowList, the parent's ID
                    // becomes WindowID. Under ControlList, the parent ID is resolved to a control,
                    // and that control's ID becomes PanelID. Under any other parent, both are left
                    // unset.
                    switch (ename.Name)
                    {
                        case "WindowList":
                            string winid = ename.Attributes.GetNamedItem("ID").Value;
                            ti.WindowID = winid;
                            break;
                        case "ControlList":
                            string controlid = ename.Attributes.GetNamedItem("ID").Value;
                            Enity.EnityControl control = EvvoNor.Clone.Util.GetSourceEnity(controlid, ename.Name);
                            ti.PanelID = control.ID;
                            break;
                    }
                    // Matched controls are always added to the static All, whatever list was
                    // passed in, so each Init call appends them again.
                    EnityPreviewGroupList.All.Add(ti);
                }
            }
            
        }

        /// <summary>
        /// Always returns an empty dictionary. ActionList is not exposed through it.
        /// </summary>
        public Dictionary<String, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<String, ObservableCollection<EnityAction>> actions = new Dictionary<string, ObservableCollection<EnityAction>>();

            return actions;
        }

        /// <summary>
        /// Always empty, so no functions are offered from this control.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            List<EMFunctionInfo> list = new List<EMFunctionInfo>();
            return list;
        }
        #endregion

        /// <summary>
        /// Reported as NormalAction rather than as a dedicated source type.
        /// </summary>
        public ActionSourceType ActionType
        {
            get { return ActionSourceType.NormalAction; }
        }
    }

    public class EnityPreviewGroupListInfo : EnityControlInfo
    {
        public override bool IsPanel
        {
            get { return true; }
        }
        public override bool IsEntity
        {
            get { return true; }
        }

        public override string EnityName
        {
            get { return "PreviewGroupList"; }
        }

        public override string EnityCreate
        {
            // Names the static factory method instead of a constructor expression, unlike
            // EnityPreplanListInfo.
            get { return "EnityPreviewGroupList.CreateEnity";}
        }

        
    }
}
