/// <summary>
/// 2项选择对话框
/// </summary>
public class Select2DlgItem : DialogItem
{
	/// <summary>
	/// 左边按钮显示的文本
	/// </summary>
	public string strL;
	/// <summary>
	/// 右边按钮显示的文本
	/// </summary>
	public string strR;
	/// <summary>
	/// 左边按钮点击的时候触发
	/// </summary>
	public OnBtnClickDlg callL;
	/// <summary>
	/// 右边按钮点击的时候触发
	/// </summary>
	public OnBtnClickDlg callR;
}
