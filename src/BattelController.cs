/*
 * Runs the turn-based battle screen between the player's group on the left and an enemy group on
 * the right. Update gives the turn to whichever group can run, preferring the player. The player
 * picks an item card and, for a weapon, a target button, while the enemy acts through StartRoundAI
 * after a short delay. Cards are dealt from the group's item list into a hand capped at
 * Configs.card_count, and a used card shrinks away before the hand is refilled. Round_End messages
 * decide between victory, defeat with a retry prompt, or the next round.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattelController : BaseController {
    public BattleGroupEntity groupL;
    public BattleGroupEntity groupR;

    public Transform layoutSkill;
    public Transform layoutItemsTr;
    public Transform layoutInfo;
    public TipLayout layoutTip;

    public GameController gameCtl;
    public PackLayout layoutPack;             
    public Text textInfo;

    /// <summary>
    /// Group whose turn it is; it is null between rounds, set in Update and cleared on Round_End.
    /// </summary>
    private BattleGroupEntity mCurrGroup;

    private float mWaitEmeny;
    public Transform layoutAtk;
    public Transform btnNolAtk;

    public Transform msgTipTr;
    public Text textAmL;
    public Text textAmR;

    public Transform firstTrL;
    public Transform firstTrR;

    public float velocity;
    /// <summary>
    /// True while a used card shrinks away, and Update does nothing until that tween finishes.
    /// </summary>
    private bool mIsAnimaRun;

    private List<Items> mItemList;
    private Color wpColor = new Color(245 / 255f, 174 / 255f, 117 / 255f);
    private Color amColor = new Color(134 / 255f, 205 / 255f, 231 / 255f);

    void Start() {
        // Three percent of the distance between the two first positions; for example, positions 10
        // units apart give 0.3.
        velocity = Vector2.Distance(firstTrL.position,firstTrR.position)*0.03f;

        for (int i = 0; i < layoutAtk.childCount; i++) {
            Transform atkTr = layoutAtk.GetChild(i);
            // Copies i because a for-loop variable is shared by all closures; without this copy
            // every button would target index childCount.
            int index = i;
            atkTr.GetComponent<Button>().onClick.AddListener(() => {
                AudioManager.GetInstance().Play("button");
                layoutAtk.gameObject.SetActive(false);
                groupL.StartRound();
                // The default attack is not a consumable card, so only other weapons go through
                // UseItems; button i attacks enemy unit i.
                if (mCurrTmp.items != groupL.nolWp) {
                    UseItems();
                }
                groupL.GetUnit().Attack(groupR.battleUnits[index], mCurrTmp.items, 0f);
            });
        }
        layoutAtk.gameObject.SetActive(false);
    }

    protected override void OnMsgReceive(MessageManager.Type type, object obj) {
        switch (type) {
            // groupR is tested first, so if both sides are dead the battle counts as a win.
            case MessageManager.Type.Round_End: {
                    mCurrGroup = null;
                    if (groupR.IsDead()) {
                        gameObject.SetActive(false);
                        MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_EndBattle, true);
                        groupL.Reset(true);
                        groupR.Reset(true);
                    } else if (groupL.IsDead()) {
                        gameObject.SetActive(false);
                        MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_EndBattle, false);
                        MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_ForceStop, null);

                        groupL.Reset(true);
                        groupR.Reset(true);

                        // The first option sends Game_Over, which reloads the current chapter. The
                        // second costs 20 gold and restarts the battle against the same enemy
                        // team.
                        layoutTip.ShowSelect("还差得远！", "重玩本回", "20两再战", () => {
                            MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Over, false);
                            return false;
                        },

                         () => {
                             // With 35 gold the player is left with 15, and the battle is sent
                             // again as single or normal depending on the 单_ prefix of the team
                             // name. With 15 gold the tip is shown and the callback returns true.
                             if (gameCtl.GetPlayerTeam().gold >= 20) {
                                 gameCtl.GetPlayerTeam().ChangeGold(-20);
                                 if (groupR.GetTeam().name.StartsWith("单_")) {
                                 MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_PreSingleBattle, TeamManager.GetInstance().GetTeam(groupR.GetTeam().name));
                                 } else {
                                 MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_PreBattle, TeamManager.GetInstance().GetTeam(groupR.GetTeam().name));
                                 }
                                 return false;
                             }
                        layoutTip.Show("银两不足", true);
                             return true;
                         });
                    } else {
                        groupL.ContinueTeam();

                        groupR.ContinueTeam();
                    }
                }
                break;
        }
    }

    void Update() {
        if (mIsAnimaRun) {
            return;
        }
        // groupL is checked first, so the player acts before the enemy whenever both can run, and
        // the default attack is preselected for the player.
        if (mCurrGroup == null) {
            if (groupL.canRun) {
                mCurrGroup = groupL;
                SelectBtn(groupL.nolWp, btnNolAtk);
            } else if (groupR.canRun) {
                mCurrGroup = groupR;

                mWaitEmeny = 0.5f;
            }
        }

        // The 0.5 s countdown only runs while the enemy group reports that its round has ended. At
        // 60 fps that is about 30 frames before StartRoundAI runs.
        if (mCurrGroup == groupR && mCurrGroup.IsRoundEnd()) {
            if (mWaitEmeny <= 0) {
                mWaitEmeny = 0;
                mCurrGroup.StartRoundAI(textAmR);
            } else {
                mWaitEmeny -= Time.deltaTime;
            }
        }
    }

    public void InitItems() {
        Utils.RemoveAllChilds(layoutItemsTr);

        // Listeners are cleared first so that repeated battles do not stack duplicate handlers on
        // the default attack button.
        btnNolAtk.GetComponent<Button>().onClick.RemoveAllListeners();
        btnNolAtk.GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.GetInstance().Play("button");
            SelectBtn(groupL.nolWp, btnNolAtk);
        });

        mItemList = groupL.GetItemsList();
        ShowItems();
        layoutAtk.gameObject.SetActive(false);
    }

    private class ItemsTmp {
        public Items items;
        public Image image;
    }

    /// <summary>
    /// Never null; holds the selected card's item and image, or the default attack and its button.
    /// </summary>
    private ItemsTmp mCurrTmp = new ItemsTmp();

    protected void UseItems() {
        if (mCurrTmp != null) {
            mCurrTmp.items.Use(mCurrGroup, true);
            this.mIsAnimaRun = true;
            // When the tween completes, the callback destroys the card, removes it from the hand,
            // unblocks Update and deals a replacement.
            mCurrTmp.image.transform.DOScale(Vector3.zero, 0.7f).onComplete = () => {
                Destroy(mCurrTmp.image.gameObject);

                groupL.GetCurrItemList().Remove(mCurrTmp.items);
                mIsAnimaRun = false;
                ShowItems();
            };
        }
    }

    private void ShowItems() {
        // Deals from the front of mItemList until the hand is full or the list is empty. For
        // example, with card_count 4, a hand of 3 and a list of 5, one card is dealt and 4 remain.
        while (groupL.GetCurrItemList().Count < Configs.card_count && mItemList.Count > 0) {
            Items its = mItemList[0];
            mItemList.RemoveAt(0);
            groupL.textPack.text = "背包：" + mItemList.Count;

            Transform tr = ResourceManager.GetInstance().CreateUIByName("BtnItems").transform;
            tr.GetComponentInChildren<Text>().text = its.name;
            tr.parent = layoutItemsTr;
            tr.localScale = Vector3.zero;
            tr.DOScale(Vector3.one, 0.7f);

            // its and tr are declared inside the loop, so each button's closure keeps its own
            // card.
            tr.GetComponent<Button>().onClick.AddListener(() => {
                AudioManager.GetInstance().Play("button");
                SelectBtn(its, tr);
            });
            groupL.GetCurrItemList().Add(its);
        }
    }

    private void SelectBtn(Items its, Transform tr) {
        if (mCurrGroup == null || mCurrGroup == groupR) {
            return;
        }
        Image image = tr.GetComponent<Image>();
        if (its is WeaponItems) {
            layoutAtk.gameObject.SetActive(true);
            image.color = wpColor;

            // Turning the previous selection white means that the only card this method has tinted
            // is the one stored in mCurrTmp.
            if (mCurrTmp.image != null && image != mCurrTmp.image) {
                mCurrTmp.image.color = Color.white;
            }
            mCurrTmp.items = its;
            mCurrTmp.image = image;
        } else if (its is ArmorItems) {
            layoutAtk.gameObject.SetActive(false);

            // Armor needs two taps: a white card is only tinted and announced, and a tinted one is
            // equipped.
            if (image.color == Color.white) {
                image.color = amColor;

                if (mCurrTmp.image != null && image != mCurrTmp.image) {
                    mCurrTmp.image.color = Color.white;
                }
                ShowTip("再点一下装上",1f);
            } else {
                // Since each new selection turns the previous one white, a card tinted here is
                // still the stored selection, so mCurrTmp.items is this armor. Equipping it uses
                // up the card and ends the player's round.
                groupL.StartRound();
                JumpText.Jump(groupL.GetUnit().transform, JumpTextColor.Blue, 1, mCurrTmp.items.name);
                textAmL.text = "防具：" + mCurrTmp.items.name;
                groupL.currArmor = (ArmorItems)its;
                AudioManager.GetInstance().Play("NextDlg");
                UseItems();
                groupL.GetUnit().EndRound();
            }
            mCurrTmp.items = its;
            mCurrTmp.image = image;
            
        }
        textInfo.color = Color.black;
        textInfo.text = mCurrTmp.items.name + "：" + mCurrTmp.items.des;
    }

    public void ShowTip(string content,float time) {
        msgTipTr.gameObject.SetActive(true);
        msgTipTr.GetComponentInChildren<Text>().text = content;
        // Each call starts its own timer and none is cancelled, so an earlier timer can hide a
        // later tip.
        StartCoroutine(Wait(time));
    }
    IEnumerator Wait(float time) {
        yield return new WaitForSeconds(time);
        msgTipTr.gameObject.SetActive(false);
    }
}
