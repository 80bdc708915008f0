using EvvoNor.Enity.Attributes;

namespace EvvoNor.Enity
{
    /// <summary>
    /// Member names do not match the labels, so aclient is iPad and iclient is Android; read the
    /// platform from AttachBinderData, not from the name.
    /// </summary>
    public enum EClientType
    {
        /// <summary>
        /// iPad客户端
        /// </summary>
        [AttachBinderData("iPad")]
        aclient = 0,
        /// <summary>
        /// android客户端
        /// </summary>
        [AttachBinderData("Android")]
        iclient = 1,
        /// <summary>
        /// Windows客户端
        /// </summary>
        [AttachBinderData("Windows")]
        wclient = 2,
    }
}
