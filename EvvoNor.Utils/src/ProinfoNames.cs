namespace EvvoNor.Utils
{
    /// <summary>
    /// 发布到显示终端的文件与文件夹名
    /// </summary>
    public static class ProinfoNames
    {
        /// <summary>
        /// 设备列表文件（终端上的文件名，也是设计器里设备文件的结尾）
        /// </summary>
        public const string DeviceFileName = "DeviceList.json";

        /// <summary>
        /// 终端上的工程文件
        /// </summary>
        public const string ProinfoFileName = "Proinfo.ias";

        /// <summary>
        /// 程序目录下备份已上传工程的文件夹
        /// </summary>
        public const string BackFolderName = "Back";

        /// <summary>
        /// 程序目录下存放终端程序新版本（IASDesigner.exe）的文件夹
        /// </summary>
        public const string AppFolderName = "Update";
    }
}
