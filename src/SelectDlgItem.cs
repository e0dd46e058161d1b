/// <summary>
/// 单选择对话框
/// </summary>
public class SelectDlgItem : DialogItem
{
	/// <summary>
	/// 显示的内容
	/// </summary>
	public string str;
	/// <summary>
	/// 按钮点击的时候触发
	/// </summary>
	public OnBtnClickDlg call;
}
