/// <summary>
/// 特技类型，None 表示没有特技
/// </summary>
public enum TJEnum {
    None,
    JianFa1,
    JianFa2,
    YiShu1,
    ShenFa1,
    ShenFa2,
    ShenFa3,
    ShenFa4,
    ShenFa5,
    ShenFa6,
    ZhangFa1,
    QiangFa1,
    QiangFa2
}

/// <summary>
/// 伤害类型
/// </summary>
public enum DamageType {
    Normal,
    BaoJi,
    WuShang,
    Du,
    FanTan,
    Real
}

/// <summary>
/// 战斗行动类型
/// </summary>
public enum BattleActionType {
    Wait,
    Attack,
    Attack_Back
}

/// <summary>
/// 道具类型
/// </summary>
public enum ItemsType {
}
