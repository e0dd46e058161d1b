/*
 * Scripts the second chapter in the same pattern as the first. The constructor shows the chapter
 * title, then queues the meeting with jinyan, a street choice that can start the 小地主 fight, a pick
 * of one companion, a pick of two supplies and a final 刺客三 fight. A closing line then sends
 * Game_Next. Lines with callbacks open award prompts or call PreBattle when they are reached.
 * OnMsgReceive handles Action_EndBattle by matching mCurrentBattle to the 小地主 and 刺客三 names,
 * grants rewards only when obj is true, and then calls mChapterDialog.Next().
 */
using System;
using UnityEngine.UI;

public class MainStory002 : StoryTask
{
    static OnDailogClickDlg cd;
    public MainStory002(GameController gameCtl) : base(gameCtl)
    {
        // 2
        gameCtl.tipLayout.Show("第二回", false);
        AddDialog("zhujue", "终于来到了乐城！路上竟然遇到刺客，到底是谁想杀我呢？先去堇大当铺看看");
        AddDialog("zhujue", "你好,请问你是…堇严吗?");
        AddDialog("jinyan", "是的,你是? ");
        AddDialog("zhujue", "你…你不认识我吗？");
        AddDialog("jinyan", "很抱歉，我不认识你，相反你是谁？");
        AddDialog("zhujue", "我…我不知道我是谁");
        AddDialog("jinyan", "那你是怎么找到我的？");
        AddDialog("zhujue", "我这里有你的当铺地址和你的名字");
        AddDialog("jinyan", "你怎么…这幅样子？");
        AddDialog("zhujue", "我不记得了,只知道我醒来时躺在树林里");
        AddDialog("jinyan", "那你为什么来找我？你不怕我是坏人？");
        AddDialog("zhujue", "直觉告诉我，你是好人而且我要来找你才有机会知道自己的身世");
        AddDialog("jinyan", "我不知道你是谁，但我可以帮助你，毕竟知道我真名的人不多，你确定需要我的帮助吗？");
        AddDialog("zhujue", "是的，我实在找不到别人能帮助我了");
        AddDialog("jinyan", "既然你信任我，那我就帮帮你吧");
        AddDialog("zhujue", "谢谢，你是我全部的希望了");
        AddDialog("jinyan", "你醒来时，身边有什么特别的事物吗？");
        AddDialog("zhujue", "我醒来时除了这个钱袋就没有什么物品了");
        AddDialog("jinyan", "钱袋？让我看看有没有什么特别的线索吧，我需要花点时间看看，期间你可以到外面溜达溜达");
        AddDialog("system", "把钱袋给了堇严后，一个人独自走在了大街上");
        AddDialog("system", "在大街上走着走着，忽然看到前面有一个脑满肠肥的小地主，带着两个小混混在强抢民女");
        // Ignoring the bullies only replaces the line. Intervening queues the landlord's taunt on
        // mChildTask, and its callback starts the 小地主 fight.
        AddSlt2Dlg("装没看到", "上去揍他们", (btn) =>
        {
            mChapterDialog.SetDialog("zhujue", "他们人多势众，还是不要管了");
        }, (btn) =>
        {
            mChapterDialog.SetDialog("zhujue", "住手！");
            mChildTask.AddDialog("dizhu", "哎哟！狗崽子也想逞英雄？兄弟们给我揍他！", () =>
            {
                PreBattle("小地主");
            });
        });
        AddDialog("zhujue", "逛了两个时辰了，堇掌柜应该可以了吧");
        AddDialog("system", "往堇大当铺走去");
        AddDialog("zhujue", "堇兄，可发现什么特别之处吗？");
        AddDialog("jinyan", "是的，这钱袋看似没什么特别之处但经过我研究后发现钱袋的前面的布料比后面布料厚，我用刀割开后发现里面有一张纸。（上面写着洛州，清心亭）");
        AddDialog("jinyan", "我觉得你需要去一趟洛州，你认为呢？");
        AddDialog("zhujue", "是的，我也觉得需要去一趟");
        // The companion prompt allows one pick. The chosen index decides which name is looked up
        // in UnitManager and added to the player team, followed by a tip naming the new member.
        AddDialog("jinyan", "怕你路上会有危险，我向你推荐两个当地豪杰，一个医术高明，一个剑法超群，你选其中一个和你同行，路上可以有个照应",()=>
        {
            mGameCtl.awardLayout.ShowSelect("请选择其中一个成为你的队友！", 1, new string[] { "贾道扬", "陆辰风" }, (slts) =>
            {
                foreach (int item in slts)
                {
                    switch (item)
                    {
                        case 0:
                            // The unit is looked up by the same name shown as the option, so the
                            // option text and the UnitManager key must match.
                            mGameCtl.GetPlayerTeam().AddUnit(UnitManager.GetInstance().GetUnit("贾道扬"));
                            mGameCtl.tipLayout.Show(null, "贾道扬加入队伍",true);
                            break;
                        case 1:
                            mGameCtl.GetPlayerTeam().AddUnit(UnitManager.GetInstance().GetUnit("陆辰风"));
                            mGameCtl.tipLayout.Show(null, "陆辰风加入队伍", true);
                            break;
                    }
                }
            });
        });
        AddDialog("jinyan", "这里还有些银两和武器之类的，你选两样带去吧",()=>
        {
            // Two picks from five options: item indexes go to mPack, and index 2 adds gold to the
            // team. For example, choosing 2 and 3 adds 200 gold and three 飞蝗石.
            mGameCtl.awardLayout.ShowSelect("选两样带走", 2, new string[] { "刀×2", "枪×2", "银两+200", "飞蝗石×3", "剑×3" }, (slts) =>
            {
                foreach (int item in slts)
                {
                    switch (item)
                    {
                        case 0:                            
                            mPack.AddItems("刀", 2);
                            break;
                        case 1:
                            mPack.AddItems("枪", 2);
                            break;
                        case 2:
                            mGameCtl.GetPlayerTeam().ChangeGold(200);
                            break;
                        case 3:
                            mPack.AddItems("飞蝗石", 3);
                            break;
                        case 4:
                            mPack.AddItems("剑", 3);
                            break;
                    }
                }
            });
        });
        AddDialog("zhujue", "感谢你堇掌柜，那我现在就启程");
        AddDialog("jinyan", "保重，万事小心");
        AddDialog("system", "失忆人带着堇严给的银两和随从开始出发");
        AddDialog("system", "走过了半段大路，来到了小山路路人只有寥寥几个，隐约感到有人在跟踪着，想起之前被不明刺客追杀，失忆人不由得加快了脚步，身后的脚步也在加快，几个刺客现身了");
        AddDialog("zhujue", "哎呀，我说大哥呀，你们怎么还来啊？");
        // Starts the 刺客三 fight; on a win, the handler below calls mChapterDialog.Next().
        AddDialog("cike", "废话少说", () =>
        {
            PreBattle("刺客三");
        });
        AddDialog("zhujue", "刺客为什么知道我的行踪的？难道路上有人跟踪我？");
        AddDialog("system", "环顾四周，除了地上几具刺客尸体，就只有随从和自己了，略感到一丝丝寒意");
        AddDialog("system", "下一回",()=>
        {
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next,null);
        });
    }

    /// <summary>
    /// Only Action_EndBattle is handled, and obj must be a boxed bool. A false value grants nothing
    /// and leaves Next uncalled.
    /// </summary>
    public override void OnMsgReceive(MessageManager.Type type, object obj)
    {
        switch (type)
        {
            case MessageManager.Type.Action_EndBattle:
                switch (mCurrentBattle)
                {
                    case "小地主":
                        if ((bool)obj)
                        {
                            // Two picks from four options: indexes 0 and 1 each call
                            // ChangeGold(150), and 2 and 3 each call ChangeFood(2). Picking one of
                            // each gives 150 gold and ChangeFood(2).
                            mGameCtl.awardLayout.ShowSelect("击败了小地主，从下面选择两项奖励吧！", 2, new string[] { "银两+150", "银两+150", "属性点+2", "属性点+2" }, (slts) =>
                            {
                                foreach (int item in slts)
                                {
                                    switch (item)
                                    {
                                        case 0:
                                        case 1:
                                            mGameCtl.GetPlayerTeam().ChangeGold(150);
                                            break;
                                        case 2:
                                        case 3:
                                            mGameCtl.GetPlayerTeam().ChangeFood(2);
                                            break;
                                    }
                                }
                            });
                            // The praise line is queued on mChildTask after the prompt opens and
                            // before Next advances the main line.
                            mChildTask.AddDialog("system", "逞了一次英雄，路人纷纷称赞，失忆男乐得像条哈巴狗");
                            mChapterDialog.Next();
                        }
                        break;
                    case "刺客三":
                        if ((bool)obj)
                        {
                            // Two picks from five options: 180 gold, ChangeFood(4), or items added
                            // through GetPlayerTeam().GetPack() instead of mPack. For example,
                            // indexes 1 and 4 add two 剑 and two 手套.
                            mGameCtl.awardLayout.ShowSelect("击败了刺客，从下面选择两项奖励吧！", 2, new string[] { "银两+180", "剑×2", "属性点+4", "刀×1", "手套×2" }, (slts) =>
                            {
                                foreach (int item in slts)
                                {
                                    switch (item)
                                    {
                                        case 0:
                                            mGameCtl.GetPlayerTeam().ChangeGold(180);
                                            break;
                                        case 1:
                                            mGameCtl.GetPlayerTeam().GetPack().AddItems("剑", 2);
                                            break;
                                        case 2:
                                            mGameCtl.GetPlayerTeam().ChangeFood(4);
                                            break;
                                        case 3:
                                            mGameCtl.GetPlayerTeam().GetPack().AddItems("刀", 1);
                                            break;
                                        case 4:
                                            mGameCtl.GetPlayerTeam().GetPack().AddItems("手套", 2);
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
