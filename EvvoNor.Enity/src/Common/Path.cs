namespace EvvoNor.Enity
{
    /// <summary>
    /// 数据目录(Util.TemplateConfig.DataDirectoryPath)下各数据文件的文件名
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// 内存变量
        /// </summary>
        public const string MemoryPath = "Memory.xml";
        /// <summary>
        /// 监测方案
        /// </summary>
        public const string MonitorPath = "Monitor.xml";
        /// <summary>
        /// 容器(预案列表、影像分组列表)
        /// </summary>
        public const string ContainerPath = "Container.xml";
    }
}
