/*
 * Lets the player choose which team units go into a pending battle. A pre-battle message stores
 * the battle object and the single-fight flag, shows the panel, and rebuilds two lists from each
 * unit's isSelect flag. Tapping a row's button moves it between the fighting list and the reserve
 * list and updates the flag. The start button checks the fighting list's child count against the
 * mode, then sends the stored object on with a start-battle message. Each row also gets a button
 * that trades team food for health.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class BattleSelectLayout : BaseLayout
{
    public Transform chuZhanTr;
    public Transform teamTr;
    public Button btnStart;

    /// <summary>
    /// Battle object received with the pre-battle message and passed back unchanged when the battle
    /// starts.
    /// </summary>
    private object mCurrObj;
    private bool mSingle;

    void Awake()
    {
        btnStart.onClick.AddListener(delegate
        {
            AudioManager.GetInstance().Play("button");
            // Counts rows in the fighting list, not isSelect flags: a single fight needs exactly
            // one row, and any battle needs at least one.
            if (mSingle && chuZhanTr.childCount > 1)
            {
                gameCtl.tipLayout.Show(null,"单挑只能1人出战",true);
                return;
            }
            if (chuZhanTr.childCount == 0)
            {
                gameCtl.tipLayout.Show(null, "至少1人出战", true);
                return;
            }
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_StartBattle, mCurrObj);
            gameObject.SetActive(false);
        });
    }

    public override void OnMsgReciver(MessageManager.Type type, object obj)
    {
        switch (type)
        {
            case MessageManager.Type.Action_PreBattle:
                mSingle = false;
                mCurrObj = obj;
                gameObject.SetActive(true);
                UpdateTeam();
                break;
            case MessageManager.Type.Action_PreSingleBattle:
                mSingle = true;
                mCurrObj = obj;
                gameObject.SetActive(true);
                UpdateTeam();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateTeam()
    {
        // Rows are rebuilt from scratch on every open, so the lists always start from the units'
        // stored isSelect flags.
        Utils.RemoveAllChilds(chuZhanTr);
        Utils.RemoveAllChilds(teamTr);
        Team team = gameCtl.GetPlayerTeam();
        for (int i = 0; i < team.units.Count; i++)
        {
            GameObject item = ResourceManager.GetInstance().CreateUIByName("ItemTeam");
            if (team.units[i].isSelect)
            {
                item.transform.SetParent(chuZhanTr);
                item.transform.Find("Button").GetComponentInChildren<Text>().text = "队伍";
            }
            else
            {
                item.transform.SetParent(teamTr);
                item.transform.Find("Button").GetComponentInChildren<Text>().text = "出战";
            }
            SetItem(item, team.units[i]);
            // Copied into loop locals so each button handler acts on its own unit and row instead
            // of the last one built.
            Unit u = team.units[i];
            Button btn = item.transform.Find("Button").GetComponent<Button>();

            btn.onClick.AddListener(delegate
            {
                AudioManager.GetInstance().Play("button");
                OnItemBtnClick(item.transform, u);
            });

            //恢复体力按钮
            SetRecoverButton(gameCtl, item, u);
        }
    }

    void OnItemBtnClick(Transform tr, Unit u)
    {
        AudioManager.GetInstance().Play("button");
        Team team = gameCtl.GetPlayerTeam();
        if (tr.parent == teamTr)
        {
            // The limit of three is only checked when a row moves in; units already flagged are
            // placed by UpdateTeam without this check.
            if (chuZhanTr.childCount == 3)
            {
                gameCtl.tipLayout.Show(string.Empty, "最多3人出战", true);
                return;
            }
            u.isSelect = true;
            tr.SetParent(chuZhanTr);
            tr.Find("Button").GetComponentInChildren<Text>().text = "队伍";
        }
        else
        {
            tr.SetParent(teamTr);
            u.isSelect = false;
            tr.Find("Button").GetComponentInChildren<Text>().text = "出战";
        }
    }

    void OnEnable()
    {
    }

    public void SetItem(GameObject item, Unit u)
    {
        item.transform.localScale = Vector3.one;
        item.transform.Find("Image").GetComponent<Image>().sprite =
            ResourceManager.GetInstance().CreateUnitImageByName(u.imgName);
        item.transform.Find("TextName").GetComponent<Text>().text = u.name;
        Slider hp = item.transform.Find("HP").GetComponent<Slider>();
        // Cast to float before dividing, because integer division would give 0 for any unit below
        // full health; for example 35 of 50 gives 0.7.
        hp.value = (float) u.hp / u.maxHp;
    }

    /// <summary>
    /// Spends food to restore health at 10 health per food, rounded up. Example: with 35 missing
    /// health, 35/10 is 3, and the remainder of 5 adds one, so 4 food are used and 40 health is
    /// restored. The cost is capped by the food held.
    /// </summary>
    public static void SetRecoverButton(GameController gameCtl, GameObject item, Unit u)
    {
        item.transform.Find("BtnRecover").GetComponent<Button>().onClick.AddListener(delegate
        {
            // Missing health of 0 or 1 does nothing. The food cost rounds up, so the health
            // granted, food times 10, can exceed what is missing.
            int hpValue = u.maxHp - u.hp;
            if (hpValue > 1)
            {
                int addExt = hpValue % 10 > 0 ? 1 : 0;
                int foodCount = hpValue / 10 + addExt;
                Team team = gameCtl.GetPlayerTeam();
                if (team.food <= 0)
                {
                    gameCtl.tipLayout.Show(null, "没有食物了", true);
                }
                else
                {
                    if (team.food < foodCount)
                    {
                        foodCount = team.food;
                    }
                    team.ChangeFood(-foodCount);
                    u.ChangeHp(foodCount*10);
                    gameCtl.tipLayout.Show(null, "总共消耗了" + foodCount + "食物\n(1食物恢复10体力)", true);
                    // Only this row's slider is refreshed after the health change.
                    Slider hp = item.transform.Find("HP").GetComponent<Slider>();
                    hp.value = (float)u.hp / u.maxHp;
                }
            }
        });
    }
}
