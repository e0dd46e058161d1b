/*
 * Chapter eight: the constructor adds the chapter's lines, two of which start battles through
 * PreBattle, first 煞血教弟子1 and then 赵东云1. OnMsgReceive handles Action_EndBattle for both names. A
 * won fight opens a reward picker, two of five for the first and three of seven for the second,
 * and advances mChapterDialog. The closing line posts Game_Next.
 */
using System;
using UnityEngine.UI;

public class MainStory008 : StoryTask
{
	public MainStory008(GameController gameCtl) : base(gameCtl)
	{
		gameCtl.tipLayout.Show("第八回", false);

		AddDialog("linrushu", "师叔昨夜一夜没回来，我们去送点吃的给他吧");
		AddDialog("zhujue", "嗯，去看看师傅怎样了");
		AddDialog("system", "竹林里似有一团黑影闪过");
		AddDialog("zhujue", "有人？");
		AddDialog("linrushu", "谁？！");
		AddDialog("system", "几个人迎面刺来");
		// This name must equal the first case label in OnMsgReceive for its reward to be offered.
		AddDialog("linrushu", "看他们样子可能是煞血教的人！", ()=>{
			PreBattle("煞血教弟子1");
		});
		AddDialog("zhaodongyun", "原来你真的藏在了这里，害我还找了这么久");
		AddDialog("zhujue", "你是何人！");
		AddDialog("zhujue", "我就是煞血教东堂主赵东云，今天我就要逮你回煞血煞和你那个小娘们做一对亡命鸳鸯吧！");
		// This is the second battle of the chapter; its name matches the 赵东云1 case.
		AddDialog("zhaodongyun", "她果真是被煞血教的人绑走了", ()=>{
			PreBattle("赵东云1");
		});
		AddDialog("system", "赵东云被几人击退数丈远，双脚实在支撑不住倒在了地上");
		AddDialog("system", "众人随即飞扑上去，赵东云见状，用尽全力翻了一个跟斗，一羊皮纸从口袋中滑落地上，但他顾不上这么多了，立刻用轻功仓皇逃脱");
		AddDialog("zhujue", "为什么我觉得这个场面似曾相识？我怎么觉得这个人的招数我曾经对战过？是他击我下山的吗？");
		AddDialog("linrushu", "要不要追？");
		AddDialog("zhujue", "别，看看还有没有活口");
		AddDialog("linrushu", "呆俊，这里有一个那煞血教的人没死");
		AddDialog("linrushu", "说！你们煞血教的巢穴藏在哪里？不说我立刻杀了你！");
		AddDialog("system", "那人突然气绝而亡");
		AddDialog("zhujue", "估计方才已经服毒了");
		AddDialog("zhujue", "看看那羊皮纸上面有什么");
		AddDialog("system", "打开羊皮纸，那是一张地图");
		AddDialog("linrushu", "原来是在幻魅山，那山常年云雾缭绕，很多人上山都会找不着方向，加上山上毒蛇野兽很多，所以很多人都葬命于此，难怪一直以来都没人知道煞血教藏在哪里");
		AddDialog("zhujue", "如絮，我好像见过那个东堂主");
		AddDialog("linrushu", "废话，我也见过啊");
		AddDialog("zhujue", "不是这个，我是说我好像以前见过");
		AddDialog("linrushu", "你是不是想起什么来了？");
		AddDialog("zhujue", "我好像之前跟他对手过，好像是在悬崖边上，好多人围着我……");
		AddDialog("zhujue", "啊~头好疼……");
		AddDialog("linrushu", "行了行了，别想了先休息一下");
		AddDialog("zhujue", "我来山庄学武的事并没有谁知道，怎么煞血教的人会知道我在这里？");
		AddDialog("linrushu", "你怀疑是山庄里有内鬼？");
		AddDialog("zhujue", "嗯，我怀疑是山庄里的人告密出去");
		AddDialog("linrushu", "可是为什么煞血教的人要捉你啊？我怎么说也是堂堂火云山庄庄主的大小姐，怎么看都是我比你值钱啊");
		AddDialog("zhujue", "可能是看我比你好看吧");
		AddDialog("linrushu", "去你的，没点正经，不过话说回来，之前只是知道煞血教危险，可是不知道这么危险，你当真要去吗？");
		AddDialog("zhujue", "要，我一定要去，那里有我想知道的所有答案");
		AddDialog("linrushu", "好！我陪你");
		AddDialog("zhujue", "我知道你是个有恩必报的人，但是太危险了，如果你害怕我不会怪你的");
		AddDialog("linrushu", "我才不害怕呢，如果真的死了，黄泉路上有你陪伴跟你磕磕嘴也不无聊啊");
		AddDialog("zhujue", "谢谢你了");
		AddDialog("system", "子时 玄山脚底下");
		AddDialog("system", "神秘人和刚逃出来的东堂主在细声对话");
		AddDialog("zhaodongyun", "大人，任务已完成");
		AddDialog("system", "神秘人，做得好");
		AddDialog("zhaodongyun", "大人果然深谋远虑，成功指日可待");
		// This posts Game_Next with a null payload when the last line's action runs.
		AddDialog("system", "下一回", ()=>{
			MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next, null);
		});
	}

	public override void OnMsgReceive(MessageManager.Type type, object obj)
	{
		switch(type)
		{
			case MessageManager.Type.Action_EndBattle:
				switch(mCurrentBattle)
				{
					case "煞血教弟子1":
						// A false result gives no reward and does not advance the dialog from this
						// handler.
						if ((bool)obj)
						{
							// Indices map to array positions, so picks {1, 3} add two 枪 and two 剑.
							mGameCtl.awardLayout.ShowSelect("击败煞血教弟子，从下面选择两项奖励吧！", 2, new string[]{"毒袖针×1", "枪×2", "属性点+4", "剑×2", "刀×1"}, slts=>{
								foreach(int slot in slts)
								{
									switch(slot)
									{
									case 0:
										mPack.AddItems("毒袖针", 1);
										break;
									case 1:
										mPack.AddItems("枪", 2);
										break;
									case 2:
										mGameCtl.GetPlayerTeam().ChangeFood(4);
										break;
									case 3:
										mPack.AddItems("剑", 2);
										break;
									case 4:
										mPack.AddItems("刀", 1);
										break;
									}

								}
							});
							mChapterDialog.Next();
						}
					break;
					case "赵东云1":
						if ((bool)obj)
						{
							// Seven options, three picks: for example, {0, 5, 6} adds one 闪避镜, 300
							// gold and two 刀. Indices outside 0–6 do nothing.
							mGameCtl.awardLayout.ShowSelect("击败赵东云，从下面选择三项奖励吧！", 3, new string[]{"闪避镜×1", "抗伤盾×1", "铁砂粉×1", "枪×3", "属性点+6", "银两+300", "刀×2"}, slts=>{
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
										mPack.AddItems("铁砂粉", 1);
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
									case 6:
										mPack.AddItems("刀", 2);
										break;
									}

								}
							});
							// As in the first case, Next runs right after ShowSelect returns, not
							// from the pick callback.
							mChapterDialog.Next();
						}
					break;
				}
			break;
		}
	}
}
