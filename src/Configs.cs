/// <summary>
/// 全局配置
/// </summary>
public class Configs {
    /// <summary>
    /// 屏幕宽度与参考分辨率之比
    /// </summary>
    public static float scale = 1;
    /// <summary>
    /// 战斗手牌数
    /// </summary>
    public static int card_count = 4;
    /// <summary>
    /// 出战背包上限
    /// </summary>
    public static int pack_count = 10;
}
