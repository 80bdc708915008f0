namespace EvvoNor.Enity
{
    /// <summary>
    /// 实体绑定状态
    /// </summary>
    public enum EntityBindState
    {
        ALL = 0,//绑定全部
    }
}
