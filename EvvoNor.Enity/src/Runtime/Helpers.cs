namespace EvvoNor.Helpers
{
    /// <summary>
    /// 辅助类的命名空间(EnityTimer引用该命名空间,目前其中没有被调用的类型)
    /// </summary>
    internal static class HelpersNamespace
    {
    }
}
