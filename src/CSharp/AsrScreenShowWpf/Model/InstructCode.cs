namespace AsrScreenShowWpf.Model
{
    /// <summary>
    /// Instruction codes sent to the display as decimal strings; values must match what the display
    /// expects.
    /// </summary>
    public enum InstructCode
    {
        /// <summary>
        /// 1001 发送显示内容
        /// </summary>
        SendData = 1001,
        /// <summary>
        /// 1002 清屏
        /// </summary>
        ClearScreen = 1002,
        /// <summary>
        /// 1003 敏感词替换
        /// </summary>
        Replace = 1003,
        /// <summary>
        /// 1004 获取数据
        /// </summary>
        GetData = 1004,

        /// <summary>
        /// 1005 更新属性
        /// </summary>
        UpdateProperties = 1005
    }
}
