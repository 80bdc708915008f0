/*
 * Defines a horizontal or vertical slider element that stores orientation, initial, minimum and
 * maximum values, two image paths and a variable name, announcing changes to all but the variable
 * name. Instances are kept in the static All collection, which CreateEnity appends to and Init
 * replaces after loading. Init also registers each slider with the form stored under
 * "FrmMessageBox".
 */
using JAppToolKit.Runtimes;
using EvvoNor.Contract;
using EvvoNor.Runtime;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 水平竖直滑动条
    /// </summary>
    public class EnityLevel : EnityControl
    {
        /// <summary>
        /// Replaced wholesale by Init, so entries added before it are not kept.
        /// </summary>
        public static ObservableCollection<EnityLevel> All = new ObservableCollection<EnityLevel>();
        private Orientation _orientation;

        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Values are stored as given: nothing here keeps MinValue &lt;= InitValue &lt;= MaxValue.
        /// </summary>
        private int _initValue;

        public int InitValue
        {
            get { return _initValue; }
            set
            {
                _initValue = value;
                OnPropertyChanged();
            }
        }
        private int _maxValue;

        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                OnPropertyChanged();
            }
        }
        private int _minValue;

        public int MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                OnPropertyChanged();
            }
        }
        private string _bgImage;
        public string BgImage
        {
            get { return _bgImage; }
            set
            {
                _bgImage = value;
                OnPropertyChanged();
            }
        }
        private string _levelImage;
        public string LevelImage
        {
            get { return _levelImage; }
            set
            {
                _levelImage = value;
                OnPropertyChanged();
            }
        }
        private string _variable;
        /// <summary>
        /// Unlike the other properties, setting Variable raises no change notification, so bound
        /// views are not told.
        /// </summary>
        public string Variable
        {
            get { return _variable; }
            set { _variable = value; }
        }
        public override bool IsPanel
        {
            get
            {
                return true;
            }
        }
        public override string EnityName => "ScrollBar";
        /// <summary>
        /// A slider holds no children; adding and removing are no-ops.
        /// </summary>
        public override void EnityAdd(EnityControl enobj) { }
        public override void EnityRemove(EnityControl enobj) { }
        public static void Init(ObservableCollection<EnityLevel> list)
        {
            var note = EnitySetting.Forms["FrmMessageBox"];
            // The given list becomes All; a null list fails at the Count check.
            All = list;
            if (All.Count > 0)
            {
                foreach (var item in All)
                {
                    // Raises a change notification named MarginObj on each loaded slider so views
                    // bound to it refresh.
                    item.OnPropertyChanged("MarginObj");
                    note.EnityActions.Add(item);
                }
            }
        }
        public override int EnityCount() { return 0; }
        /// <summary>
        /// Returns null rather than an empty list; callers must check for it.
        /// </summary>
        public override List<EnityControl> EnityAll() { return null; }
        public override EnityControl Clone()
        {
            EnityLevel obj = new EnityLevel();
            obj.CloneOwn(this);
            // The copy is filled by CloneOwn and is not added to All.
            return obj;
        }
        public static EnityLevel CreateEnity(double left, double top, string WinID)
        {
            EnityLevel obj = new EnityLevel();
            All.Add(obj);
            // Named after being added to All, then tied to its window before EnityInitByCreate
            // places it at left, top.
            obj.Code = obj.CreateName();
            obj.WindowID = WinID;
            obj.EnityInitByCreate(left, top);
            return obj;
        }
    }
}
