/*
 * Builds chapter three as an ordered script of dialog lines, two-way choices and line callbacks,
 * all queued from the constructor, then reacts to battle results in OnMsgReceive. Some lines carry
 * a callback that starts a battle, adds 林如絮 to the team, or sends Game_Next to move on. When a
 * battle ends, mCurrentBattle selects the reward set. The first fight then advances with Next().
 * The second fight instead replaces the current line and queues a reply through mChildTask, the
 * same way the pay-off branch of that encounter ends.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MainStory003:StoryTask
{
    public MainStory003(GameController gameCtl) : base(gameCtl) {
        //----------------------第三回-------------------------
        gameCtl.tipLayout.Show("第三回", false);
        AddDialog("system", "洛州，清心亭");
        AddDialog("zhujue", "这里会有什么呢？");
        AddDialog("zhujue", "咦~这个是什么？");
        AddDialog("system", "发现地上有支发簪，亭子的柱体上刻着“救我”");
        AddDialog("zhujue", "怎么会有“救我”这二字呢？难道是有何人约我到此却受险了吗？");
        AddDialog("system", "“救命啊！”");
        AddDialog("zhujue", "前方传来女子的呼救声，难道就是她？");
        AddDialog("zhujue", "你们是谁，欺负人家一小姑娘算什么英雄好汉？！");
        // The callback starts the 三混混 fight. This string must match the case label in
        // OnMsgReceive, which picks the rewards when the battle ends.
        AddDialog("hunhun", "呵，你是谁！竟然敢坏我的好事？！小的们给我上！", delegate(){
            PreBattle("三混混");
        });
        AddDialog("hunhun", "你…你竟敢打我？你给我等着！");
        AddDialog("zhujue", "还不快走小心我打断你的腿！");
        AddDialog("system", "那群人不敢再造次连忙逃跑。");
        AddDialog("zhujue", "姑娘你没事吧？");
        AddDialog("system", "只见那女子一身红衣半靠在树边，盈盈十六七年纪,虽向着他微微皱眉但仍然掩盖不了那一脸精灵顽皮的神气，这女子是鹅蛋脸,眼珠灵动,腰插匕首,长辨垂肩，另有一股动人神韵");
        AddDialog("linrushu", "谢谢你救了我，我叫林如絮，大哥哥你呢？你叫什么名字？");
        AddDialog("zhujue", "你，你不认识我吗？（难道她不是那女子？心里一阵失落）");
        AddDialog("linrushu", "我不认识啊，你叫什么名字？");
        AddDialog("zhujue", "……我？我也不知道我叫什么名字");
        AddDialog("linrushu", "哪有人不知道自己的名字的");
        AddDialog("linrushu", "啊？你不会是失忆了吧？");
        AddDialog("zhujue", "呃…应该是吧，反正我什么都记不起了");
        AddDialog("linrushu", "这样啊？那我帮你取个名字吧，看你呆呆的可是长得不错就叫你呆俊吧");
        AddDialog("zhujue", "那有人这样说自己救命恩人的？");
        AddDialog("linrushu", "不会啊，这样很好记啊，那不然我叫你阿俊吧，你救了我，你想要什么？只要我能做到的，我都可以帮你办");
        AddDialog("zhujue", "算了，我要的，你是办不到的");
        AddDialog("linrushu", "怎么会呢，你说说看嘛");
        AddDialog("zhujue", "算了，倒是你，一个小姑娘家家的怎么自己跑到这偏僻的地方来呢？");
        AddDialog("linrushu", "还不是刚刚那群杀千刀的，方才在市集欺负卖菜的老奶奶，我看不过眼就打了他们，后来我在面档里吃碗阳春面谁知道他们竟趁我不注意在我喝水的碗里下了药");
        AddDialog("linrushu", "本来没起药效并无发现问题，后来回客栈要经过小巷，药效开始起效浑身无力，那巷子里又没人，就被他们拖到了这里来");
        AddDialog("zhujue", "原来是这样，那你现在没事了我也该走了，你自己一个人要多加注意");
        AddDialog("linrushu", "等等！这个玉佩是你的吗？");
        AddDialog("zhujue", "哦，是的，定是刚才打斗的时候不小心掉在了地上");
        AddDialog("linrushu", "这玉佩……");
        AddDialog("zhujue", "怎么？你见过？");
        AddDialog("linrushu", "那天我在来悦客栈不小心撞到一个年纪和我相差无几的姑娘，她身上的玉佩掉了下来我帮她捡起来，发现这个玉佩雕琢得很精致，我很喜欢想用高价把它买下来，可是她不肯，说是很重要的人送给她");
        AddDialog("linrushu", "君子不夺人所好既然她都这样说了，我只好还给她了，而恰巧这个玉佩和你这个一模一样，不过被你这么一说，我倒想起来了，你的这个完美无瑕，而她的那个却有丝裂纹，虽然如此但我当时还是很想卖下来");
        AddDialog("zhujue", "当真？那你可以带我去来悦客栈找她吗？");
        AddDialog("linrushu", "没问题，你刚刚救了我，我就帮你找到她吧");
        AddDialog("zhujue", "那真的太谢谢你");
        AddDialog("linrushu", "那现在我们就去来悦客栈吧", delegate(){
            //加入林如絮
            mGameCtl.GetPlayerTeam().AddUnit(UnitManager.GetInstance().GetUnit("林如絮"));
            mGameCtl.tipLayout.Show(null, "林如絮加入队伍", true);
        });
        AddDialog("system", "洛州大街上行人络绎不绝，那琳琅满目的商品令人眼花缭乱、应接不暇，小贩的叫卖声此次彼落，一片热闹繁荣的景象");
        // Both branches set the same system line, so the story goes on the same way whether or not
        // the player shops. The shop branch adds a new ShangPu component to the pressed button,
        // sets level 2 and opens it with ForceClick before that line is set.
        AddSlt2Dlg("继续前进", "买些东西", delegate(Button btn) {
            mChapterDialog.SetDialog("system", "继续往来悦客栈方向走");
        }, delegate(Button btn) {
            //加载商品选择界面
            ShangPu shangPu = btn.gameObject.AddComponent<ShangPu>();
            shangPu.SetLv(2);
            shangPu.ForceClick();
            mChapterDialog.SetDialog("system", "继续往来悦客栈方向走");
        });
        AddDialog("system", "突然，前面一帮人挡住了去路，为首的是个身体魁梧的大汉，凶神恶煞的感觉是个狠角色，旁边几个小弟正是刚才被打的");
        AddDialog("hunhun", "老大！就是他们两个打我们，你要替小的做主");
        AddDialog("eba", "我洪霸天的狗也敢打，太不给面子你爷爷了");
        AddDialog("eba", "爷爷也不想弄脏双手，给两条路你们，一是给爷爷400两喂狗，二是拿你们来喂狗");
        AddSlt2Dlg("给他400两", "和他们拼了！", delegate(Button btn) {
            // The check is inclusive: a team with exactly 400 gold can pay and is left with 0.
            // With less, only the shortage tip is shown and this handler sets no dialog line.
            if( mGameCtl.GetPlayerTeam().gold >= 400 ){
                mGameCtl.GetPlayerTeam().ChangeGold(-400);
                mChapterDialog.SetDialog("eba", "哈哈哈，果然是狗娘生的狗崽子，真听话，滚吧，别让爷爷再见到你");
                // The player's reply is queued on mChildTask to follow the line just set on
                // mChapterDialog. The 洪霸天 win branch in OnMsgReceive uses the same pattern.
                mChildTask.AddDialog("zhujue", "谢谢爷爷饶命！");
            }else{
                mGameCtl.tipLayout.Show("银两不足", true);
            }
        },delegate(Button btn) {
            PreBattle("洪霸天");
        });
        AddDialog("system", "死里逃生，二人不敢再停留，加快脚步往来悦客栈奔去");
        // The last line's callback sends Game_Next with no payload to leave this chapter for the
        // next task.
        AddDialog("system", "下一回", delegate(){
            //发消息，进入下一个任务
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next, null); 
        });
    }

    /// <summary>
    /// Only Action_EndBattle is handled, and other message types are ignored. obj is unboxed to
    /// bool as the win flag, so a null or non-bool obj throws on the cast.
    /// </summary>
    public override void OnMsgReceive(MessageManager.Type type, object obj) {
        //处理消息
        switch (type) {
            case MessageManager.Type.Action_EndBattle:
                switch (mCurrentBattle) {
                    case "三混混":
                        // A loss changes nothing here; only a win grants rewards and moves the
                        // story on.
                        if ((bool)obj) {
                            // The player picks 2 of 4 options, and the callback applies each
                            // chosen index. Options come in pairs with the same effect: choosing 0
                            // and 1 adds 150 twice, for 300 gold, while choosing 2 and 3 calls
                            // ChangeFood(2) twice.
                            mGameCtl.awardLayout.ShowSelect("击败了小混混，从下面选择两项奖励吧！", 2, new string[] { "银两+150", "银两+150", "属性点+2", "属性点+2" }, delegate (List<int> slts) {
                                foreach( int i in slts) {
                                    switch (i) {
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
                            // Next() is called in the same handler right after ShowSelect, outside
                            // the selection callback.
                            mChapterDialog.Next();
                        }
                        break;
                    case "洪霸天":
                        if ((bool)obj) {
                            // Three of six options, with each effect listed twice. For example,
                            // picking 0, 1 and 4 gives 360 gold and puts two 刀 into mPack.
                            mGameCtl.awardLayout.ShowSelect("击败了洪霸天，从下面选择三项奖励吧！", 3, new string[] { "银两+180", "银两+180", "属性点+3", "属性点+3", "刀×2", "刀×2" }, delegate (List<int> slts) {
                                foreach (int i in slts) {
                                    switch (i) {
                                        case 0:
                                        case 1:
                                            mGameCtl.GetPlayerTeam().ChangeGold(180);
                                            break;
                                        case 2:
                                        case 3:
                                            mGameCtl.GetPlayerTeam().ChangeFood(3);
                                            break;
                                        case 4:
                                        case 5:
                                            mPack.AddItems("刀", 2);
                                            break;
                                    }
                                }
                            });
                            // Instead of Next(), a win overwrites the current line with 洪霸天's
                            // surrender and queues the player's retort, closing the encounter the
                            // same way as paying does.
                            mChapterDialog.SetDialog("eba", "爷爷饶命！小的不敢了！");
                            mChildTask.AddDialog("zhujue", "渣一样的武功也敢在爷面前撒野，赶紧滚！");
                        }
                        break;
                }
                break;
        }
    }
}
