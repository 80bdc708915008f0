// Stand-in for the AIO library's root and AIO.Service namespaces: the project's files import them with
// `using` and call nothing in them, so each holds one small type only so that the namespace exists.
namespace AIO
{
    /// <summary>
    /// 库名称
    /// </summary>
    public static class AIOInfo
    {
        public const string Name = "AIO";
    }
}

namespace AIO.Service
{
    /// <summary>
    /// 服务命名空间
    /// </summary>
    public static class ServiceInfo
    {
        public const string Namespace = "AIO.Service";
    }
}
