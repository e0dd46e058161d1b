/*
 * Forest building that runs a one-unit search like the market and rolls a find on each game-clock
 * tick.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class ShuLin : BuildEntity {

    void Start() {
        base.Start();
        actionTime = 1;
        SetListener(() => {
            if (mCanClick) {
                StartAction();
                MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_StartSearch, this);
            }
        });
    }

    public override void TriggerAction() {
        Items res = null;
        int rand = UnityEngine.Random.Range(0, 10);
        // The roll is 0 to 9: 7 to 9 means one to three wolves (30%), 4 to 6 the herb text (30%),
        // 2 and 3 one branch item (20%), and 0 and 1 nothing.
        if (rand > 6) {
            System.Collections.Generic.List<Unit> tempUnits = new System.Collections.Generic.List<Unit>();
            int count = UnityEngine.Random.Range(1, 4);
            for (int i = 0; i < count; ++i) {
                tempUnits.Add(UnitManager.GetInstance().GetUnit("狼"));
            }
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_PreBattle, tempUnits);
        }
        else if (rand > 3) {
            // ActionLayout.ShowResult shows only the part after the last '|'.
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_ShowResult, "medicine|10|摘得止血草");
        }
        else if (rand > 1) {
            res = ItemsManager.GetInstance().GetItems("ShuZhi");
            res.count = 1;
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_ShowResult, res);
        }
    }

}
