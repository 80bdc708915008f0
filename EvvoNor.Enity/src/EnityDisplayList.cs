/*
 * Defines a video list panel that acts as an action source but contributes no actions and no
 * functions. Its display settings are kept in plain fields: foreground as a colour string, show
 * type, spacing, item width, a search toggle and a header image. All is a static collection
 * refilled by Init. CreateEnity places a new instance with a code and a name taken from
 * Utility.CurrentApp.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EvvoNor.DataProviders;

namespace EvvoNor.Enity
{
    public class EnityDisplayList : EnityControl,IActionSource
    {
        public static ObservableCollection<EnityDisplayList> All = new ObservableCollection<EnityDisplayList>();
        /// <summary>
        /// Clears and refills All in place, so anything bound to it stays attached.
        /// </summary>
        public static void Init(ObservableCollection<EnityDisplayList> list)
        {
            All.Clear();
            foreach (EnityBase enbase in list)
            {
                EnityDisplayList.All.Add(enbase as EnityDisplayList);
            }
        }
        public override bool IsPanel
        {
            get { return true; }
        }

        public override string EnityName
        {
            get { return "视频列表"; }
        }

        /// <summary>
        /// Reports an empty code as an action source. The generated code is stored in the base
        /// Code, which CreateEnity sets through a cast.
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
                return ActionSourceType.DisplayList;
            }
        }

        /// <summary>
        /// Copies placement, size, window, foreground, header image, item width and spacing. In the
        /// copy, ShowType and IsSearch return to their defaults, Horizontal and true, and no code
        /// or name is drawn.
        /// </summary>
        public override EnityControl Clone()
        {
            EnityDisplayList ed = new EnityDisplayList();
            ed.Left = Left;
            ed.Top = Top;
            ed.Width = Width;
            ed.Height = Height;
            ed.ZIndex = ZIndex;
            ed.WindowID = WindowID;
            ed.Foreground = Foreground;
            ed.HeaderBackgroundImage = HeaderBackgroundImage;
            ed.ItemWidth = ItemWidth;
            ed.Spacing = Spacing;
            return ed;
        }
        /// <summary>
        /// No children: the count is 0, the list is null, and add and remove are ignored.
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
            // Returns a new empty dictionary on each call, so the list offers no actions.
            Dictionary<string, ObservableCollection<EnityAction>> diclist = new Dictionary<string, ObservableCollection<EnityAction>>();

            return diclist;
        }
        /// <summary>
        /// Foreground is a hex colour string here, not a Brush as in the group list. The defaults
        /// are black, horizontal layout, spacing 15, item width 225 and search on.
        /// </summary>
        string _foreground = "#000000";
        EShowType _showType = EShowType.Horizontal;
        int _spacing = 15;
        int _itemWidth = 225;
        bool _isSearch = true;
        string _headerBackgroundImage = "";

        /// <summary>
        /// Like the other settings below, a set here raises no property change.
        /// </summary>
        public string Foreground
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

        public EShowType ShowType
        {
            get
            {
                return _showType;
            }

            set
            {
                _showType = value;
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

        public int ItemWidth
        {
            get
            {
                return _itemWidth;
            }

            set
            {
                _itemWidth = value;
            }
        }

        public bool IsSearch
        {
            get
            {
                return _isSearch;
            }

            set
            {
                _isSearch = value;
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
        /// Requires Utility.CurrentApp for the code and name. Placed at left, top in window
        /// WinID.
        /// </summary>
        public static EnityDisplayList CreateEnity(double left, double top, string WinID)
        {
            // The coordinates truncate toward zero: 100.9 gives 100 and -0.5 gives 0.
            EnityDisplayList ed = new EnityDisplayList() { Left = (int)left, Top = (int)top, WindowID = WinID };
            //设置
            ((EnityControl)ed).Code = Utility.CurrentApp.CreateCode("EnityDisplayList");
            ed.Name = Utility.CurrentApp.CreateName("视频列表");
            return ed;
        }

        /// <summary>
        /// Offers no functions: the list is new and empty.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            return new List<EMFunctionInfo>();
        }
    }
}
