/*
 * Market building. A click off cooldown starts a one-unit action and asks ActionLayout to show it.
 * Each game-clock tick of the action calls TriggerAction, which rolls an event: a fight offer, a
 * protection-fee demand, found silver or a buyer for branches. Choice events pause the action and
 * resume it from the tip callbacks. Callbacks that show a shortage tip return true; the others
 * return false.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class JiShi : BuildEntity {

    void Start() {
        base.Start();
        // With a step of 0.2, this gives about five event rolls per search.
        actionTime = 1;
        SetListener(() => {
            if (mCanClick) {
                StartAction();
                MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_StartSearch, this);
            }
        });
    }

    public override void TriggerAction() {
        int rand = UnityEngine.Random.Range(0, 10);
        // The roll is 0 to 9: 7 to 9 is a fight offer (30%), 5 and 6 a fee, 3 and 4 silver, 1 and
        // 2 a buyer (20% each), and 0 nothing (10%).
        if (rand >= 7) {
            PauseAction();
            mGameCtl.tipLayout.ShowSelect("1个脑满肠肥的小地主带着2个小弟，在强抢民女", "不管", "揍他", () => {
                ContinueAction();
                return false;
            }, () => {
                System.Collections.Generic.List<Unit> tempUnits = new System.Collections.Generic.List<Unit>();
                tempUnits.Add(UnitManager.GetInstance().GetUnit("小混混"));
                tempUnits.Add(UnitManager.GetInstance().GetUnit("小地主"));
                tempUnits.Add(UnitManager.GetInstance().GetUnit("小混混"));
                // The fight choice leaves the action paused and sends the enemy list as
                // Action_PreBattle.
                MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_PreBattle, tempUnits);
                return false;
            });
        }
        else if (rand >= 5) {
            PauseAction();
            mGameCtl.tipLayout.ShowSelect("1个小混混要你交30两保护费才让你走", "给他", "揍他", () => {
                // Paying needs at least 30 gold; otherwise a tip is shown and true is returned.
                if (mGameCtl.GetPlayerTeam().gold >= 30) {
                    ContinueAction();
                    mGameCtl.GetPlayerTeam().ChangeGold(-30);
                    return false;
                }
                else {
                    mGameCtl.tipLayout.ShowSelectTip("银两不足");
                    return true;
                }
            }, () => {
                MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_PreBattle, UnitManager.GetInstance().GetUnit("小混混"));
                return false;
            });
        }
        else if (rand >= 3) {
            // Finds 1 to 5 silver.
            int gold = UnityEngine.Random.Range(1, 6);
            mGameCtl.GetPlayerTeam().ChangeGold(gold);
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_ShowResult, "捡到" + gold + "两银子");
        }
        else if (rand >= 1) {
            PauseAction();
            // The price is 1 to 10 and the count 1 to 20; a price of 5 and a count of 12 pay 60
            // gold if enough branches are found.
            int price = UnityEngine.Random.Range(1, 11), count = UnityEngine.Random.Range(1, 21);
            mGameCtl.tipLayout.ShowSelect(string.Format("一个路人想{0}两1根从你身上买{1}根树枝（你目前有{2}根）", price, count, mGameCtl.GetPlayerTeam().GetPack().CountItems("ShuZhi")), "卖给他", "不卖", () => {
                if (mGameCtl.GetPlayerTeam().GetPack().FindItems("ShuZhi", count) != null) {
                    ContinueAction();
                    mGameCtl.GetPlayerTeam().GetPack().UseItems("ShuZhi", count);
                    mGameCtl.GetPlayerTeam().ChangeGold(price * count);
                    return false;
                }
                else {
                    mGameCtl.tipLayout.ShowSelectTip("树枝不足");
                    return true;
                }
            }, () => {
                ContinueAction();
                return false;
            });
        }
    }
}
