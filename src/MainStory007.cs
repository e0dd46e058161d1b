/*
 * Chapter seven, built in the constructor from AddDialog lines only; it overrides no message
 * handler and starts no battle. Two line actions open selection panels. One sets the technique
 * type of the team member found as ---, and the other grants two weapon stacks from five options.
 * Another action adds 10 through ChangeFood, and the final line posts Game_Next.
 */
using System;

public class MainStory007 : StoryTask
{
	public MainStory007(GameController gameCtl) : base(gameCtl)
	{
		// The chapter title tip is shown as soon as the object is constructed, before any line is
		// added.
		gameCtl.tipLayout.Show("第七回", false);

		AddDialog("system", "火云山庄 竹明阁");
		AddDialog("linrushu", "袁师叔，我们回来了");
		AddDialog("yuansheng", "一路上可安全？");
		AddDialog("linrushu", "还好，我们把信送给秦姐姐了，这是秦姐姐给你的回信");
		AddDialog("system", "打开信（既为之，勿辍之）");
		AddDialog("yuansheng", "真是个倔女子（浅笑低声说）");
		AddDialog("zhujue", "好了，既然你们也帮我送了信，那从明天开始我便教你这小子武功");
		AddDialog("zhujue", "真的吗？多谢袁师傅");
		AddDialog("yuansheng", "这小子，口改得也太快了吧，不过我喜欢，就收了你这个徒弟吧");
		AddDialog("zhujue", "请受徒弟一拜");
		AddDialog("yuansheng", "很好很好，那么晚些你们就去休息，明天一早就来我这学习吧");
		AddDialog("system", "翌日 清晨");
		AddDialog("yuansheng", "我看你这身板也像是练武之人，怎么一点武功都不会？");
		AddDialog("zhujue", "我之前受过伤，可能撞到头部醒来的时候发现之前发生的事情全都忘记了");
		AddDialog("yuansheng", "竟有这种事？真的太可惜了，但也无碍，我教你一套速成功法，虽不能像那些武林高手那般以一敌百但也能对付一般武林中人了");
		AddDialog("yuansheng", "这有两套武功，你选其中一套学习", ()=>{
			// Only one pick is allowed: index 0 sets ShenFa6 and index 1 sets JianFa2 on the same
			// unit. The unit is looked up once before the loop, so the lookup runs even when no
			// index comes back.
			mGameCtl.awardLayout.ShowSelect("从下面选择一套武功吧！", 1, new string[]{"w技能一", "w技能二"}, slts=>{
				Unit unit = mGameCtl.GetPlayerTeam().FindUnit("---");
				foreach(int slot in slts)
				{
					switch(slot)
					{
					case 0:
						unit.SetTjType(TJEnum.ShenFa6);
						break;
					case 1:
						unit.SetTjType(TJEnum.JianFa2);
						break;
					}
				}
			});
		});
		AddDialog("yuansheng", "既然你选择了这个，那我明天就开始教你");
		AddDialog("zhujue", "谢袁师傅");
		AddDialog("system", "十天已过");
		AddDialog("yuansheng", "你能在如此短时间里便能学会这套武功，悟性极高，你武术造诣无可限量", ()=>{
			mGameCtl.tipLayout.Show("属性点+10", true);
			// This captures the constructor parameter gameCtl, while the tip just above goes
			// through mGameCtl.
			gameCtl.GetPlayerTeam().ChangeFood(10);
		});
		AddDialog("yuansheng", "袁师傅过誉了，以后还望师傅能教我多一招半式呢");
		AddDialog("yuansheng", "嗯，还要多加练习，我这里有些兵器，给你平日练习", ()=>{
			// Two of five picks are allowed, and each index maps to the array entry at the same
			// position. For example, picks {1, 4} add two 剑 and one 刀. Indices outside 0–4 are
			// ignored.
			mGameCtl.awardLayout.ShowSelect("请选择两项", 2, new string[]{"手套×2", "剑×2", "护腕×2", "枪×2", "刀×1"}, slts=>{
				foreach(int slot in slts)
				{
					switch(slot)
					{
					case 0:
						mPack.AddItems("手套", 2);
						break;
					case 1:
						mPack.AddItems("剑", 2);
						break;
					case 2:
						mPack.AddItems("护腕", 2);
						break;
					case 3:
						mPack.AddItems("枪", 2);
						break;
					case 4:
						mPack.AddItems("刀", 1);
						break;
					}
				}
			});
		});
		AddDialog("zhujue", "谢袁师傅");
		AddDialog("linrushu", "师叔，你知道煞血教在哪里吗？");
		AddDialog("yuansheng", "煞血教？你们是要去煞血教救人吗？");
		AddDialog("linrushu", "是的");
		AddDialog("yuansheng", "胡闹！居然是要去煞血教，如果我早知道肯定不会教你武功的");
		AddDialog("linrushu", "师叔，你别这么生气嘛，我们又不是要下地狱");
		AddDialog("yuansheng", "你们去煞血教和下地狱有什么分别？");
		AddDialog("linrushu", "我们只是偷偷的去救人不声张");
		AddDialog("yuansheng", "你以为不声张就没事了吗？");
		AddDialog("zhujue", "师傅，我一个人独去就行，不会让如絮犯险的");
		AddDialog("linrushu", "不可以，我林如絮有恩必报，师叔，他救过我，我肯定要帮他的");
		AddDialog("zhujue", "如絮别闹了……");
		AddDialog("linrushu", "不可以，我林如絮有恩必报，师叔，他救过我，我肯定要帮他的");
		AddDialog("yuansheng", "好了，够了！说实话我也不知道煞血教藏身在哪里，煞血教和沧渺族是江湖中最神秘的两大组织，只听说煞血教在一座高山之上");
		AddDialog("yuansheng", "而且凭你们的武功里面一个堂主你们都很难对付了，更别说那些护法，就算我去，在护法面前也没有多少胜算");
		AddDialog("yuansheng", "反正就是不能去！");
		AddDialog("system", "如絮刚想说话，秦浅突然到来");
		AddDialog("qinqian", "袁笙……");
		AddDialog("yuansheng", "你，你怎么来了？你知道这里是哪里吗？");
		AddDialog("qinqian", "我知道，我就是来找你的");
		AddDialog("yuansheng", "要不是今天庄主带领众人外出，被捉到可怎么办，快走！");
		AddDialog("qinqian", "不！我不走！");
		AddDialog("system", "......");
		AddDialog("system", "弟子：袁师叔，玄女派的余凌师太来了");
		AddDialog("yuansheng", "什么？秦浅先快躲起来");
		AddDialog("yuling", "袁笙！你这登徒浪子把我秦浅藏在哪里了？还不快交出来！");
		AddDialog("yuansheng", "凌师太，这里是火云山庄，我怎么可能藏你玄女派的人呢？");
		AddDialog("yuling", "哼，还在狡辩，秦浅为人单纯善良第一次下山历练便被你花言巧语迷惑了去，这次竟还敢私逃出山来与你相会，简直不把我放在眼里，等我找到她定狠狠处置她！");
		AddDialog("yuansheng", "凌师太，你还是回去吧，这里没有你要找的人");
		AddDialog("yuling", "好啊！居然还不肯把人交出，看我不收拾你！");
		AddDialog("zhujue", "这师太怎么说动手就动手啊，师傅我来帮你！");
		AddDialog("yuling", "哼！就凭你们还妄想打赢我，受死吧！");
		AddDialog("system", "余凌师太一道掌风打向袁笙，突然一个身影闪过挡在袁笙身前，余凌的内功是可其深厚，受了那一掌立刻倒地嘴角溢血，那人竟是秦浅");
		AddDialog("yuansheng", "浅儿！你怎么那么傻？");
		AddDialog("yuling", "小浅怎么是你？");
		AddDialog("qinqian", "阿笙，遇到你我从未后悔过，若有来生能不能不要推开我？");
		AddDialog("yuansheng", "不会，不管今生还是来世我都不会离开你，我会生生世世与你一起");
		AddDialog("qinqian", "莫要怪我师傅，师傅养我育我");
		AddDialog("yuansheng", "不怪，不怪，我谁也不怪，只要你好好的");
		AddDialog("qinqian", "阿笙，今生你叫袁笙，我叫秦浅，其实已经注定了我们情深缘浅，下辈子我们再相聚");
		AddDialog("system", "慢慢地她闭上了眼睛，苍白的手慢慢滑进了地面，像睡着了般宁静却再也没有醒来");
		AddDialog("yuling", "小浅，因救你而死，却死在我手下，你我都是罪人，冤冤相报何时了，从此玄女派与火云山庄再无恩怨");
		AddDialog("system", "……");
		AddDialog("yuansheng", "我现在想自己一个人静静");
		AddDialog("system", "袁笙带着死去的秦浅去了山庄的后山，两人看着袁笙那落寞的背影想前去安慰，但是却也知道这个时候说什么没用，只能看着他独自离去");
		// The ending action posts Game_Next with a null payload through the MessageManager
		// singleton.
		AddDialog("system", "下一回", ()=>{
			MessageManager.GetInstance().SendMessage(MessageManager.Type.Game_Next, null);
		});
	}

}
