/*
 * Describes one client terminal: its type, version, IP, machine code, location, a value and total
 * pair, and a selection flag.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvvoNor.Enity
{
    public class MClientDescribe : INotifyPropertyChanged
    {
        public EClientType Type { get; set; }
        public string VType { get; }
        public string Version { get; set; }
        public string Ip { get; set; }
        public string MachineCode { get; set; }
        /// <summary>
        /// 终端所在位置
        /// </summary>
        public string PosName { get; set; }
        public long Value { get; set; }
        public long Total { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// Result is the only property that raises PropertyChanged, and it stores the value through
        /// the field keyword before raising the event, so handlers read the new value.
        /// </summary>
        public string Result { get; set { field = value; OnPropertyChanged(nameof(Result)); } }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }
}
