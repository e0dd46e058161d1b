/*
 * Chapter six of the main story, built entirely in the constructor from AddDialog lines, two
 * AddSlt2Dlg choices and line actions. The actions pay gold, add 杜洵 to the team, open a shop and
 * start the 野兽1 battle through PreBattle. OnMsgReceive handles Action_EndBattle for that battle.
 * On a win it offers three rewards and advances mChapterDialog. The closing line's action posts
 * Game_Next through the MessageManager singleton.
 */
using System;
using UnityEngine.UI;

public class MainStory006 : StoryTask
{
	public MainStory006(GameController gameCtl) : base(gameCtl)
	{
		gameCtl.tipLayout.Show("第六回", false);

		AddDialog("system", "洛州 衙门");
		AddDialog("zhujue", "大人，我已将山贼群伙缉拿，失踪的少女也已送各自家中");
		// The reward is paid by this line's action, which shows the tip and then calls
		// ChangeGold(500). Together with the 150 below, this adds 650 gold before the 300-gold
		// choice.
		AddDialog("xianlaoye", "好，真的太感谢你们了，来，赏银给你", ()=>{
			mGameCtl.tipLayout.Show("银两+500", true);
			mGameCtl.GetPlayerTeam().ChangeGold(500);
		});
		AddDialog("zhujue", "谢谢县大人");
		AddDialog("xianlaoye", "不必客气，这是你们应得的");
		AddDialog("zhujue", "刚要走出衙门，一位老伯带着一名女子小跑出来");
		AddDialog("luren2", "大侠等等");
		AddDialog("zhujue", "老伯找我有事？");
		AddDialog("luren2", "大侠，谢谢你救了我家小兰，这是我家种的一些粮食，虽不值几个钱，可是也算是我的一番心意吧");
		AddDialog("zhujue", "那，我就收下了", ()=>{
			mGameCtl.tipLayout.Show("银两+150", true);
			mGameCtl.GetPlayerTeam().ChangeGold(150);
		});
		AddDialog("system", "小兰:谢谢哥哥姐姐们的救命之恩");
		AddDialog("zhujue", "不必客气，只是这世道险恶，你平日出入也要小心");
		AddDialog("luren2", "是啊，那日我刚路过清心湖，便看到一帮人在清心亭捉走了一位姑娘，可惜了那小姑娘才十七八岁，模样俏丽却被人捉走了");
		AddDialog("zhujue", "清心亭？！");
		AddDialog("zhujue", "那帮人的模样可有记得？");
		AddDialog("luren2", "看他们的样子都是练家子，不像山贼那模样");
		AddDialog("linrushu", "那他们的衣服或者有什么特别的记号吗？");
		AddDialog("luren2", "被你这么一说，我倒是想起来了，他们的服服黑色，腰上还系着一条类似蛇的腰带，还说带回什么血教什么带回教会复命");
		AddDialog("linrushu", "是煞血教！煞血教服饰别是如此，那蛇带便是他们教的特征。谢谢大叔，我知道是何人了");
		AddDialog("luren2", "不必言谢，能帮到你们便好");
		AddDialog("zhujue", "煞血教是怎么回事？");
		AddDialog("linrushu", "煞血教是江湖中的邪教，一直与正派为敌，也不知为何要捉走那姑娘");
		AddDialog("zhujue", "既然知道是煞血教捉人走了，那我们立刻启程去就她");
		AddDialog("linrushu", "等等！且不说是煞血教，就是那山贼我们也这么难拿下了，何况是堂堂煞血教，莫说是你，就算有十个我也救不了她");
		AddDialog("zhujue", "那你说该怎么办？煞血教在哪里？");
		AddDialog("linrushu", "你看你连鸡窝都不知道在哪里还想吃鸡蛋");
		AddDialog("linrushu", "这样吧，我先带你去找我袁师叔，让他教你武功，他武功高强，要是得到他指点你的武功肯定能突飞猛进，然后再看看师叔知不知道那鸡窝在哪里");
		AddDialog("zhujue", "鸡窝……教我武功这样真的可以吗？");
		AddDialog("linrushu", "没事的，我师叔最疼我了，要是他知道你救过我，肯定会答应我的请求的，然后到时候再去请几位高手帮忙就行了");
		AddDialog("zhujue", "那就去找你师叔吧");
		AddDialog("linrushu", "不过，我们要小心点，不要让山庄的人发现我们");
		AddDialog("zhujue", "为什么？");
		AddDialog("linrushu", "嘻嘻，因为我还不想这么快就被捉回去，我还没玩够呢");
		AddDialog("linrushu", "现在启程太晚了，我们在客栈住一晚上，明早出发");
		AddDialog("zhujue", "也好");
		AddDialog("system", "子时 清心亭");
		AddDialog("system", "白天那位老伯像是等着何人");
		AddDialog("luren2", "您教我说的我都说了");
		AddDialog("system", "一位神秘人出现");
		AddDialog("system", "神秘人：嗯，做得好，这些银两是你的了");
		AddDialog("luren2", "谢谢大人");
		AddDialog("system", "翌日清晨");
		AddDialog("system", "三人收拾行李前往火云山庄");
		AddDialog("zhujue", "等下，我们去找下杜洵兄吧，他武艺高强，有他帮助对付煞血教会或许容易许多");
		AddDialog("system", "来到杜洵家，把事情的来龙去脉都告诉了他");
		AddDialog("duxun", "原来如此，和你们一同前行可以，但我需要300两来安置下我家二老，不然我放心不下");
		// The first callback, paired with 算了, only sets a farewell line from zhujue. The second,
		// paired with 给他300两, is the paid branch.
		AddSlt2Dlg("算了", "给他300两", (Button btn)=>{
			mChapterDialog.SetDialog("zhujue", "原来杜兄家有二老要照顾，那我们不敢再为难杜兄了，我们先告辞了");
		}, (Button btn)=>{
			// Gold is checked before it is spent. With 299 gold only the 银两不足 tip shows, and 杜洵 is
			// neither charged for nor added. With 300 gold the total drops to 0, the duxun line is
			// set and 杜洵 joins.
			if (mGameCtl.GetPlayerTeam().gold >= 300)
			{
				mGameCtl.GetPlayerTeam().ChangeGold(-300);
				mChapterDialog.SetDialog("duxun", "那我助你们一臂之力吧");
				mGameCtl.GetPlayerTeam().AddUnit(UnitManager.GetInstance().GetUnit("杜洵"));
				mGameCtl.tipLayout.Show(null, "杜洵加入队伍", true);
			}
			else
			{
				mGameCtl.tipLayout.Show("银两不足", true);
			}
		});
		AddDialog("system", "洛州大街上行人络绎不绝，那琳琅满目的商品令人眼花缭乱、应接不暇，小贩的叫卖声此次彼落，一片热闹繁荣的景象");
		AddSlt2Dlg("继续前进", "买些东西", (Button btn)=>{
			mChapterDialog.SetDialog("system", "出发火云山庄");
		}, (Button btn)=>{
			// A ShangPu component is attached to the clicked button's own gameObject, given level
			// 3 and triggered at once with ForceClick. Both buttons then set the same departure
			// text, so the story continues the same way either way.
			ShangPu sp = btn.gameObject.AddComponent<ShangPu>();
			sp.SetLv(3);
			sp.ForceClick();
			mChapterDialog.SetDialog("system", "出发火云山庄");
		});
		AddDialog("system", "火云山庄 竹明阁（这里一片竹子是火云山庄较为偏僻的地方，像是被竹林隔绝了起来。）");
		AddDialog("linrushu", "袁笙师叔，我来了");
		AddDialog("yuansheng", "你这个捣蛋鬼，舍得回来了？你知不知道你爹快被气疯了？");
		AddDialog("linrushu", "哎呀，我知道，可是我真的好想出去玩玩嘛");
		AddDialog("yuansheng", "那你现在回来就不怕我去跟你爹说？");
		AddDialog("linrushu", "我知道袁师叔最疼我了，一定不会和我爹说的");
		AddDialog("yuansheng", "说吧，找我什么事？");
		AddDialog("linrushu", "师叔最聪明了，前几日我差点遇害是这位大哥救了我，为了报答他我想让你教教他武功");
		AddDialog("linrushu", "我会回山庄的，不过现在还不可以，我答应过他要帮他找到他要找的人");
		AddDialog("yuansheng", "好，不过你帮他找到人后必须要回来，不然以后你被你爹惩罚我再也不帮你了");
		AddDialog("linrushu", "知道啦，不过师叔你怎么会和玄女派里的人来往？玄女派不是一直和我们山庄是敌对的吗？");
		AddDialog("linrushu", "她们余凌师太还说过玄女派上下绝不能与我们山庄的人有来往，若有犯定赶出师门");
		AddDialog("yuansheng", "这个你就别管这么多了，反正帮我送封信给她，回来之后我再教他武功，不过玄女派在玄山里面，而玄山里有凶猛野兽出没，你们要多加小心");
		AddDialog("system", "拿着信封前往玄女派");
		// The name passed to PreBattle here is the same string matched in OnMsgReceive. If one is
		// changed without the other, the reward branch is not reached.
		AddDialog("system", "前往玄山的路上，突然一野兽横空而出", ()=>{
			PreBattle("野兽1");
		});
		AddDialog("system", "在和野兽搏斗完的时候，一名女子快速走了过来");
		AddDialog("qinqian", "你们是火云山庄的人？");
		AddDialog("linrushu", "我…我们不是故意来这里的，我是有重要的事情才来你们这儿的");
		AddDialog("qinqian", "不必紧张，我不是那种不讲理的人，我只是奇怪你们火云山庄的人跑来玄女派做什么");
		AddDialog("linrushu", "我…我…那个姐姐，我是来找秦浅的，你能帮我找她吗？");
		AddDialog("qinqian", "你怎么认识我？");
		AddDialog("linrushu", "你就是秦浅姐姐？你认识袁笙吗？");
		AddDialog("qinqian", "袁笙…我认识");
		AddDialog("linrushu", "太好了，袁师叔让我带封信给你");
		AddDialog("system", "打开信（勿执着昔，勿再误也）");
		AddDialog("system", "虽只有短短数字，但却让秦浅两行热泪顺腮边而下");
		AddDialog("linrushu", "秦姐姐你怎么哭了呀？是师叔欺负你了吗？");
		AddDialog("qinqian", "没有，你帮我带封信给他好吗？");
		AddDialog("linrushu", "可以，我也还要回去找师叔");
		AddDialog("qinqian", "那便多谢你们了");
		AddDialog("linrushu", "不必客气");
		AddDialog("system", "下一回", ()=>{
			MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next, null);
		});
	}

	/// <summary>
	/// Only Action_EndBattle is handled, and obj is cast straight to bool. That message must
	/// therefore carry a bool payload, with true meaning the fight was won.
	/// </summary>
	public override void OnMsgReceive(MessageManager.Type type, object obj)
	{
		switch(type)
		{
			case MessageManager.Type.Action_EndBattle:
				switch(mCurrentBattle)
				{
					case "野兽1":
						// On a false result no reward is offered, and this handler does not
						// advance mChapterDialog.
						if ((bool)obj)
						{
							// Each selected int is an index into the option array: 0 adds one 闪避镜,
							// 3 adds three 枪 and 5 adds 300 gold. For example, picks {0, 3, 5}
							// give one 闪避镜, three 枪 and 300 gold. An index outside 0–5 matches no
							// case and is ignored.
							mGameCtl.awardLayout.ShowSelect("击败野兽，从下面选择三项奖励吧！", 3, new string[]{"闪避镜×1", "抗伤盾×1", "毒袖针×2", "枪×3", "属性点+6", "银两+300"}, slts=>{
								foreach(int slot in slts)
								{
									switch(slot)
									{
									case 0:
										mPack.AddItems("闪避镜", 1);
										break;
									case 1:
										mPack.AddItems("抗伤盾", 1);
										break;
									case 2:
										mPack.AddItems("毒袖针", 2);
										break;
									case 3:
										mPack.AddItems("枪", 3);
										break;
									case 4:
										mGameCtl.GetPlayerTeam().ChangeFood(6);
										break;
									case 5:
										mGameCtl.GetPlayerTeam().ChangeGold(300);
										break;
									}

								}
							});
							// Next is called right after ShowSelect returns, in the same branch as
							// the reward offer, not from inside the selection callback.
							mChapterDialog.Next();
						}
					break;
				}
			break;
		}
	}
}
