/*
 * Message-driven shop panel. On Shop_Open it shows itself and, when needed, rebuilds one entry per
 * item name, each with a buy button and a details button. Buying checks the team's gold, deducts
 * the price and adds one item to the pack, and results are reported through gameCtl.tipLayout.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopLayout : BaseLayout
{

    // Use this for initialization
    public Transform contentTr;
    /// <summary>
    /// Shop whose stock is currently built; together with mLv it decides whether a rebuild is
    /// needed.
    /// </summary>
    ShangPu mShangPu;
    int mLv;
    void Start()
    {

    }

    public override void OnMsgReciver(MessageManager.Type type, object obj)
    {
        switch (type)
        {
            case MessageManager.Type.Shop_Open:
                gameObject.SetActive(true);


                // Rebuild only on first open or when the level differs; reopening at the same
                // level keeps the existing entries, even if obj is a different shop object.
                if (mShangPu == null || mLv != ((ShangPu)obj).GetLv())
                {
                    mShangPu = (ShangPu)obj;
                    mLv = mShangPu.GetLv();
                    UpdateShop(mShangPu.GetKeyNames());

                }


                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShop(string[] names)
    {
        // Walking backwards keeps the indices still to visit valid; detaching first drops the
        // child from contentTr at once, since Destroy only takes effect at the end of the frame.
        for (int i = contentTr.childCount - 1; i >= 0; i--)
        {
            Transform tr = contentTr.GetChild(i);
            tr.parent = null;
            Destroy(tr.gameObject);
        }
        for (int i = 0; i < names.Length; i++)
        {
            // its is captured per iteration by both listeners below.
            Items its = ItemsManager.GetInstance().GetItems(names[i]);
            GameObject go = ResourceManager.GetInstance().CreateUIByName("ItemShop");
            go.transform.SetParent(contentTr);
            go.transform.localScale = Vector3.one;
            go.transform.Find("TextContent").GetComponent<Text>().text = its.name;
            go.transform.Find("Button").GetComponentInChildren<Text>().text = "银两" + its.price;
            go.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioManager.GetInstance().Play("button");
                // Equal gold is enough: price 50 with 50 gold buys the item and leaves 0.
                if (its.price <= gameCtl.GetPlayerTeam().gold)
                {
                    gameCtl.GetPlayerTeam().ChangeGold(-its.price);
                    gameCtl.GetPlayerTeam().GetPack().AddItems(its, 1);
                    gameCtl.tipLayout.Show(null, "获得 " + its.name, true);
                }
                else
                {
                    gameCtl.tipLayout.Show(null, "银两不足", true);
                }
            });

            // Tapping the entry itself shows the item's name and description.
            go.transform.GetComponent<Button>().onClick.AddListener(() =>
                  {
                      AudioManager.GetInstance().Play("button");
                      gameCtl.tipLayout.Show(its.name, its.des, true);
                  });

        }
    }

    void OnEnable()
    {

    }
}
