/// <summary>
/// 文本对话框
/// </summary>
public class NormalDlgItem : DialogItem
{
	/// <summary>
	/// 角色名称
	/// </summary>
	public string roleName;
	/// <summary>
	/// 说话内容
	/// </summary>
	public string content;
	/// <summary>
	/// 点击的时候
	/// </summary>
	public OnDailogClickDlg click;
}
