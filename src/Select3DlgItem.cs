/// <summary>
/// 3项选择对话框
/// </summary>
public class Select3DlgItem : DialogItem
{
	/// <summary>
	/// 左边按钮显示的文本
	/// </summary>
	public string strL;
	/// <summary>
	/// 中间按钮显示的文本
	/// </summary>
	public string strM;
	/// <summary>
	/// 右边按钮显示的文本
	/// </summary>
	public string strR;
	/// <summary>
	/// 按钮点击的时候触发
	/// 按钮不同，传递的按钮索引也会不同的事件
	/// </summary>
	public OnBtnClickPosDlg call;
}
