/*
 * Shows a pop-up list of reward strings; each row has a button that explains the reward and a
 * toggle that picks it. ShowSelect rebuilds the rows, and all toggle handlers share one list of
 * picked indices. Once exactly max rows are on, that list goes to the caller's delegate and the
 * panel hides. The form of a reward string decides its explanation: "×" marks an item looked up by
 * the part before it, "+" marks a named amount, a leading "w" marks a skill, and anything else is
 * looked up as a unit.
 */
using System.Collections.Generic;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class AwardLayout : MonoBehaviour
{
    public Transform sltContent;
    public Text textContent;
    public GameController gameCtl;

    private OnBtnSelectDlg mShowCall;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowSelect(string content, int max, string[] awards,
        OnAwardSelectDlg onBtnSelectDlg)
    {
        AudioManager.GetInstance().Play("tip");
        gameObject.SetActive(true);
        textContent.text = content;
        // Clears rows from any earlier call, and the pick list starts empty, so picks never carry
        // over between calls.
        Utils.RemoveAllChilds(sltContent);
        List<int> list = new List<int>();
        for (int i = 0; i < awards.Length; i++)
        {
            var award = awards[i];
            GameObject go = ResourceManager.GetInstance().CreateUIByName("Item_Award");

            // Copied on each pass so each toggle handler records its own row index rather than the
            // loop's final value.
            int index = i;
            go.transform.SetParent(sltContent);
            go.transform.localScale = Vector3.one;

            var contentBtn = go.transform.Find("Button").GetComponent<Button>();
            // A leading "w" is hidden from the label, so only the skill name after it is shown.
            if (award.StartsWith("w"))
            {
                contentBtn.GetComponentInChildren<Text>().text = awards[i].Substring(1);
            }
            else
            {
                contentBtn.GetComponentInChildren<Text>().text = awards[i];
            }

            contentBtn.onClick.AddListener(delegate
            {
                // Checks run in this order, so a string holding both "×" and "+" is treated as an
                // item; for example "X×3" looks up the item "X".
                if (award.Contains("×"))
                {
                    string itemsName = award.Split('×')[0];
                    string des = ItemsManager.GetInstance().GetItems(itemsName).des;
                    gameCtl.tipLayout.Show(null, des, true);
                }
                else if (award.Contains("+"))
                {
                    string awardName = award.Split('+')[0];
                    // Attribute points get a fixed explanation; any other "+" reward just shows
                    // its own text.
                    if (awardName == "属性点")
                    {
                        gameCtl.tipLayout.Show(null, "用来升级人物属性（攻击、生命等等）可以点开队伍面板，在里面升级", true);
                    }
                    else
                    {
                        gameCtl.tipLayout.Show(null, award, true);
                    }
                }
                else if (award.StartsWith("w")) //武功
                {
                    string name = award.Substring(1);
                    string des = string.Empty;
                    // Only two skill names have a description; any other name shows an empty tip.
                    switch (name)
                    {
                        case "技能一":
                            des = TJConfig.GetSkill(TJEnum.ShenFa6).des;
                            break;
                        case "技能二":
                            des = TJConfig.GetSkill(TJEnum.JianFa2).des;
                            break;
                    }

                    gameCtl.tipLayout.Show(des, true);
                }
                else
                {
                    MessageManager.GetInstance().SendMessage(MessageManager.Type.UnitInfo_Open_Look,
                        UnitManager.GetInstance().GetUnit(award));
                }
            });

            Toggle toggle = go.GetComponentInChildren<Toggle>();
            toggle.onValueChanged.AddListener(delegate(bool value)
            {
                AudioManager.GetInstance().Play("button");
                if (value)
                {
                    list.Add(index);
                }
                else
                {
                    list.Remove(index);
                }

                // Fires when the count lands exactly on max; with max 2 the panel closes on the
                // second pick, so a third cannot be made.
                if (list.Count == max)
                {
                    onBtnSelectDlg(list);
                    gameObject.SetActive(false);
                    // If any picked reward is attribute points, one prompt offers to open the unit
                    // panel; the break keeps it to a single prompt when several match.
                    foreach (int selected in list)
                    {
                        if (awards[selected].Contains("+"))
                        {
                            string awardName = awards[selected].Split('+')[0];
                            if (awardName == "属性点")
                            {
                                gameCtl.tipLayout.ShowSelect("属性点增加了，是否现在升级属性",
                                    () =>
                                    {
                                        MessageManager.GetInstance().SendMessage(MessageManager.Type.UnitInfo_Open,
                                            null);
                                        return false;
                                    },
                                    () => { return false; });
                                break;
                            }
                        }
                    }
                }
            });
        }
    }

    public void OnTap(Gesture ges)
    {
        if (mShowCall != null)
        {
            mShowCall();
            mShowCall = null;
        }
    }
}
