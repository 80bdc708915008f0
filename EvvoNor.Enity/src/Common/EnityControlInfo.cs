namespace EvvoNor.Enity
{
    /// <summary>
    /// 工程实体的登记信息:每种实体一个子类,类名为实体类名加"Info"(如EnityPreplanList -> EnityPreplanListInfo)。
    /// EnityFactory按EnityName找到登记信息后创建实体。
    /// </summary>
    public abstract class EnityControlInfo
    {
        /// <summary>
        /// 是否容器
        /// </summary>
        public abstract bool IsPanel { get; }
        /// <summary>
        /// 是否工程实体
        /// </summary>
        public abstract bool IsEntity { get; }
        /// <summary>
        /// 实体名称
        /// </summary>
        public abstract string EnityName { get; }
        /// <summary>
        /// 创建实体的方法(说明用)
        /// </summary>
        public abstract string EnityCreate { get; }
    }
}
