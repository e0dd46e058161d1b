/*
 * Scripts the first chapter. The constructor shows the chapter title, then queues narration and
 * speaker lines in reading order, with two-way choices. The second branch of each choice replaces
 * the current line through mChapterDialog and queues follow-up lines on mChildTask. Some lines
 * carry a callback that calls PreBattle with a battle name. When that battle ends, OnMsgReceive
 * matches mCurrentBattle against the same names, offers rewards through awardLayout.ShowSelect and
 * advances the chapter with mChapterDialog.Next(). The final line's callback sends Game_Next
 * through the MessageManager singleton with a null payload.
 */
using System;
using UnityEngine.UI;

public class MainStory001 : StoryTask
{
    private static OnDailogClickDlg bj;
    public MainStory001(GameController gameCtl) : base(gameCtl)
    {
        // 1
        gameCtl.tipLayout.Show("第一回", false);
        AddDialog("system", "清晨，树林里阳光透过淡淡的雾气，温柔地洒在绿地");
        AddDialog("system", "一名男子躺在地上，遍地是打斗的痕迹，像是激战过一番");
        AddDialog("zhujue", "嘶～头好痛，这里是哪里？我怎么什么都想不起了？");
        AddDialog("system", "四周除了树木什么都没有，地上很多散落的兵器和防具");
        AddDialog("system", "发现布兜里有一张纸上面写着\"乐城 堇大当铺 堇严\"还有一个荷花莲蓬玉佩");
        AddDialog("zhujue", "这莲蓬雕琢得栩栩如生宛如真的一般，这个玉佩会有什么故事吗？");
        AddDialog("zhujue", "而这个人…我…我需要去找他吗？");
        // The left option 算了 leads into an ambush fight named 刺客1, and the right option lets the
        // player pick up gear first. Both branches replace the choice line with the protagonist's
        // reply before their queued lines.
        AddSlt2Dlg("算了", "去找堇严", (btn) =>
        {
            mChapterDialog.SetDialog("zhujue", "算了，感觉很危险");
            mChildTask.AddDialog("system", "往树林的西边走，走了一段路程，一个黑衣人突然跳了出来");
            mChildTask.AddDialog("cike", "狗崽子，还想逃？看招！", () =>
            {
                PreBattle("刺客1");
            });
        }, (btn) =>
        {
            mChapterDialog.SetDialog("zhujue", "过去找他吧,很有可能他认识我");
            mChildTask.AddDialog("zhujue", "路上可以有危险，捡些兵器、防具防身好点", () =>
            {
                // The prompt is given a pick count of 2, and each index in slts selects the option
                // at that position. For example, choosing 0 and 3 adds three 护腕 and one 闪避镜 to
                // mPack.
                mGameCtl.awardLayout.ShowSelect("请捡起其中两样物品（所有物品只会在战斗中消耗，战斗结束后会全部还原）", 2, new string[] { "护腕×3", "剑×3", "手套×3", "闪避镜×1" }, (slts) =>
                {
                    foreach (int item in slts)
                    {
                        switch (item)
                        {
                            case 0:
                                mPack.AddItems("护腕", 3);
                                break;
                            case 1:
                                mPack.AddItems("剑", 3);
                                break;
                            case 2:
                                mPack.AddItems("手套", 3);
                                break;
                            case 3:
                                mPack.AddItems("闪避镜", 1);
                                break;
                            // An index outside the four options adds nothing.
                            default:
                                break;
                        }
                    }
                });
            });

        }).
        Record(); 
        AddDialog("system", "沿着蜿蜒的山路走，看到前方有个惊慌失措的樵夫");
        // Both choices reply through mChapterDialog. Only helping the woodcutter reaches the 狼1
        // fight, nested one choice deeper on mChildTask.
        AddSlt2Dlg("无视他", "问他原因", (btn) =>
        {
            mChapterDialog.SetDialog("zhujue", "装没看到算了，先去乐城");
        }, (btn) =>
        {
            mChapterDialog.SetDialog("zhujue", "老伯，出了什么事吗，为何如此慌张");
            mChildTask.AddDialog("luren2", "我想到树林里面砍柴，但是隐约看到只雪狼，你能帮我打死它吗？");
            mChildTask.AddSlt2Dlg("拒绝", "帮助他", (btn1) =>
            {
                mChapterDialog.SetDialog("zhujue", "我。。。现在有急事要赶路，你先下山吧，这里很危险");
            },(btn1)=>
            {
                mChapterDialog.SetDialog("zhujue", "。。。好，我尝试一下");
                mChildTask.AddDialog("system", "警惕地走进树林，突然一雪狼迎面扑来", () =>
                {
                    PreBattle("狼1");
                });
            });
        });
        AddDialog("system", "离开樵夫后，又走了一段路，终于走出了山林，前面是宽阔的马路，路边有个小贩");
        AddSlt2Dlg("继续前进", "向小贩买东西", (btn) =>
        {
            mChapterDialog.SetDialog("system", "继续往乐城方向走");
        }, (btn) =>
        {
            // The shop component is attached to the clicked button itself, set to level 1 and
            // opened through ForceClick. The narration line is then set the same way as in the
            // other branch.
            ShangPu sp = btn.gameObject.AddComponent<ShangPu>();
            sp.SetLv(1);
            sp.ForceClick();
            mChapterDialog.SetDialog("system", "继续往乐城方向走");
        });
        AddDialog("system", "走了一大半路，眼看快要到乐城了，突然一个黑衣人从侧方袭来");
        // This 刺客1 fight is queued on the main line rather than inside a branch, so it comes up
        // whichever choices were made. Both 刺客1 fights share one reward handler below.
        AddDialog("cike", "狗崽子，还想逃？看招！", () =>
        {
            PreBattle("刺客1");
        });
        AddDialog("system", "下一回",()=>
        {
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next,null);
        });
    }
    /// <summary>
    /// Only Action_EndBattle is handled, and obj is cast to bool, so it must be a boxed bool for
    /// that message. On false nothing is granted and Next is not called from here.
    /// </summary>
    public override void OnMsgReceive(MessageManager.Type type, object obj)
    {
        switch (type)
        {
            case MessageManager.Type.Action_EndBattle:
                switch (mCurrentBattle)
                {
                    case "狼1":
                        if ((bool)obj)
                        {
                            // Two picks from four options: indexes 0 and 1 each call
                            // ChangeGold(50), and 2 and 3 each call ChangeFood(1). Taking both 银两
                            // options therefore gives 100 gold.
                            mGameCtl.awardLayout.ShowSelect("击败了雪狼，从下面选择两项奖励吧！", 2, new string[] { "银两+50", "银两+50", "属性点+1", "属性点+1" }, (slts) =>
                            {
                                foreach (int item in slts)
                                {
                                    switch (item)
                                    {
                                        case 0:
                                        case 1:
                                            mGameCtl.GetPlayerTeam().ChangeGold(50);
                                            break;
                                        case 2:
                                        case 3:
                                            mGameCtl.GetPlayerTeam().ChangeFood(1);
                                            break;
                                    }
                                }
                            });
                            // The woodcutter's thank-you line is queued after the first prompt is
                            // opened. Its callback opens a second two-pick prompt, where indexes 0
                            // and 1 each add 80 gold and 2 and 3 add one item to mPack.
                            mChildTask.AddDialog("luren2", "小哥好身手！这些是酬谢你的", () =>
                            {
                                mGameCtl.awardLayout.ShowSelect("从下面选择两项奖励吧！", 2, new string[] { "银两+80", "银两+80", "剑×1", "手套×1" }, (slts) =>
                                {
                                    foreach (int item in slts)
                                    {
                                        switch (item)
                                        {
                                            case 0:
                                            case 1:
                                                mGameCtl.GetPlayerTeam().ChangeGold(80);
                                                break;
                                            case 2:
                                                mPack.AddItems("剑", 1);
                                                break;
                                            case 3:
                                                mPack.AddItems("手套", 1);
                                                break;
                                        }
                                    }
                                });
                            });
                            // Next runs right after ShowSelect returns, not from inside the
                            // selection callback.
                            mChapterDialog.Next();
                        }
                        break;
                    case "刺客1":
                        if ((bool)obj)
                        {
                            // A single pick from three options: 100 gold, ChangeFood(2), or one 剑
                            // added to mPack.
                            mGameCtl.awardLayout.ShowSelect("击败了刺客，从下面选择一项奖励吧！", 1, new string[] { "银两+100", "属性点+2", "剑×1" } , (slts) =>
                            {
                                foreach (int item in slts)
                                {
                                    switch (item)
                                    {
                                        case 0:
                                            mGameCtl.GetPlayerTeam().ChangeGold(100);
                                            break;
                                        case 1:
                                            mGameCtl.GetPlayerTeam().ChangeFood(2);
                                            break;
                                        case 2:
                                            mPack.AddItems("剑", 1);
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
