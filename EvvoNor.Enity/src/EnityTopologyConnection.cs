/*
 * Describes one link between two topology nodes: SourceID and SinkID name its two ends, and each
 * end also has its own connector name and arrow symbol. All is a static collection shared across
 * the program for links. Every property stores its value as given, with no checks and no link
 * between the fields.
 */
using System;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    public class EnityTopologyConnection
    {
        public static ObservableCollection<EnityTopologyConnection> All = new ObservableCollection<EnityTopologyConnection>();
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(ObservableCollection<EnityTopologyConnection> list)  
        {
            
            
        }
        //字段
        private string _id;

        /// <summary>
        /// The Source* and Sink* fields are set separately, so updating the ID, connector name or
        /// arrow symbol of one end leaves the other end untouched.
        /// </summary>
        private string _sourceId;

        private string _sinkId;

        private string _sourceConnectorName;

        private string _sinkConnectorName;

        private string _sourceArrowSymbol;

        private string _sinkArrowSymbol;

        /// <summary>
        /// Index and zIndex are separate numbers, and both stay 0 until set.
        /// </summary>
        private int _index;

        private int _zIndex;
        //属性
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string SourceID
        {
            get { return _sourceId; }
            set { _sourceId = value; }
        }

        public string SinkID
        {
            get { return _sinkId; }
            set { _sinkId = value; }
        }

        public string SourceConnectorName
        {
            get { return _sourceConnectorName; }
            set { _sourceConnectorName = value; }
        }

        public string SinkConnectorName
        {
            get { return _sinkConnectorName; }
            set { _sinkConnectorName = value; }
        }

        public string SourceArrowSymbol
        {
            get { return _sourceArrowSymbol; }
            set { _sourceArrowSymbol = value; }
        }

        public string SinkArrowSymbol
        {
            get { return _sinkArrowSymbol; }
            set { _sinkArrowSymbol = value; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int zIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; }
        }
    }
}
