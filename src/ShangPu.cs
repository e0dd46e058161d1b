/*
 * Shop building whose click sends Shop_Open with itself, so the receiver can read the shop's level
 * and the item names for that level.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class ShangPu : BuildEntity {

    void Start() {
        base.Start();
        SetListener(() => {
            ForceClick();
        });
    }

    private string[] keyNames;
    private int mLv = 1;

    public int GetLv() {
        return mLv;
    }

    public void SetLv(int lv) {
        mLv = lv;
        // Levels 1 to 4 set the stock list. Any other level still sets mLv but keeps the old list,
        // which is null if no list was ever set.
        switch (lv) {
            case 1:
                keyNames = new string[] { "护腕", "手套", "剑", "铁砂粉", "霹雳弹" };
                break;
            case 2:
                keyNames = new string[] { "护腕", "手套", "剑", "刀", "枪", "飞蝗石", "铁砂粉", "荆棘盾" };
                break;
            case 3:
                keyNames = new string[] { "闪避镜", "荆棘盾", "抗伤盾", "反伤盾", "刀", "铁砂粉", "霹雳弹" };
                break;
            case 4:
                keyNames = new string[] { "闪避镜", "荆棘盾", "抗伤盾", "剑", "枪", "霹雳弹", "飞蝗石" };
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 打开商店
    /// </summary>
    public void ForceClick() {
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Shop_Open, this);
    }

    public string[] GetKeyNames() {
        return keyNames;
    }

}
