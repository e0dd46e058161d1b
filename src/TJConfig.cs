/*
 * Builds the stat block for a special. GetSkill returns a new TJSkill on each call, with type set,
 * des defaulting to 无, and only the fields that special uses filled in. obbs is a percent chance
 * compared with Range(0,100). count is the number of extra actions that the skill code copies into
 * bd_count. value, value2, percent and percent2 are amounts read per special.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特技配置 
/// </summary>
public class TJConfig
{
    public TJConfig()
    {
    }

    public static TJSkill GetSkill(TJEnum type)
    {
        TJSkill skill = new TJSkill();
        skill.des = "无";
        skill.type = type;
        // Types with no case, and ZhangFa1, which sets only des, keep every numeric field at zero.
        switch (type)
        {
            case TJEnum.JianFa1:
                skill.count = 1;
                skill.des = "若使用剑造成暴击，能再攻击一次该目标";
                break;
            case TJEnum.JianFa2:
                skill.obbs = 60;
                skill.value = 1;
                skill.des = "若使用剑攻击，有60%几率攻击全体敌人；若使用剑造成暴击伤害，攻击+1";
                break;
            case TJEnum.YiShu1:
                skill.percent = 0.07f;
                skill.des = "自己的回合结束后，能恢复最大体力值7%的体力";
                break;
            case TJEnum.ShenFa1:
                skill.count = 1;
                skill.obbs = 30;
                skill.des = "近身攻击时，有最低30%几率攻击同一个目标两次，生命值越低几率越高";
                break;
            case TJEnum.ZhangFa1:
                skill.des = "用掌造成伤害时，能转移目标三属性各1点到自己攻击上（对应值到达最低时不能再转该值, 攻击最低值为5，速度最低值为10）";
                break;
            case TJEnum.ShenFa2:
                skill.count = 1;
                skill.percent = 0.8f;
                skill.des = "把受到伤害的80%附加到自己攻击上；每次造成近身伤害都会重置攻击";
                break;
            case TJEnum.ShenFa3:
                skill.percent = 0.2f;
                skill.des = "生命值越低，攻击、防御越高";
                break;
            case TJEnum.ShenFa4:
                skill.value = 3;
                skill.value2 = 5;
                skill.des = "近身攻击敌人之前，如果其攻击比你高，增加3点攻击，否则减少2点攻击（最低减至5）";
                break;
            case TJEnum.ShenFa5:
                skill.percent = 0.3f;
                skill.percent2 = 1.8f;
                skill.des = "每回合开始前攻击力会变化一次，变化为当前攻击力的30%至180%之间";
                break;
            case TJEnum.ShenFa6:
                skill.value = 20;
                skill.des = "当你对敌人造成伤害时，能吸取敌人20点行动值";
                break;
            case TJEnum.QiangFa1:
                skill.count = 1;
                skill.value = 3;
                skill.value2 = 1;
                skill.des = "使用枪造成伤害时能减少目标1点防御，若造成真实伤害，能再攻击一次该目标，并减少目标3点防御";
                break;
            case TJEnum.QiangFa2:
                skill.obbs = 75;
                skill.value = 40;
                skill.des = "若使用枪攻击，有75%几率攻击全体敌人；若用枪造成真实伤害，能减少目标40点行动值";
                break;
        }
        return skill;
    }
}
/// <summary>
/// Mutable record for one special; the skill code writes and decrements its bd_count as extra
/// actions are granted and used.
/// </summary>
public class TJSkill
{
    public float percent;
    public float percent2;
    public int obbs;
    public int value;
    public int value2;
    public int count;
    public string des;//介绍
    public int bd_count; //绑定技能数值 ，用于技能数值最后 倒扣的那种
    public TJEnum type;
    public TJSkill()
    {
    }
    /// <summary>
    /// Resets the numbers Skill reads from its placeholder; percent2, value2, type and des are left
    /// unchanged.
    /// </summary>
    public void Clear()
    {
        percent = 0;
        obbs = 0;
        value = 0;
        count = 0;
        bd_count = 0;
    }

}
