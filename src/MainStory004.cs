/*
 * Builds chapter four as an ordered dialog script queued from the constructor, with two reward
 * points. The first is a selection opened by a line callback with no fight. The second follows the
 * single duel with 杜洵. PreSingleBattle starts that duel from a line callback; when the battle
 * ends, OnMsgReceive matches mCurrentBattle against the same name, shows the reward choice on a
 * win and advances the dialog with Next(). The final line's callback sends Game_Next to hand over
 * to the next task.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MainStory004:StoryTask
{
    public MainStory004(GameController gameCtl) : base(gameCtl) {
        //----------------------第四回-------------------------
        gameCtl.tipLayout.Show("第四回", false);
        AddDialog("system", "来到来悦客栈已是午后，来吃饭的人并不多，林如絮直接前去柜台问掌柜");
        // The description is one string joined with + across two source lines, so it shows as a
        // single dialog line.
        AddDialog("linrushu", "掌柜的，我想跟你打听一个姑娘，我昨日在你这里见到她，那姑娘的年纪和我一般大，生的纤巧削细，柳眉如弯月，一双丹凤眼，皮肤白皙，" +
            "鹅蛋脸，唇若点樱，鼻子小巧，说话时颊边会微现梨涡。你可曾记得？");
        AddDialog("luren2", "哦~你说的是那位小姑娘啊，记得记得，那小姑娘小小年纪却长得这般好看，肯定是记得的");
        AddDialog("linrushu", "真的？那她现在在哪间房间住？我找她有要事");
        AddDialog("luren2", "那真是不巧了，她昨日下午就退房走了");
        AddDialog("linrushu", "那她有说去哪里吗？");
        AddDialog("luren2", "那日她走的时候，笑意盈盈心情很好的样子，我便多口问了句，她只是笑笑说要去清心亭，我也就不多问了");
        AddDialog("zhujue", "（清心亭？难道玉佩的主人和让我去清心亭是同一个人？）");
        AddDialog("linrushu", "好的，谢谢掌柜");
        AddDialog("luren2", "不客气");
        AddDialog("system", "看了看外边的天色，已是傍晚");
        AddDialog("linrushu", "现在也快天黑了，不如我们先在这里住宿一晚，明天再和你去找找其他地方看能不能找到她吧");
        AddDialog("zhujue", "嗯，也只好这样了");
        AddDialog("system", "夜里");
        AddDialog("system", "梦见一位七八岁的小女孩，长的水灵动人 微微一笑便唇边便现个小梨涡，甚是甜美");
        AddDialog("system", "逸哥哥，这个冰糖葫芦真好吃，你要不要尝尝？");
        AddDialog("system", "逸哥哥，这是送给我的吗？谢谢，我很喜欢");
        AddDialog("system", "逸哥哥你记得要来接我啊");
        AddDialog("system", "梦境突转");
        AddDialog("system", "一名女子穿着身上占满了污水的白衣，脸色苍白，黑发散乱，被锁在地牢里口里嘀咕着逸哥哥，这里好冷好黑，馨儿好害怕…救我…快救救我！");
        AddDialog("system", "呆俊在梦中惊醒");
        AddDialog("zhujue", "逸哥哥是谁？馨儿又是谁？");
        AddDialog("system", "翌日清晨");
        AddDialog("linrushu", "我们去街上找找吧");
        AddDialog("zhujue", "也好");
        AddDialog("system", "大街上行人络泽不绝，那琳琅满目的商品令人眼花缭乱、应接不暇，小贩的叫卖声此次彼落，一派热闹繁荣的景像");
        AddDialog("system", "两人来到了县衙附近，见到一张赏金告示");
        AddDialog("system", "告示：近月本镇已有数十个少女失踪，若能找到失踪少女便能到衙门拿取赏金五百两");
        AddDialog("linrushu", "你看这告示！少女失踪？会不会与你要找的那位姑娘有关？");
        AddDialog("zhujue", "有可能，我们去衙门问问县老爷");
        AddDialog("system", "衙门内");
        AddDialog("zhujue", "请问大人，县衙门外有张赏金告示，说是本镇有数十个少女失踪，能否详细跟我说说吗？");
        AddDialog("xianlaoye", "从今月初起，镇里便陆陆续续出现几户人家过来报案说是自家闺女已有一整天不见回家，我便派了陆捕头去彻查此案，可是现在都十来天了仍未找回失踪少女");
        AddDialog("xianlaoye", "不过此案已有最新进展，城东的平老伯上山砍柴时发现有个山洞，听到山洞中有好几名中年男人对话还有磨刀磨剑的声音，看来是山贼掳人所为");
        AddDialog("xianlaoye", "但我还没有找平老伯细问，你想知道便要去问平老伯了，若你能将少女救回缉拿山贼便找我领取赏金吧");
        AddDialog("zhujue", "嗯，那我们先去找下平伯");
        // This reward needs no battle: the callback opens a 2-of-4 selection when the line is
        // reached, and nothing here advances the dialog. Each index has its own effect, so
        // choosing 0 and 3 puts two 剑 and one 铁砂粉 into mPack.
        AddDialog("xianlaoye", "少侠请留步，我觉得你能帮我们剿灭山贼，这里有些兵器、银两之类的，虽然不多，但是还是有点帮助的",delegate(){
            //选择两个物品
            mGameCtl.awardLayout.ShowSelect("从下面选择两项奖励吧！", 2, new string[] { "剑×2", "护腕×2", "属性点+3", "铁砂粉×1" }, delegate (List<int> slts) {
                foreach (int i in slts) {
                    switch (i) {
                        case 0:
                            mPack.AddItems("剑", 2);
                            break;
                        case 1:
                            mPack.AddItems("护腕", 2);
                            break;
                        case 2:
                            mGameCtl.GetPlayerTeam().ChangeFood(3);
                            break;
                        case 3:
                            mPack.AddItems("铁砂粉", 1);
                            break;
                    }
                }
            });
        });
        AddDialog("zhujue", "多谢大人！");
        AddDialog("system", "城东 平老伯家");
        AddDialog("zhujue", "听说您上山砍柴时见到山贼？");
        AddDialog("luren2", "对啊，昨日上午我去那郊外山上砍柴，平日里那山洞什么都没有的，但昨日却听到里面有磨刀的声音，还听到粗犷的男子声说什么，" +
            "等过两天便把这些小姑娘拉回去给卖了。我一听吓得赶快回来报官了");
        AddDialog("zhujue", "看来那群贼人是藏身于山洞中了");
        AddDialog("luren2", "你们是要去那山洞？");
        AddDialog("zhujue", "是的");
        AddDialog("luren2", "不可，那山洞又深又大，而且幽暗无比，我怕你们有去无回");
        AddDialog("zhujue", "那老伯有何妙计？");
        AddDialog("luren2", "听说城里的杜洵喜爱收藏各种稀奇古怪的东西，他家中有一颗能发光的荧光珠还有从西域带回来的毒袖针，" +
            "如果你们能得到这两件物件对你们极是有利");
        AddDialog("zhujue", "那我现在就去取");
        AddDialog("luren2", "没有这么容易，杜洵除了酷爱收藏还喜欢和别人比武，如果你们能打赢他那荧光珠和毒袖针才有可能给你们");
        AddDialog("zhujue", "还要比武吗？那只好一试了");
        AddDialog("luren2", "祝你们好运");
        AddDialog("zhujue", "多谢老伯了");
        AddDialog("system", "杜洵家");
        AddDialog("zhujue", "请问是杜洵吗？");
        AddDialog("duxun", "我便是，有何事？");
        AddDialog("zhujue", "我听说张兄喜欢收藏各种宝贝，不知荧光珠和毒袖针杜兄有吗？");
        AddDialog("duxun", "有又怎样，没有又怎样？");
        AddDialog("zhujue", "实不相瞒，我想借杜兄的这两样宝贝一用");
        AddDialog("duxun", "可以是可以，除非你们其中一个能打赢我，我可以考虑借给你用");
        AddDialog("zhujue", "杜兄，那就得罪了",delegate(){
            //打杜洵
            PreSingleBattle("单_杜洵");
        });
        AddDialog("duxun", "功夫不错，这次比武也算是舒畅，你要的这两样宝贝我给你了");
        AddDialog("zhujue", "那就多谢杜兄了，杜兄有意愿加入我们吗");
        AddDialog("duxun", "如果你们真有实力剿灭山贼，我或许会加入你们");
        // Sends Game_Next with no payload once the last line is reached, ending this chapter's
        // task.
        AddDialog("system", "下一回", delegate(){
            //发消息，进入下一个任务
            MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next, null); 
        });
    }

    /// <summary>
    /// Only the end of the 单_杜洵 battle is acted on; other message types and battle names fall
    /// through untouched. obj is unboxed to bool as the win flag, so a null or non-bool value
    /// throws.
    /// </summary>
    public override void OnMsgReceive(MessageManager.Type type, object obj) {
        //处理消息
        switch (type) {
            case MessageManager.Type.Action_EndBattle:
                switch (mCurrentBattle) {
                    case "单_杜洵":
                        if ((bool)obj) {
                            // Two of four distinct options. Picking 1 and 2, for example, adds 200
                            // gold and calls ChangeFood(5) once each.
                            mGameCtl.awardLayout.ShowSelect("击败杜洵，从下面选择两项奖励吧！", 2, new string[] { "手套×3", "银两+200", "属性点+5", "毒袖针×2" }, delegate (List<int> slts) {
                                foreach (int i in slts) {
                                    switch (i) {
                                        case 0:
                                            mPack.AddItems("手套", 3);
                                            break;
                                        case 1:
                                            mGameCtl.GetPlayerTeam().ChangeGold(200);
                                            break;
                                        case 2:
                                            mGameCtl.GetPlayerTeam().ChangeFood(5);
                                            break;
                                        case 3:
                                            mPack.AddItems("毒袖针", 2);
                                            break;
                                    }
                                }
                            });
                            // Next() runs right after the selection is opened, outside its
                            // callback, so the post-duel lines follow a win. A loss neither
                            // rewards nor advances here.
                            mChapterDialog.Next();
                        }
                        break;
                }
                break;
        }
    }
}
