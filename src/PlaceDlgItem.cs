using UnityEngine.Events;

/// <summary>
/// 现场对话框
/// </summary>
public class PlaceDlgItem : DialogItem
{
    /// <summary>
    /// 场所所对应的key
    /// </summary>
    public string keyName;

    public UnityAction call;
}
