/*
 * Lists the keys for localized texts, one member per text.
 */
namespace AnalyzeUI.Localization
{
    /// <summary>
    /// 文本键，文本在 LangKey.resx
    /// </summary>
    public enum LangKey
    {
        预览调试,
        正在加载,
        点击预览按钮预览文件,
        当前文件不存在预览方式,
        MsgCannotPreviewFile,
        Save,
        JpgFiles
    }
}
