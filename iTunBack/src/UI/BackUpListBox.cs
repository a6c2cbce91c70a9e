using WUL.Ctrls;

namespace iTunBack.UI
{
    /// <summary>
    /// 备份进度列表：每个正在备份的文件一行（BackUpListItem）
    /// </summary>
    public class BackUpListBox : GCustomListBox
    {
    }
}
