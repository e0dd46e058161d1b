/*
 * Shows the team pack as two lists, battle items and stored items, and moves items between them
 * one button press at a time. Pack messages only mark the lists stale, and the lists are rebuilt
 * when the pack opens, only if marked. Each row has two handlers: tapping the row shows its
 * description, and its button calls the pack's transfer method and then patches both lists in
 * place instead of rebuilding them. Moves into battle are refused once the battle count reaches
 * Configs.pack_count.
 */
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class PackLayout : BaseLayout
{
    public Transform contentTr;
    public Transform pkCotentTr;
    public Button btnClose;
    public Text textBtlCount;
    /// <summary>
    /// Starts true so the first open builds the lists.
    /// </summary>
    private bool mIsNeedUpdate = true;

    // Use this for initialization
    void Start()
    {
        btnClose.onClick.AddListener(delegate
        {
            AudioManager.GetInstance().Play("button");
            gameObject.SetActive(false);
        });
    }

    public override void OnMsgReciver(MessageManager.Type type, object obj)
    {
        switch (type)
        {
            case MessageManager.Type.Pack_Open:
                gameObject.SetActive(true);
                UpdatePack();
                break;
            case MessageManager.Type.Pack_AddItems:
                // Changes only mark the lists stale; an open panel is not redrawn until the next
                // Pack_Open.
                mIsNeedUpdate = true;
                break;
            case MessageManager.Type.Pack_UseItems:
                mIsNeedUpdate = true;
                break;
            case MessageManager.Type.Pack_CountChange:
                // obj is unboxed as an int, so it must hold a boxed int; for example, 3 shows as 3
                // over Configs.pack_count.
                textBtlCount.text = "出战背包 " + (int) obj + "/" + Configs.pack_count;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void NeedUpdate()
    {
        mIsNeedUpdate = true;
    }

    public void UpdatePack()
    {
        // Skips the rebuild when nothing has changed since the last build.
        if (!mIsNeedUpdate) return;
        mIsNeedUpdate = false;
        Utils.RemoveAllChilds(contentTr);
        Pack pack = gameCtl.GetPlayerTeam().GetPack();
        List<Items> itemsList = pack.GetBattleItemsList();
        for (int i = 0; i < itemsList.Count; i++)
        {
            Items its = itemsList[i];
            CreateItem(its, contentTr, ">>");
        }
        Utils.RemoveAllChilds(pkCotentTr);
        List<Items> cunKuItemsList = pack.GetCunKuItemsList();
        for (int i = 0; i < cunKuItemsList.Count; i++)
        {
            Items its = cunKuItemsList[i];
            CreateItem(its, pkCotentTr, "<<");
        }
    }

    void CreateItem(Items its, Transform tr, string btnStr)
    {
        Pack pack = gameCtl.GetPlayerTeam().GetPack();
        GameObject item = ResourceManager.GetInstance().CreateUIByName("ItemPack");
        item.transform.SetParent(tr);
        item.transform.localScale = Vector3.one;
        item.transform.Find("TextContent").GetComponent<Text>().text = its.name;
        item.transform.Find("TextCount").GetComponent<Text>().text = its.count + string.Empty;
        Button button = item.transform.Find("Button").GetComponent<Button>();
        button.GetComponentInChildren<Text>().text = btnStr;

        item.GetComponent<Button>().onClick.AddListener(delegate
        {
            AudioManager.GetInstance().Play("button");
            gameCtl.tipLayout.Show(its.name, its.des, true);
        });
        button.onClick.AddListener(delegate
        {
            AudioManager.GetInstance().Play("button");
            if (tr == contentTr)
            {
                // When the transfer returns an item, a new row is made for it; when it returns
                // null, the row with the same name in the other list goes up by 1.
                Items items = pack.ToCunKu(its);
                // The source row is destroyed at 0, but its count text is still set this frame,
                // because Destroy is deferred.
                if (its.count==0)
                {
                    Destroy(item.gameObject);
                }
                Text txt = item.transform.Find("TextCount").GetComponent<Text>();
                txt.text = its.count + string.Empty;
                if (items != null)
                {
                    CreateItem(items, pkCotentTr, "<<");
                }
                else
                {
                    // Matches the first row whose shown name equals the item's; if no row matches,
                    // the other list stays as it is.
                    for (int i = 0; i < pkCotentTr.childCount; i++)
                    {
                        if (its.name == pkCotentTr.GetChild(i).Find("TextContent").GetComponent<Text>().text)
                        {
                            Text countText = pkCotentTr.GetChild(i).Find("TextCount").GetComponent<Text>();
                            // Reads back the displayed count text and adds 1 to it, so the label
                            // itself is the running total here.
                            int count = int.Parse(countText.text);
                            countText.text = (count + 1) + string.Empty;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Checked before the move; moves into storage have no limit.
                if (gameCtl.GetPlayerTeam().GetPack().GetBtlCount() < Configs.pack_count)
                {
                    var items = pack.ToBattle(its);
                    if (its.count == 0)
                    {
                        Destroy(item.gameObject);
                    }
                    Text txt = item.transform.Find("TextCount").GetComponent<Text>();
                    txt.text = its.count + string.Empty;
                    if (items != null)
                    {
                        // The new row is built by this same method, so it gets its own handler
                        // that moves it back the other way.
                        CreateItem(items, contentTr, ">>");
                    }
                    else
                    {
                        for (int i = 0; i < contentTr.childCount; i++)
                        {
                            if (its.name == contentTr.GetChild(i).Find("TextContent").GetComponent<Text>().text)
                            {
                                Text countText = contentTr.GetChild(i).Find("TextCount").GetComponent<Text>();
                                int count = int.Parse(countText.text);
                                countText.text = (count + 1) + string.Empty;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    gameCtl.tipLayout.Show("出战背包已满",true);
                }
            }
        });
    }
}
