/*
 * Defines a designer slider control that binds to a device by DevCode and offers one "Set
 * SliderVol" action. Icons, margins, image sizes, colors and value range are kept as plain
 * properties that go into JSON. The bound device is looked up in EnityDevice.All on each read
 * rather than stored. GetActions builds its action list under the key "Control", with text that
 * depends on orientation. Creation and copying follow the same pattern as the other controls:
 * fixed defaults in CreateEnity, and a JSON round trip with a new ID and offset position in Clone.
 */
using System;
using System.Windows.Media;
using System.Collections.ObjectModel;
using LFLocalization;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    public class EnitySlider : EnityControl
    {
        public static ObservableCollection<EnitySlider> All = new ObservableCollection<EnitySlider>();


        string _horizontalDefaultBackIcon;
        string _verticalDefaultBackIcon;


        string _backIcon;
        public string BackIcon
        {
            get
            {
                return _backIcon;
            }
            set
            {
                _backIcon = value;
            }
        }

        string _sliderIco;

        string _horizontalDefaultSliderIco;
        string _verticalDefaultSliderIco;
        public string SliderIcon
        {
            get
            {
                return _sliderIco;
            }
            set
            {
                _sliderIco = value;
            }
        }
        Orientation _orientation;
        public Orientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        int _initValue;
        public int InitValue
        {
            get { return _initValue; }
            set { _initValue = value; }
        }
        int _sliderFrequency;
        public int SliderFrequency
        {
            get { return _sliderFrequency; }
            set { _sliderFrequency = value; }
        }

        int _minValue;
        public int MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        int _maxValue;
        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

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

        public static void Init(ObservableCollection<EnitySlider> list)
        {
        }

        public string DevCode { get; set; }

        public string Inout { get; set; }

        public string Channel { get; set; }

        public string VolMargin { get; set; }

        public string SliderMargin { get; set; }

        public bool ShowVol { get; set; }

        public string BackgroundColor { get; set; }

        public string BackgroundMargin { get; set; }

        public int imgBgWidth { get; set; }

        public int imgBgHeight { get; set; }

        public int imgSliderWidth { get; set; }

        public int imgSliderHeight { get; set; }

        public string Cmd { get; set; }

        public string BindVar { get; set; }

        /// <summary>
        /// Created on first read with a reference back to this slider, after which the same
        /// instance is returned; there is no setter.
        /// </summary>
        private SliderBindDevice _sliderBindDevice;
        /// <summary>
        /// 绑定的设备与操作键
        /// </summary>
        public SliderBindDevice SliderBindDevice
        {
            get
            {
                if (_sliderBindDevice == null)
                {
                    _sliderBindDevice = new SliderBindDevice(this);
                }
                return _sliderBindDevice;
            }
        }

        /// <summary>
        /// Scans EnityDevice.All on every read for the first device whose ID equals DevCode, and
        /// yields null when none matches or DevCode is unset. Left out of JSON because it is
        /// derived.
        /// </summary>
        [JsonIgnore]
        public EnityDevice Device
        {
            get
            {
                return EnityDevice.All.Where(p => p.ID == DevCode).FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds one action. Horizontal orientation uses localized text NormalBindAction_1 and any
        /// other orientation uses NormalBindAction_2. The display name is that text plus InitValue
        /// plus "?", so InitValue 30 gives the text followed by "30?".
        /// </summary>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            var result = new Dictionary<string, ObservableCollection<EnityAction>>();

            ObservableCollection<EnityAction> actions1 = new ObservableCollection<EnityAction>();
            EnityAction action1 = new EnityAction();
            if (_orientation == Orientation.Horizontal)
            {
                action1.ActionKey = "Set SliderVol";
                // The current slider value (InitValue) is placed into the display name when the list is
                // built, so the text does not follow later changes.
                action1.ActionDisplayName = LanguageManager.GetLocalizationValue("Program", "NormalBindAction_1") + InitValue + "?";
                action1.ActionText = LanguageManager.GetLocalizationValue("Program", "NormalBindAction_1");
            }
            else
            {
                action1.ActionKey = "Set SliderVol";
                action1.ActionDisplayName = LanguageManager.GetLocalizationValue("Program", "NormalBindAction_2") + InitValue + "?";
                action1.ActionText = LanguageManager.GetLocalizationValue("Program", "NormalBindAction_2");
            }
            // The action has no formatted notation and a null value type, and its default value
            // repeats the display name; its order is the string "0".
            action1.ActionDisplayFormattedNotation = "";
            action1.ActionDisplayDefaultValue = action1.ActionDisplayName;
            action1.ActionDisplayValueType = ActionDisplayType.NullValueType;
            action1.ActionOrder = "0";
            actions1.Add(action1);


            // The single action list is stored under the key "Control", the only key in the
            // returned dictionary.
            result.Add("Control", actions1);
            return result;
        }

        public override bool IsPanel
        {
            get
            {
                return true;
            }
        }
        public override string EnityName
        {
            get
            {
                // Unlike the preview list control, the placeholder for a missing window comes from
                // localization.
                string parentname = null == GetWin() ? LanguageManager.GetLocalizationValue("Program", "NullName") : GetWin().Name;

                return LanguageManager.GetLocalizationValue("Program", "EnitySlider") + "【" + parentname + "】";
            }
        }
        /// <summary>
        /// Copies through JSON, so only serialized members carry over. The copy gets a new ID, the
        /// owning window's ID when WindowID is empty, explicit size limits, and a position shifted
        /// by PasteDiffValue. Any exception yields null.
        /// </summary>
        public override EnityControl Clone()
        {
            try
            {
                string json = JSONHelper.ToJSON(this);
                EnitySlider enity = JSONHelper.ToObject<EnitySlider>(json);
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

        /// <summary>
        /// The default is a thin 200 by 10 bar with minimum sizes of 0. Coordinates are truncated
        /// to whole numbers by the int cast.
        /// </summary>
        public static EnitySlider CreateEnity(double left, double top, string WinID)
        {
            EnitySlider manual = new EnitySlider();
            manual.ID = Guid.NewGuid().ToString();
            manual.Name = LanguageManager.GetLocalizationValue("Program", "EnitySlider"); ;
            manual.WindowID = WinID;
            manual.MinWidth = 0;
            manual.Width = 200;
            manual.Height = 10;
            manual.MinHeight = 0;
            manual.Left = (int)left;
            manual.Top = (int)top;
            manual.FontFamily = "微软雅黑";
            return manual;
        }
    }
}
