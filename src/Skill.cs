/*
 * Base class for a unit's attack. Start records the target and the unit's current special, then
 * runs the subclass's OnStart. Update is called repeatedly and forwards to OnUpdate, which
 * subclasses point at either ChongJi (charge in, hit, return) or Throw (fly a text missile). Hits
 * go through the virtual OnDamage, and the round ends through OnBack or directly in Throw. Special
 * values are read through GetTJSk, which falls back to a shared placeholder zeroed at the end of
 * Start and at each Update.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能
/// </summary>
public class Skill
{
    protected BattleUnit mSpeller;
    protected Transform transform;
    protected BattleUnit mTarget;
    protected Transform mMissilesTr;//导弹
    //技能类型
    protected TJSkill mCurrTJSk;
    protected float mDis;
    //等级1-4
    public int lv = 1;
    /// <summary>
    /// GetTJSk returns this placeholder for any special the unit does not have; writes to it last
    /// only until the next Clear.
    /// </summary>
    protected TJSkill mNoneSkill = new TJSkill();
    public Skill(BattleUnit u)
    {
        mSpeller = u;
        transform = mSpeller.transform;
    }
    public void Start(BattleUnit tg)
    {
        mTarget = tg;
        mDis = Vector3.Distance(mSpeller.transform.position, mTarget.transform.position);
        //读取玩家对应最高级技能属性
        mCurrTJSk = mSpeller.GetUnit().GetSkill();
        //判断连击几率
        if (mCurrTJSk.type == TJEnum.ShenFa1)
        {
            // Combo chance is ShenFa1 obbs plus up to 65 more as the group loses hp. For example,
            // obbs 30 at half hp gives 30 + (int)(0.5*65) = 62, which beats Range(0,100) 62 times
            // in 100.
            if (GetTJSk(TJEnum.ShenFa1).obbs + (int)((1 - (mSpeller.mGroup.GetHp() / (float)mSpeller.mGroup.GetMaxHp())) * 65) > UnityEngine.Random.Range(0, 100))
            {
                GetTJSk(TJEnum.ShenFa1).bd_count = GetTJSk(TJEnum.ShenFa1).count;
            }
        }
        OnStart();
        // Clearing after OnStart discards anything OnStart wrote to the placeholder.
        mNoneSkill.Clear();
    }
    protected virtual void OnStart()
    {

    }
    public void Update()
    {
        mNoneSkill.Clear();
        OnUpdate();
    }
    protected virtual void OnUpdate()
    {
    }

    public float GetNolLen(float val)
    {
        // Scales a factor by the battle controller's velocity; ChongJi uses the result both as a
        // lerp step and as arrival distances.
        return mSpeller.btlCtl.velocity * val;
    }
    public TJSkill GetTJSk(TJEnum type)
    {
        if (mCurrTJSk != null&& mCurrTJSk.type == type)
            return mCurrTJSk;
        else
            return mNoneSkill;
    }
    /// <summary>
    /// 冲击
    /// </summary>
    protected void ChongJi()
    {
        switch (mSpeller.currActType)
        {
            case BattleActionType.Attack:
                // A lerp step of velocity*fixedDeltaTime closes a fraction of the gap on each
                // call, so the unit eases in. It counts as arrived once within GetNolLen(4).
                transform.position = Vector2.LerpUnclamped(transform.position, mTarget.transform.position, GetNolLen(Time.fixedDeltaTime));
                if (Vector2.Distance(transform.position, mTarget.transform.position) < GetNolLen(4))
                {
                    // The state switches before OnDamage, so the hit lands once per approach.
                    mSpeller.currActType = BattleActionType.Attack_Back;
                    int real = OnDamage();
                    if (real > 0)
                    {
                        if (mCurrTJSk.type == TJEnum.ShenFa2)
                        {
                            mSpeller.GetUnit().ResetAtk();
                            mSpeller.ChangeAtk(0);
                        }
                    }
                }
                break;
            case BattleActionType.Attack_Back:
                transform.position = Vector2.LerpUnclamped(transform.position, mSpeller.GetStartPos(), GetNolLen(Time.fixedDeltaTime));
                if (Vector2.Distance(transform.position, mSpeller.GetStartPos()) < GetNolLen(0.05f))
                {
                    // Repeats from ShenFa1 run before the subclass's OnBack, so a subclass's extra
                    // charges start only after these are used up.
                    if (GetTJSk(TJEnum.ShenFa1).bd_count > 0)
                    {
                        GetTJSk(TJEnum.ShenFa1).bd_count--;
                        mSpeller.currActType = BattleActionType.Attack;
                    }
                    else
                        OnBack();
                }
                break;
        }
    }

    protected virtual void OnBack()
    {
        mSpeller.EndRound();
    }
    protected virtual int OnDamage()
    {
        return mTarget.OnDamage(mSpeller, mSpeller.GetUnit().GetAtk(), DamageType.Normal);
    }
    protected void Throw()
    {
        switch (mSpeller.currActType)
        {
            case BattleActionType.Attack:
                // The missile steps with Time.deltaTime, unlike ChongJi's fixedDeltaTime. It ends
                // the round directly without calling OnBack.
                mMissilesTr.position = Vector2.LerpUnclamped(mMissilesTr.position, mTarget.transform.position, GetNolLen(Time.deltaTime));
                if (Vector2.Distance(mMissilesTr.position, mTarget.transform.position) < GetNolLen(4))
                {
                    OnDamage();
                    UnityEngine.Object.Destroy(mMissilesTr.gameObject);
                    mSpeller.EndRound();
                }
                break;
            default:
                break;
        }
    }

    //移除技能
    public void End()
    {

    }

    //创建一个远程技能物体
    public void CreateThrow(string name, Color color)
    {
        AudioManager.GetInstance().Play("swap");
        mMissilesTr = ResourceManager.GetInstance().CreateUIByName("SkillYellow").transform;
        mMissilesTr.GetComponent<Text>().text = name;
        // Passing Color.clear keeps the prefab's own text color.
        if (color != Color.clear)
        {
            mMissilesTr.GetComponent<Text>().color = color;
        }
        mMissilesTr.parent = transform.parent;
        mMissilesTr.localScale = Vector2.one;
        mMissilesTr.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }
    /// <summary>
    /// 显示攻击动画
    /// </summary>
    /// <param name="target"></param>
    /// <param name="name"></param>
    public void ShowTx(BattleUnit target,string name)
    {
        Image img = ResourceManager.GetInstance().CreateUIByName(name).GetComponent<Image>();
        img.transform.SetParent(mSpeller.transform.parent);
        // GetDir mirrors the effect to the attacker's facing. The effect grows to 1.5 over 0.5 s
        // and fades over 2 s, then it is destroyed.
        img.transform.localScale = new Vector2(mSpeller.GetDir(), 1);
        img.transform.position = target.transform.position;
        img.rectTransform.DOScale(new Vector2(mSpeller.GetDir()*1.5f, 1.5f), 0.5f);
        img.DOFade(0, 2f).onComplete = () => {
            UnityEngine.Object.Destroy(img.gameObject);
        };
    }


}
