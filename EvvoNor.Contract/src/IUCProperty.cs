namespace EvvoNor.Contract
{
    /// <summary>
    /// 图元类
    /// </summary>
    public interface IUCProperty
    {
        /// <summary>
        /// 获得图元的类名，以方便其父类进行调用
        /// </summary>
        string GetUCName();
        /// <summary>
        /// 获得图元类的属性信息，以可设置的控件和能显示其信息的wpf控件返回
        /// </summary>
        /// <returns>图元属性信息存在UCObject.UCProperties中</returns>
        object GetUCProperty(UCObject ucInfo);
        /// <summary>
        /// 根据信息生成设备图元
        /// </summary>
        /// <param name="enityInfo">图元所有信息</param>
        IDesignerUC GetUC(object enityInfo);
    }
}
