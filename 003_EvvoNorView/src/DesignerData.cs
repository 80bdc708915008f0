namespace EvvoNor.View
{
    /// <summary>
    /// 设计器拖放数据
    /// </summary>
    public static class DesignerData
    {
        /// <summary>
        /// 拖放项（IDragItem）在 DataObject 里的格式名
        /// </summary>
        public const string DataFormat = "EvvoNor.DesignerData";
    }
}
