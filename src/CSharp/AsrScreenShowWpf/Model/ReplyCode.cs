namespace AsrScreenShowWpf.Model
{
    /// <summary>
    /// Codes the display sends back in the "code" field, compared as decimal strings.
    /// </summary>
    public enum ReplyCode
    {
        /// <summary>
        /// 2001 翻页
        /// </summary>
        PageDown = 2001,

        /// <summary>
        /// 2002 颜色模式切换
        /// </summary>
        ModeChange = 2002,

        /// <summary>
        /// 2003 字幕窗口属性返回
        /// </summary>
        PropertiesInfo = 2003
    }
}
