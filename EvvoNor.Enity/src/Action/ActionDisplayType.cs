namespace EvvoNor.Enity
{
    /// <summary>
    /// 动作显示值类型
    /// </summary>
    public enum ActionDisplayType
    {
        NullValueType = 0,//不带值
    }
}
