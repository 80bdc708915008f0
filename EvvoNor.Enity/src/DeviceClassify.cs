namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备分类
    /// </summary>
    public enum DeviceClassify
    {
        /// <summary>
        /// UnKnow is zero, so a default or uninitialised classification reads as unknown.
        /// </summary>
        UnKnow = 0,
        /// <summary>
        /// 通用VideoSource
        /// </summary>
        VideoSource,
        /// <summary>
        /// 通用中控
        /// </summary>
        CenterControl,
        /// <summary>
        /// 通用解码器
        /// </summary>
        Decoder,
        /// <summary>
        /// 通用矩阵
        /// </summary>
        Matrix,
        /// <summary>
        /// 预览器
        /// </summary>
        Previewer,
        /// <summary>
        /// 音源
        /// </summary>
        AudioSource,
        /// <summary>
        /// 组合屏设备
        /// </summary>
        Screen,
        /// <summary>
        /// 信息发布设备
        /// </summary>
        InfoPublish,
        /// <summary>
        /// 会议终端
        /// </summary>
        VideoConference,
        /// <summary>
        /// 参数设备（巡检检设备或不参与巡检）
        /// </summary>
        Device_Param_Other,
        /// <summary>
        /// 红绿灯
        /// </summary>
        Device_Special_Light,
        /// <summary>
        /// 画上的环路
        /// </summary>
        Device_Special_InnerBLink,
        /// <summary>
        /// 其他巡检设备
        /// </summary>
        Device_Other,
    }
}
