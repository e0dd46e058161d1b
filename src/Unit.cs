/// <summary>
/// Holds a fighter's base stats plus separate additive bonuses for attack, defence, speed, accuracy
/// and sb, and each Get method returns base plus bonus, floored at 0. The Change methods add to a
/// bonus, and Reset clears all bonuses and can refill HP. The skill is looked up from TJConfig by
/// tjType on the first request and cached.
/// </summary>
public class Unit
{
    public string name;
    public string imgName;
    public int hp;
    public int maxHp;
    public int atk;
    public int def;

    /// <summary> 灵力 </summary>
    private int sb;

    public int spd = 30;
    private int mz = 100;

    public bool isSelect;
    public string reward;

    public int tjType;
    /// <summary>
    /// 附加战斗
    /// </summary>
    private int athAtk;
    /// <summary>
    /// 附加防御
    /// </summary>
    private int athDef;
    /// <summary>
    /// 附加速度
    /// </summary>
    private int athSpd;
    /// <summary>
    /// 附加命中
    /// </summary>
    private int athMz;

    private int athSb;

    /// <summary>
    /// 神技
    /// </summary>
    private TJSkill mSkill;

    private string mAIStr = null;

    public Unit()
    {
        mSkill = null;
    }

    public void SetAIStr(string ai)
    {
        mAIStr = ai;
    }

    public string GetAIStr()
    {
        return mAIStr;
    }

    public void SetTjType(TJEnum type)
    {
        tjType = (int)type;
        mSkill = null;
    }

    public TJSkill GetSkill()
    {
        // The skill is cached after the first lookup; SetTjType clears the cache so the next call
        // looks up the new type.
        if(mSkill == null)
        {
            mSkill = TJConfig.GetSkill((TJEnum)tjType);
        }
        return mSkill;
    }

    public int GetDef()
    {
        int val = def + athDef;
        return val > 0 ? val : 0;
    }

    public int GetAtk()
    {
        int val = atk + athAtk;
        return val > 0 ? val : 0;
    }

    public int GetSpd()
    {
        int val = spd + athSpd;
        return val > 0 ? val : 0;
    }

    public int GetMz()
    {
        int val = mz + athMz;
        return val > 0 ? val : 0;
    }

    public int GetSb()
    {
        int val = sb + athSb;
        return val > 0 ? val : 0;
    }

    public int ChangeHp(int val)
    {
        hp = Utils.ChangeVal(hp, val);
        return hp;
    }

    public int ChangeMz(int val)
    {
        // Returns the bonus itself, not the total, or 0 when base plus bonus is negative; e.g. mz
        // 100 with val -120 stores -20 and returns 0. The same holds for ChangeAtk, ChangeDef and
        // ChangeSpd, and the stored bonus is never clamped.
        athMz += val;
        if(athMz + mz < 0)
        {
            return 0;
        }
        return athMz;
    }

    public int ChangeAtk(int val)
    {
        athAtk += val;
        if(athAtk + atk < 0)
        {
            return 0;
        }
        return athAtk;
    }

    public int ChangeDef(int val)
    {
        athDef += val;
        if(athDef + def < 0)
        {
            return 0;
        }
        return athDef;
    }

    public int ChangeSpd(int val)
    {
        athSpd += val;
        if(athSpd + spd < 0)
        {
            return 0;
        }
        return athSpd;
    }

    public void Reset(bool fullHP)
    {
        if(fullHP)
        {
            hp = maxHp;
        }
        // Only the bonuses are cleared; without fullHP the current hp is kept.
        athAtk = 0;
        athDef = 0;
        athSpd = 0;
        athMz = 0;
        athSb = 0;
    }

    public void ResetAtk()
    {
        athAtk = 0;
    }
}
