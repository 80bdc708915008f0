/*
 * Defines a designer control that shows a list of preview devices and acts as an action source,
 * plus a small data type for each listed device. Its look (foreground color string, background
 * image, font size, orientation, view type, search flag) is kept in plain properties that go into
 * JSON. The brush and the icon object are marked JsonIgnore and are either built on each read or
 * held only in memory. New instances come from CreateEnity with fixed default sizes, and copies
 * come from Clone, which round-trips the object through JSON, gives the copy a new ID and offsets
 * its position.
 */
using System;
using System.Windows.Media;
using System.Collections.ObjectModel;
using LFLocalization;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Windows;

namespace EvvoNor.Enity
{
    public class EnitySignalPreviewList:EnityControl,IActionSource
    {
        /// <summary>
        /// Shared static collection of this control type; nothing in this class adds to it, and
        /// Init leaves it untouched.
        /// </summary>
        public static ObservableCollection<EnitySignalPreviewList> All = new ObservableCollection<EnitySignalPreviewList>();

        private string _Foreground;

        /// <summary>
        /// Builds a new brush from the stored color string through ColorHelp.BrushConvert on every
        /// read, and returns null when no color string is set. The setter discards its value, so
        /// the color changes only through ForegroundStr.
        /// </summary>
        [JsonIgnore]
        public Brush Foreground
        {
            get
            {
                if (_Foreground != null)
                    return ColorHelp.BrushConvert(_Foreground);
                else
                    return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Serialized form of the foreground color, and the only source Foreground reads from.
        /// </summary>
        public string ForegroundStr
        {
            get { return _Foreground; }
            set { _Foreground = value; }
        }


        private EnityIcon _ItemIconObj;
        /// <summary>
        /// Left out of JSON, so a copy made by Clone starts with no icon object and its ItemIcon
        /// returns an empty string.
        /// </summary>
        [JsonIgnore]
        public EnityIcon ItemIconObj
        {
            get
            {
                return _ItemIconObj;
            }
            set
            {
                _ItemIconObj = value;
            }
        }

        private string _BgImage;
        public string BgImage
        {
            get
            {
                return _BgImage;
            }
            set
            {
                _BgImage = value;
            }
        }


        /// <summary>
        /// Appends the icon's RefreshCount as a query string. For example, path "a.png" with count
        /// 3 gives "a.png?3", so the resulting string changes whenever the count changes. Returns
        /// an empty string when no icon object is set.
        /// </summary>
        public string ItemIcon
        {
            get
            {
                if (_ItemIconObj != null)
                    return _ItemIconObj.Path + @"?" + _ItemIconObj.RefreshCount;
                else
                    return "";

            }
        }

        private int _fontSize;

        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }
        Orientation _orientation;
        public Orientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Never created by this class; it stays null until it is assigned or filled by
        /// deserialization.
        /// </summary>
        ObservableCollection<PreviewDeviceInfo> _previewList;

        public ObservableCollection<PreviewDeviceInfo> PreviewList
        {
            get
            {
                return _previewList;
            }

            set
            {
                _previewList = value;
            }
        }
        public bool IsPrev
        {
            get  { return true; }
        }

        int _ViewType;

        public int ViewType
        {
            get { return _ViewType; }
            set { _ViewType = value; }
        }

        bool _IsShowSearch;
        public bool IsShowSearch
        {
            get { return _IsShowSearch; }
            set { _IsShowSearch = value; }
        }
        public override bool IsPanel
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The display name is the localized type name followed by the owning window's name in
        /// brackets, with a fixed placeholder used when GetWin returns null.
        /// </summary>
        public override string EnityName
        {
            get
            {
                string parentname = null == GetWin() ? "无" : GetWin().Name;

                return LFLocalization.LanguageManager.GetLocalizationValue("Program", "EnitySignalPreviewList") + "【" + parentname + "】";
            }
        }


        public string BindVar { get; set; }

        public bool LoadFromServer
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Only members that go into JSON reach the copy. The copy gets a fresh ID and falls back
        /// to the owning window's ID when WindowID is empty. Size limits are copied explicitly, and
        /// Left and Top are shifted by PasteDiffValue so the copy does not cover the source. Any
        /// exception yields null, so callers must check for it.
        /// </summary>
        public override EnityControl Clone()
        {
            try
            {
                string json = JSONHelper.ToJSON(this);
                EnitySignalPreviewList enity = JSONHelper.ToObject<EnitySignalPreviewList>(json);
                enity.ID = Guid.NewGuid().ToString();
                string WinID = this.WindowID;
                WinID = string.IsNullOrEmpty(WinID) && this.GetWin() != null ? GetWin().ID : WinID;
                enity.WindowID = WinID;
                enity.MinWidth = this.MinWidth;
                enity.MaxWidth = this.MaxWidth;
                enity.MinHeight = this.MinHeight;
                enity.MaxHeight = this.MaxHeight;
                enity.Left = this.Left + ConstDataHelper.PasteDiffValue;
                enity.Top = this.Top + ConstDataHelper.PasteDiffValue;
                return enity;
            }
            catch
            { 
                return null;
            }
        }

        public string Background { get; set; }

        public string Code
        {
            // Combines the action type and the object ID, so it stays unique only while ID is
            // unique.
            get { return this.ActionType + "_" + ID; }
        }


        /// <summary>
        /// Fixed category for this source, and the prefix that Code puts before the ID.
        /// </summary>
        public ActionSourceType ActionType
        {
            get { return ActionSourceType.SignalPreview; }
        }

        /// <summary>
        /// This control holds no children: add and remove ignore their argument, the count is
        /// always 0 and EnityAll returns null.
        /// </summary>
        public override void EnityAdd(EnityControl enobj)
        {

        }

        public override void EnityRemove(EnityControl enobj)
        {

        }
        public override int EnityCount() { return 0; }

        public override List<EnityControl> EnityAll()
        {
            return null;
        }

        /// <summary>
        /// Returns null, so callers get no action map from this source.
        /// </summary>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            return null;
        }

        public static void Init(ObservableCollection<EnitySignalPreviewList> list)
        {
        }

        /// <summary>
        /// Offers a single function entry with a localized description and an empty Name.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            List<EMFunctionInfo> items = new List<EMFunctionInfo>();
            items.Add(new EMFunctionInfo() { Description = LFLocalization.LanguageManager.GetLocalizationValue("Program", "EnityWindow_33"), Name = "" });
            return items;
        }


        /// <summary>
        /// Coordinates are truncated by the int cast, so 12.7 becomes 12. The new control is 150 by
        /// 150 with a minimum of 50 each way and a fixed font family, and MaxWidth and MaxHeight
        /// are not set here.
        /// </summary>
        public static EnitySignalPreviewList CreateEnity(double left, double top, string WinID)
        {
            EnitySignalPreviewList manual = new EnitySignalPreviewList();
            manual.ID = Guid.NewGuid().ToString();
            manual.Name = LFLocalization.LanguageManager.GetLocalizationValue("Program", "EnitySignalPreviewList");
            manual.WindowID = WinID;
            manual.MinWidth = 50;
            manual.Width = 150;
            manual.Height = 150;
            manual.MinHeight = 50;
            manual.Left = (int)left;
            manual.Top = (int)top;
            manual.FontFamily = "微软雅黑";
            return manual;
        }
    }
    /// <summary>
    /// Plain data for one listed device: its ID, its device name and a separate name used for
    /// display.
    /// </summary>
    public class PreviewDeviceInfo
    {

        string _DeviceID;
        public string DeviceID
        {
            get
            {
                return _DeviceID;
            }
            set
            {
                _DeviceID = value;
            }
        }

        string _DeviceName;
        public string DeviceName
        {
            get
            {
                return _DeviceName;
            }
            set
            {
                _DeviceName = value;
            }
        }
        string _showName;
        public string ShowName
        {
            get
            {
                return _showName;
            }
            set
            {
                _showName = value;
            }
        }
    }
}
