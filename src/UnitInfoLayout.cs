/*
 * Unit details panel opened by message. UnitInfo_Open lists every team unit as a selectable
 * thumbnail and shows the stat buttons, while UnitInfo_Open_Look shows one given unit with the
 * list and buttons hidden. Selecting a thumbnail goes through SelectItem into UpdateItem, which
 * sets mCurrUnit and fills the texts. Stat buttons spend the team's food points on mCurrUnit,
 * raising one stat and refreshing its text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class UnitInfoLayout : BaseLayout
{
    public Text textName;
    public Text textHP;
    public Text textATK;
    public Text textDEF;
    public Text textSPD;
    public Text textTeJi;

    public Button btnHP;
    public Button btnATK;
    public Button btnDEF;
    public Button btnSPD;

    public Transform unitTr;
    public Image img;

    /// <summary>
    /// Thumbnail currently selected, compared by reference so that picking it again does nothing.
    /// </summary>
    GameObject mSltItem;
    /// <summary>
    /// Unit the stat buttons modify; UpdateItem sets it in both open modes.
    /// </summary>
    Unit mCurrUnit;
    // Use this for initialization
    public GameObject sclv;
    void Start()
    {
        btnHP.onClick.AddListener(() =>
        {
            AudioManager.GetInstance().Play("button");
            OnAddPropClick(0);
        });
        btnATK.onClick.AddListener(() =>
        {
            AudioManager.GetInstance().Play("button");
            OnAddPropClick(1);
        });
        btnDEF.onClick.AddListener(() =>
        {
            AudioManager.GetInstance().Play("button");
            OnAddPropClick(2);
        });
        btnSPD.onClick.AddListener(() =>
        {
            AudioManager.GetInstance().Play("button");
            OnAddPropClick(3);
        });

    }

    void OnAddPropClick(int index)
    {
        // Attack costs 2 points and the others cost 1. Example: with 1 point, HP can be raised but
        // attack shows the shortage tip.
        int cost = index == 1 ? 2 : 1;
        if (gameCtl.GetPlayerTeam().food < cost)
        {
            gameCtl.tipLayout.Show(null, "属性点不足", true);
        }
        else
        {
            switch (index)
            {
                case 0:
                    // HP gains 4 per point and the unit is healed to the new maximum.
                    mCurrUnit.maxHp += 4;
                    mCurrUnit.hp = mCurrUnit.maxHp;
                    textHP.text = "体力 " + mCurrUnit.maxHp;
                    break;
                case 1:
                    mCurrUnit.atk++;
                    textATK.text = "攻击 " + mCurrUnit.atk;
                    break;
                case 2:
                    mCurrUnit.def++;
                    textDEF.text = "防御 " + mCurrUnit.def;
                    break;
                case 3:
                    mCurrUnit.spd++;
                    textSPD.text = "速度 " + mCurrUnit.spd;
                    break;
            }
            // Points are deducted only on the sufficient branch, after the stat has changed.
            gameCtl.GetPlayerTeam().ChangeFood(-cost);
        }
    }

    public override void OnMsgReciver(MessageManager.Type type, object obj)
    {

        switch (type)
        {
            case MessageManager.Type.UnitInfo_Open:
                this.gameObject.SetActive(true);
                // Edit mode: the unit list is shown and rebuilt.
                sclv.SetActive(true);
                UpdateUnits();
                btnHP.gameObject.SetActive(true);
                btnATK.gameObject.SetActive(true);
                btnDEF.gameObject.SetActive(true);
                btnSPD.gameObject.SetActive(true);
                break;
            case MessageManager.Type.UnitInfo_Open_Look:
                this.gameObject.SetActive(true);
                // Look mode: no list and no stat buttons, so the stats can only be viewed.
                sclv.SetActive(false);
                UpdateItem((Unit)obj);
                btnHP.gameObject.SetActive(false);
                btnATK.gameObject.SetActive(false);
                btnDEF.gameObject.SetActive(false);
                btnSPD.gameObject.SetActive(false);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void UpdateUnits()
    {
        // Thumbnails are rebuilt on every edit-mode open.
        Utils.RemoveAllChilds(unitTr);
        List<Unit> allUnits = gameCtl.GetPlayerTeam().units;
        for (int i = 0; i < allUnits.Count; i++)
        {
            Unit u = allUnits[i];

            GameObject item = ResourceManager.GetInstance().CreateUIByName("ItemUnitInfo");

            // The first unit becomes the default selection; the new item never equals mSltItem, so
            // the details always refresh.
            if (i == 0)
            {
                SelectItem(item, u);
            }



            item.transform.SetParent(unitTr);
            item.transform.localScale = Vector3.one;
            item.transform.Find("Image").GetComponent<Image>().sprite = ResourceManager.GetInstance().CreateUnitImageByName(u.imgName);
            // item and u are captured per iteration, so each thumbnail selects its own unit.
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioManager.GetInstance().Play("button");
                SelectItem(item, u);
            });
        }
    }

    void SelectItem(GameObject item, Unit u)
    {
        if (mSltItem == item) return;
        if (mSltItem != null)
        {
            // Only resets the previous highlight to white; no colour is set on the new item here.
            mSltItem.GetComponent<Image>().color = Color.white;
        }
        mCurrUnit = u;
        mSltItem = item;
        UpdateItem(mCurrUnit);
    }

    void UpdateItem(Unit u)
    {
        mCurrUnit = u;
        img.sprite = ResourceManager.GetInstance().CreateUnitImageByName(u.imgName);

        textHP.text = "体力 " + u.maxHp;
        textATK.text = "攻击 " + u.atk;
        textDEF.text = "防御 " + u.def;
        textSPD.text = "速度 " + u.spd;
        textName.text = u.name;
        textTeJi.text = "技能：" + u.GetSkill().des;
    }


    /// <summary>
    /// Only hides the panel; the thumbnails stay until the next open rebuilds them.
    /// </summary>
    public void OnClose()
    {
        AudioManager.GetInstance().Play("button");
        gameObject.SetActive(false);
    }
}
