/*
 * Builds chapter five as an ordered dialog script queued from the constructor. It holds a
 * three-way choice to hire 杨越, an optional shop stop, three cave battles in sequence and a closing
 * Game_Next. Each battle is started by PreBattle from a line callback, under a name that
 * OnMsgReceive matches through mCurrentBattle when Action_EndBattle arrives. On a win the handler
 * opens a reward selection and calls Next() so the next scripted line plays. 山贼1 and 山贼2 offer two
 * of four rewards, and 山贼头 offers three of six.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MainStory005:StoryTask
{
    public MainStory005(GameController gameCtl) : base(gameCtl) {
        //----------------------第五回-------------------------
        gameCtl.tipLayout.Show("第五回", false);
        AddDialog("linrushu", "阿俊，凭我们硬闯山洞风险实在太大了");
        AddDialog("zhujue", "那不如这样吧 我在乐城的时候认识个朋友，他让我有困难的时候可以去找他");
        AddDialog("linrushu", "那事不宜迟 现在就出发吧");
        AddDialog("system", "... ...");
        AddDialog("system", "乐城 堇大当铺");
        AddDialog("zhujue", "堇兄，多日不见近来可好？");
        AddDialog("jinyan", "也就与以往那般吧，来找我是有要事？");
        AddDialog("zhujue", "实不相瞒，我想找的那个人很有可能被山贼掳去了，可是我现在只有一个伙伴实在不敢贸然前去，不知堇兄有何妙计？");
        AddDialog("jinyan", "哦？竟然发生这等事？这样吧，近日我刚好认识了位小兄台，他的杨家枪法非常了得，不过他现在家中母亲重病急需银两，若你能付他酬金我相信他定会相助你。");
        AddDialog("zhujue", "这是他的详细资料，你可以看看");
        // The callback gets the pressed option's position: 0 declines, 1 tries to hire and 2 sends
        // UnitInfo_Open_Look carrying the unit object. Only cases 0 and 1 set a dialog line; case
        // 2 leaves the dialog as it is.
        AddSlt3Dlg("算了", "付250两", "查看杨越资料", delegate (int pos,Button btn) {
            switch (pos) {
                case 0:
                    mChapterDialog.SetDialog("zhujue", "算了，我们再想想办法");
                    break;
                case 1:
                    // The check is inclusive: with exactly 250 gold the team can pay and ends at
                    // 0. Gold is deducted before 杨越 is added. With less than 250, only the
                    // shortage tip appears and no line is set.
                    if(mGameCtl.GetPlayerTeam().gold >= 250) {
                        mGameCtl.GetPlayerTeam().ChangeGold(-250);
                        mChapterDialog.SetDialog("yangyue", "感谢兄弟救我母亲，杨某愿誓死追随");
                        // The unit is fetched by name from UnitManager, using the same name string
                        // as the info view in case 2.
                        mGameCtl.GetPlayerTeam().AddUnit(UnitManager.GetInstance().GetUnit("杨越"));
                        mGameCtl.tipLayout.Show(null, "杨越加入队伍", true);
                    }else {
                        mGameCtl.tipLayout.Show("银两不足", true);
                    }
                    break;
                case 2:
                    MessageManager.GetInstance().SendMessage(MessageManager.Type.UnitInfo_Open_Look, UnitManager.GetInstance().GetUnit("杨越"));
                    break;
            }
        });
        AddDialog("jinyan", "建议你们在去市集上买些需要的物品以防万一");
        AddDialog("zhujue", "嗯，我们现在就去看看");
        // Both branches set the same system line. The shop branch first adds a new ShangPu
        // component to the pressed button at level 4, compared with level 2 in chapter three, and
        // opens it with ForceClick.
        AddSlt2Dlg("继续前进", "买些东西", delegate(Button btn) {
            mChapterDialog.SetDialog("system", "告别堇严，几人策马奔往洛山");
        }, delegate(Button btn) {
            //加载商品选择界面
            ShangPu shangPu = btn.gameObject.AddComponent<ShangPu>();
            shangPu.SetLv(4);
            shangPu.ForceClick();
            mChapterDialog.SetDialog("system", "告别堇严，几人策马奔往洛山");
        });
        AddDialog("system", "......");
        AddDialog("system", "洛山 山洞内");
        AddDialog("shanzei", "你们是何人，竟敢来这！");
        AddDialog("zhujue", "哼！你们这群鼠辈，竟敢掳走众名少女，简直无法无天！");
        // Starts 山贼1. The name must match its case in OnMsgReceive, whose Next() call on a win
        // moves on to the following line.
        AddDialog("shanzei", "真是不知死活的东西，兄弟们给我上！",delegate(){
            PreBattle("山贼1");
            //打山贼1
        });
        AddDialog("system", "继续往里面走");
        AddDialog("shanzei", "送你们去见阎王！",delegate(){
            PreBattle("山贼2");
            //打山贼2
        });
        AddDialog("system", "一帮乌合之众，没多久就被打倒在地，继续向山洞深处走去，看到山贼头头半躺在座椅上，旁边坐着两个当家的");
        AddDialog("shanzeiwang_1", "你们三个是谁，真是不知天高地厚竟敢闯我地盘！");
        // The third fight, 山贼头, ends the battle chain and gives the largest reward, three picks.
        AddDialog("zhujue", "废话少说！快交出那些少女来！",delegate(){
            PreBattle("山贼头");
            //打山贼头头
        });
        AddDialog("zhujue", "还不快说人藏在哪儿了？");
        AddDialog("shanzeiwang_1", "我说，我说，那人就藏在山洞里的最深处");
        AddDialog("system", "山洞深处");
        AddDialog("system", "众少女:谢谢三位大侠救了我们");
        AddDialog("zhujue", "不必谢");
        AddDialog("zhujue", "如絮，你可看到这里面有她？");
        AddDialog("linrushu", "没有，我都仔细看过了，确实没看到她");
        AddDialog("zhujue", "奇怪了，难道她被藏在别的地方了？");
        AddDialog("zhujue", "全部的少女都在这里了吗？还有没有别的藏起来了？");
        AddDialog("shanzeiwang_1", "没没没，真的全部都在这里了");
        AddDialog("zhujue", "有没有一个约莫十七八岁，长相貌美说话的时候颊边有梨涡的女子？");
        AddDialog("shanzeiwang_1", "没有，真没有，平日劫走人就全部藏在这里了，准备过两日就运回山寨拿去卖钱，谁知今日你们就找来了");
        AddDialog("zhujue", "看来人确实不在他这里，人海茫茫我要在哪里寻她呢？");
        AddDialog("linrushu", "不必灰心，总会找到的，我们先把人带回衙门吧");
        // Sends Game_Next without payload to leave for the next task.
        AddDialog("system", "下一回", delegate(){
            //发消息，进入下一个任务
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next, null); 
        });
    }

    /// <summary>
    /// Every handled case has the same shape: unbox obj to bool as the win flag, open the reward
    /// selection, then call Next() outside the selection callback. A loss does nothing, and a null
    /// obj throws on the unboxing.
    /// </summary>
    public override void OnMsgReceive(MessageManager.Type type, object obj) {
        //处理消息
        switch (type) {
            case MessageManager.Type.Action_EndBattle:
                switch (mCurrentBattle) {
                    case "山贼1":
                        if ((bool)obj) {
                            // Indexes map one to one, so picking 1 and 3 adds 120 gold and two 枪.
                            mGameCtl.awardLayout.ShowSelect("击败山贼，从下面选择两项奖励吧！", 2, new string[] { "护腕×2", "银两+120", "属性点+3", "枪×2" }, delegate (List<int> slts) {
                                foreach (int i in slts) {
                                    switch (i) {
                                        case 0:
                                            mPack.AddItems("护腕", 2);
                                            break;
                                        case 1:
                                            mGameCtl.GetPlayerTeam().ChangeGold(120);
                                            break;
                                        case 2:
                                            mGameCtl.GetPlayerTeam().ChangeFood(3);
                                            break;
                                        case 3:
                                            mPack.AddItems("枪", 2);
                                            break;
                                    }
                                }
                            });
                            mChapterDialog.Next();
                        }
                        break;
                    case "山贼2":
                        if ((bool)obj) {
                            // Same layout as 山贼1 with different items and amounts: choosing 0 and
                            // 2 adds one 闪避镜 and calls ChangeFood(4).
                            mGameCtl.awardLayout.ShowSelect("击败山贼，从下面选择两项奖励吧！", 2, new string[] { "闪避镜×1", "银两+160", "属性点+4", "枪×2" }, delegate (List<int> slts) {
                                foreach (int i in slts) {
                                    switch (i) {
                                        case 0:
                                            mPack.AddItems("闪避镜", 1);
                                            break;
                                        case 1:
                                            mGameCtl.GetPlayerTeam().ChangeGold(160);
                                            break;
                                        case 2:
                                            mGameCtl.GetPlayerTeam().ChangeFood(4);
                                            break;
                                        case 3:
                                            mPack.AddItems("枪", 2);
                                            break;
                                    }
                                }
                            });
                            mChapterDialog.Next();
                        }
                        break;
                    case "山贼头":
                        if ((bool)obj) {
                            // Three of six options, and indexes 4 and 5 have the same effect.
                            // Picking 2, 4 and 5 adds 250 gold and calls ChangeFood(5) twice, for
                            // a total of 10.
                            mGameCtl.awardLayout.ShowSelect("击败山贼头子，从下面选择三项奖励吧！", 3, new string[] { "荆棘盾×1", "抗伤盾×1", "银两+250", "刀×2", "属性点+5", "属性点+5" }, delegate (List<int> slts) {
                                foreach (int i in slts) {
                                    switch (i) {
                                        case 0:
                                            mPack.AddItems("荆棘盾", 1);
                                            break;
                                        case 1:
                                            mPack.AddItems("抗伤盾", 1);
                                            break;
                                        case 2:
                                            mGameCtl.GetPlayerTeam().ChangeGold(250);
                                            break;
                                        case 3:
                                            mPack.AddItems("刀", 2);
                                            break;
                                        case 4:
                                            mGameCtl.GetPlayerTeam().ChangeFood(5);
                                            break;
                                        case 5:
                                            mGameCtl.GetPlayerTeam().ChangeFood(5);
                                            break;
                                    }
                                }
                            });
                            mChapterDialog.Next();
                        }
                        break;
                }
                break;
        }
    }
}
