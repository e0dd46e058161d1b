public class DialogItem
{
	/// <summary>
    ///	该对话框是否要记录
    /// 如果记录，可以返回上一个对话框
    /// </summary>
	public bool isRecord;
    /// <summary>
    /// 是否拦截,表示这个对话框，
    /// 要不要停止逻辑执行
    /// </summary>
    public bool isInterception = true;

    /// <summary>
    /// Returns itself, so it can be chained onto a new dialog item.
    /// </summary>
    public DialogItem Record()
    {
        this.isRecord = true;
        return this;
    }

}
