/*
 * Defines a timer that acts as an action source, identified by ID and by a Code built from its
 * type and ID. Its interval is stored as whole milliseconds. The span property converts between
 * that count and a TimeSpan and is left out of JSON, so only Milliseconds is saved. Name is the
 * only property that raises PropertyChanged; changes to ID or Milliseconds send no notification.
 */
using EvvoNor.Helpers;
using LFLocalization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.Enity
{
    public class EnityTimer : IActionSource, INotifyPropertyChanged
    {
        public static ObservableCollection<EnityTimer> All = new ObservableCollection<EnityTimer>();

        public static void Init(ObservableCollection<EnityTimer> list)
        {
        }

        string _id;
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public string Code
        {
            get { return this.ActionType + "_" + ID; }
        }

        public string Name
        {
            // Raises PropertyChanged on every set, even when the new value equals the old one.
            get;set { field = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name))); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ActionSourceType ActionType
        {
            get { return ActionSourceType.Timer; }
        }

        public long Milliseconds { get; set; }

        /// <summary>
        /// The setter truncates sub-millisecond ticks through integer division: 1.5 ms is 15000
        /// ticks, which divided by 10000 stores 1.
        /// </summary>
        [JsonIgnore]
        public TimeSpan span
        {
            get
            {
                return new TimeSpan(Milliseconds * TimeSpan.TicksPerMillisecond);
            }
            set
            {
                this.Milliseconds = value.Ticks / TimeSpan.TicksPerMillisecond;
            }
        }

        /// <summary>
        /// Offers a single function entry with a localized description and an empty Name.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            List<EMFunctionInfo> items = new List<EMFunctionInfo>();
            items.Add(new EMFunctionInfo() { Description = LanguageManager.GetLocalizationValue("Program", "EnityWindow_33"), Name = "" });
            return items;
        }
    }
}
