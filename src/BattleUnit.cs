/*
 * Drives one fighter on the battle field. It binds a Unit to a panel of name, attack, defence and
 * speed labels, fills an action gauge over time, and hands the turn to its BattleGroupEntity once
 * the gauge passes 100. Attack picks or creates a Skill for the weapon used and updates it each
 * fixed step. EndRound then restores the position, state and highlight and ends the round for the
 * buffers and the group. OnDamage applies hit, dodge, armour and defence rules to the HP held by
 * the group and can send reflected damage back to the attacker.
 */
using HedgehogTeam.EasyTouch;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BattleUnit : MonoBehaviour {

    private Skill mCurrSkill; // 当前技能
    private Text mTextName, mTextAtk, mTextDef, mTextSpd; //面板文本（名字、攻、防、速）
    private Slider mSliderSpd; // 速度  
    public Transform detailTr;
    private Unit mUnit;
    public bool isEnemy = false;
    public BattelController btlCtl;

    private bool mRoundEnd;
    public BattleGroupEntity mGroup;
    private Vector3 mStartPos;// 初始坐标
    /// <summary>
    /// Attack only starts from Wait; EndRound sets the state back to Wait.
    /// </summary>
    public BattleActionType currActType = BattleActionType.Wait; //当前行动类型

    /// <summary>
    /// Skills are cached by name, so each name gets one Skill instance per fighter.
    /// </summary>
    private Hashtable mSkillTable = new Hashtable();
    /// <summary>
    /// The action gauge starts at 0; passing 100 gives this fighter a turn.
    /// </summary>
    private float mActValue = 0.0f; //行动值
    /// <summary>
    /// mIsPause stops both buffer updates and gauge growth.
    /// </summary>
    private bool mIsPause = false;

    private Image mImage;
    //玩家图像的颜色
    private Color mNolBg = new Color(1f, 1f, 1f, 0.6f); //正常背景色
    private Color mSelectBg = new Color(1f, 0.6745098f, 0.5019608f, 1f); //选中背景色

    public BufferHandle bufferHandle;
    public Transform bufferPanel;
    private WeaponItems mCurrWeapon = null;
    private Image mInfoImg = null;
    /// <summary>
    /// Unlike mIsPause, this stops only the gauge; buffers keep updating.
    /// </summary>
    private bool mIsPauseAct = false;

    void Awake() {
        mTextName = detailTr.Find("Text_Name").GetComponent<Text>();
        mTextAtk = detailTr.Find("Text_ATK").GetComponent<Text>();
        mTextDef = detailTr.Find("Text_DEF").GetComponent<Text>();
        mTextSpd = detailTr.Find("Text_SPD").GetComponent<Text>();
        // The name label's parent image gets the selected colour on this fighter's turn and the
        // normal colour at round end.
        mInfoImg = mTextName.transform.parent.GetComponent<Image>();
        mSliderSpd = detailTr.Find("Progress_SPD").GetComponent<Slider>();
        bufferPanel = transform.Find("Panel_Buffer");
        mImage = GetComponent<Image>();
        // Matches the threshold of 100 in FixedUpdate.
        mSliderSpd.maxValue = 100;

        // Captured once; EndRound moves the fighter back to this position.
        mStartPos = transform.position;

        GetComponent<Button>().onClick.AddListener(() => {
            // Enemies get red info text, allies get green.
            btlCtl.textInfo.color = isEnemy ? new Color(192 / 255f, 0, 2 / 255f) : new Color(0, 130 / 255f, 84 / 255f);
            btlCtl.textInfo.text = mUnit.name + " 技能：" + mUnit.GetSkill().des;

            AudioManager.GetInstance().Play("button");
        });

    }

    void OnDisable() {
        detailTr.gameObject.SetActive(false);
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause() {
        mIsPause = true;
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void Continue() {
        mIsPause = false;
    }

    /// <summary>
    /// 暂停行动
    /// </summary>
    public void PauseAct() {
        mIsPauseAct = true;
    }

    /// <summary>
    /// 继续行动
    /// </summary>
    public void ContinueAct() {
        mIsPauseAct = false;
    }

    /// <summary>
    /// 获取方向
    /// </summary>
    public float GetDir() {
        // Returns -1 when the image is mirrored on x, otherwise 1.
        return mImage.transform.localScale.x < 0 ? -1 : 1;
    }

    void FixedUpdate() {
        if (!mIsPause && mUnit != null && bufferHandle != null) {
            bufferHandle.Update();
            if (!mIsPauseAct) {
                // The check comes before the add, so the turn starts on the step after the gauge
                // passes 100. For example, spd 10 adds 20 per second, so a turn takes about 5
                // seconds.
                if (mActValue > 100) {
                    mInfoImg.color = mSelectBg;
                    mGroup.OnUnitTurn(this);
                    mActValue = 0;
                }
                else {
                    mActValue += mUnit.spd * 2 * Time.fixedDeltaTime;
                }
                mSliderSpd.value = mActValue;

            }
        }

        // The skill keeps updating even while paused, so a running attack still progresses.
        if (mCurrSkill != null) {
            mCurrSkill.Update();
        }
    }

    public void SetWeapon(WeaponItems wp) {
        mCurrWeapon = wp;
    }

    /// <summary>
    /// 获取武器
    /// </summary>
    public WeaponItems GetWeapon() {
        return mCurrWeapon;
    }

    public BattleGroupEntity GetGroup() {
        return mGroup;
    }

    public void SetUnit(Unit u) {
        // A null unit stops FixedUpdate from filling the gauge but keeps the handle and labels as
        // they are.
        if (u == null) {
            mUnit = null;
            return;
        }
        // The handle is reused across units and rebound to this fighter.
        if (bufferHandle == null) {
            bufferHandle = new BufferHandle();
        }
        bufferHandle.SetUnit(this);

        mActValue = 0;
        mUnit = u;
        mIsPause = false;
        mCurrSkill = null;
        mImage.sprite = ResourceManager.GetInstance().CreateUnitImageByName(u.imgName);
        mTextName.text = u.name;
        // The zero changes rewrite the three stat labels for the new unit.
        ChangeAtk(0);
        ChangeDef(0);
        ChangeSpd(0);
        detailTr.gameObject.SetActive(true);

    }

    public void ChangeAtk(int val) {
        mUnit.ChangeAtk(val);
        mTextAtk.text = "攻 " + mUnit.GetAtk();
    }

    public void ChangeAct(float val) {
        mActValue += val;
        // The gauge is clamped only at 0; a value above 100 gives a turn on the next unpaused
        // step.
        if (mActValue < 0) {
            mActValue = 0;
        }
        mSliderSpd.value = mActValue;
    }

    public void ChangeDef(int val) {
        mUnit.ChangeDef(val);
        mTextDef.text = "防 " + mUnit.GetDef();
    }

    public void ChangeSpd(int val) {
        mUnit.ChangeSpd(val);
        mTextSpd.text = "速 " + mUnit.GetSpd();
    }

    public Skill AddSkill(string name, float exp) {
        // A cached skill is returned as is. Names missing from the switch return null and are not
        // cached.
        if (mSkillTable.ContainsKey(name)) {
            return mSkillTable[name] as Skill;
        }
        Skill retSkill = null;
        switch (name) {
            case "普攻":
                mSkillTable.Add(name, retSkill = new NormalSkill(this));
                break;
            case "护腕":
                mSkillTable.Add(name, retSkill = new QuanSkill(this));
                break;
            case "手套":
                mSkillTable.Add(name, retSkill = new ZhangSkill(this));
                break;
            case "剑":
                mSkillTable.Add(name, retSkill = new JianSkill(this));
                break;
            case "刀":
                mSkillTable.Add(name, retSkill = new DaoSkill(this));
                break;
            case "枪":
                mSkillTable.Add(name, retSkill = new QiangSkill(this));
                break;
            // Uses QuanSkill, the same class as the wristguard entry.
            case "棍":
                mSkillTable.Add(name, retSkill = new QuanSkill(this));
                break;
            case "霹雳弹":
                mSkillTable.Add(name, retSkill = new PLDSkill(this));
                break;
            case "铁砂粉":
                mSkillTable.Add(name, retSkill = new TSFSkill(this));
                break;
            case "飞蝗石":
                mSkillTable.Add(name, retSkill = new FHSSkill(this));
                break;
            case "毒袖针":
                mSkillTable.Add(name, retSkill = new DXZSkill(this));
                break;

        }
        return retSkill;
    }

    public Unit GetUnit() {
        return mUnit;
    }

    /// <summary>
    /// 普攻
    /// </summary>
    public void Attack(BattleUnit target, Items its, float exp = 0) {
        switch (currActType) {
            case BattleActionType.Wait:
                // Only weapons start an attack; any other item leaves the fighter in Wait. The
                // skill is looked up by the weapon's name, and if no skill exists for that name
                // nothing starts.
                if (its is WeaponItems) {
                    SetWeapon(its as WeaponItems);
                    string skillName = (its as WeaponItems).name;
                    AddSkill(skillName, exp);

                    if (mSkillTable.ContainsKey(skillName)) {
                        mCurrSkill = mSkillTable[skillName] as Skill;
                        currActType = BattleActionType.Attack;
                        mCurrSkill.Start(target);
                    }
                }
                break;
        }

    }

    public Vector3 GetStartPos() {
        return mStartPos;
    }

    /// <summary>
    /// Round结束
    /// </summary>
    public void EndRound() {
        currActType = BattleActionType.Wait;
        transform.position = mStartPos;
        mRoundEnd = true;
        mInfoImg.color = mNolBg;
        if (mCurrSkill != null) {
            mCurrSkill.End();
            mCurrSkill = null;
        }
        // A YiShu1 skill heals the group by a percent of max HP at each round end while the group
        // is alive: max 200 and percent 0.1 heal 20.
        if (mGroup.GetHp() > 0) {
            switch (mUnit.GetSkill().type) {
                case TJEnum.YiShu1:
                    JumpText.Jump(transform, JumpTextColor.Green, 1, (int)(mGroup.GetMaxHp() * mUnit.GetSkill().percent) + string.Empty);
                    mGroup.ChangeHp((int)(mGroup.GetMaxHp() * mUnit.GetSkill().percent));
                    break;
            }
        }
        // Buffers end their round before the group does.
        bufferHandle.EndRound();
        mGroup.EndRound();

    }

    public float GetDefValue() {
        // The damage multiplier equals 50/(50+def): def 0 keeps all damage, def 50 halves it, and
        // def 150 leaves a quarter.
        return 1 - mUnit.GetDef() / (float)(50 + mUnit.GetDef());
    }

    /// <summary>
    /// 收到伤害
    /// </summary>
    public int OnDamage(BattleUnit src, int damage, DamageType damageType) {
        switch (damageType) {
            case DamageType.WuShang:
                // WuShang changes no HP and returns 2.
                return 2;
            // Poison damage skips armour and defence.
            case DamageType.Du:
                mGroup.ChangeHp(-damage);
                JumpText.Jump(transform, JumpTextColor.Red, 1, string.Empty + damage);
                break;
            // Reflected damage is reduced by armour and defence but never reflects again, so a hit
            // cannot bounce back and forth.
            case DamageType.FanTan:
                //减伤
                damage = (int)(damage * (1 - GetKS()));
                damage = (int)(damage * GetDefValue());
                // Any damage that lands is at least 1.
                if (damage == 0) {
                    damage = 1;
                }
                mGroup.ChangeHp(-damage);

                JumpText.Jump(transform, JumpTextColor.Red, 1, string.Empty + damage);

                if (mGroup.GetHp() <= 0) {// 死亡后结束回合 针对 反弹、获得BUFFER后消亡 
                    EndRound();
                }
                break;
            case DamageType.Normal:
            case DamageType.BaoJi:
                // Random.Range(0, 100) with ints gives 0 to 99, so Mz is the hit chance in
                // percent: Mz 100 always hits and Mz 0 never does.
                if (src.GetUnit().GetMz() > Random.Range(0, 100)) {
                    // SB is the dodge chance in percent: SB 30 dodges when the roll is below 30,
                    // and SB 0 never dodges.
                    if (GetSB() <= Random.Range(0, 100)) {
                        damage = (int)(damage * (1 - GetKS()));
                        int fanTan = -1;
                        // Worked example: 100 damage with anti-damage 0.2 gives 80, a reflect roll
                        // halves it to 40, and defence 50 halves it again to 20.
                        if (GetFS() > Random.Range(0, 100)) {
                            damage = (int)(damage * 0.5f);
                            fanTan = damage;
                        }
                        damage = (int)(damage * GetDefValue());
                        if (damage == 0) {
                            damage = 1;
                        }
                        mGroup.ChangeHp(-damage);

                        if (damageType == DamageType.BaoJi) {
                            JumpText.Jump(transform, JumpTextColor.Red, 1.4f, "暴击 " + damage);
                        }
                        else {
                            JumpText.Jump(transform, JumpTextColor.Red, 1, string.Empty + damage);
                        }

                        if (fanTan > -1) {
                            JumpText.Jump(transform, JumpTextColor.Yellow2, 1.2f, "反弹" + fanTan);
                            // Reflection and thorns both reach the attacker as FanTan, so the
                            // attacker's armour and defence still apply.
                            src.OnDamage(this, damage, DamageType.FanTan);
                        }
                        // Thorns returns the GetJJ fraction of the final damage; a fraction of 0.1
                        // or less is ignored.
                        if (GetJJ() > 0.1f) {//荆棘盾
                            src.OnDamage(this, (int)(damage * GetJJ()), DamageType.FanTan);
                        }

                    }
                    else {
                        JumpText.Jump(transform, JumpTextColor.Yellow, 1, "闪避");
                        return 0;
                    }
                }
                else {
                    JumpText.Jump(src.transform, JumpTextColor.Red, 1, "没击中");
                    return 0;
                }

                break;
            case DamageType.Real:
                mGroup.ChangeHp(-damage);
                JumpText.Jump(transform, JumpTextColor.White, 1, string.Empty + damage);
                break;
        }

        // Misses and dodges have already returned 0, so this only runs for damage that was
        // applied.
        if (damage > 0) {
            // ShenFa2 turns 70% of the damage taken into attack: 20 damage gives +14.
            if (mUnit.GetSkill().type == TJEnum.ShenFa2) {
                ChangeAtk((int)(damage * 0.7f));
            }

            if (src != null) {// 被攻击造成伤害
                // A ShenFa6 attacker moves its skill value of gauge from this fighter to itself,
                // and ChangeAct keeps this fighter's gauge at 0 or above.
                if (src.GetUnit().GetSkill().type == TJEnum.ShenFa6) { // 通劫6
                    src.ChangeAct(src.GetUnit().GetSkill().value);
                    ChangeAct(-src.GetUnit().GetSkill().value);
                }
            }
        }
        return damage;
    }

    /// <summary>
    /// The armour getters read the group's single current armour by name, so at most one of dodge,
    /// anti-damage, thorns and reflect is active at a time. obbs is a percent chance, percent is a
    /// fraction, and 0 means no effect.
    /// </summary>
    int GetSB() {
        if (mGroup.currArmor != null && mGroup.currArmor.name == "闪避镜") {
            return mGroup.currArmor.obbs;
        }
        return 0;
    }

    float GetKS() {
        if (mGroup.currArmor != null && mGroup.currArmor.name == "抗伤盾") {
            return mGroup.currArmor.percent;
        }
        return 0;
    }
    float GetJJ() {
        if (mGroup.currArmor != null && mGroup.currArmor.name == "荆棘盾") {
            return mGroup.currArmor.percent;
        }
        return 0;
    }
    int GetFS() {
        if (mGroup.currArmor != null && mGroup.currArmor.name == "反伤盾") {
            return mGroup.currArmor.obbs;
        }
        return 0;
    }

    public void Reset() {
        if (mUnit == null) {
            return;
        }
        if (bufferHandle != null) {
            // Buffers are only ended for a fighter that has a unit.
            bufferHandle.OnOver();
        }
    }

}
