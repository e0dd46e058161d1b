/// <summary>
/// A lazily created singleton whose factory turns a story name into a StoryTask. GetInstance
/// creates the instance on its first call and returns that same one afterwards. CreateByName first
/// builds a plain StoryTask. For MainStory_1 through MainStory_9 it replaces that task with the
/// matching chapter class. For Main001Info, LuRen001Info and LuRen002Info it appends fixed lines to
/// the plain task instead. Any other name returns the plain task with no lines added.
/// </summary>
public class NormalInfoManger
{
	public static NormalInfoManger mManager = null;

	private NormalInfoManger()
	{
		
	}

	public static NormalInfoManger GetInstance()
	{
		if (mManager == null)
		{
			mManager = new NormalInfoManger();
		}
		return mManager;
	}

	public StoryTask CreateByName(GameController gameCtl, string name)
	{
		StoryTask info = new StoryTask(gameCtl);
		switch(name)
		{
			case "MainStory_1":
				info = new MainStory001(gameCtl);
				break;
			case "MainStory_2":
				info = new MainStory002(gameCtl);
				break;
			case "MainStory_3":
				info = new MainStory003(gameCtl);
				break;
			case "MainStory_4":
				info = new MainStory004(gameCtl);
				break;
			case "MainStory_5":
				info = new MainStory005(gameCtl);
				break;
			case "MainStory_6":
				info = new MainStory006(gameCtl);
				break;
			case "MainStory_7":
				info = new MainStory007(gameCtl);
				break;
			case "MainStory_8":
				info = new MainStory008(gameCtl);
				break;
			case "MainStory_9":
				info = new MainStory009(gameCtl);
				break;
			case "Main001Info":
				info.AddDialog("system", "清晨，阳光照射在牌匾上，尚武堂三字还是以往般苍劲有力，却再也没以往那番热闹辉煌，偌大的后院里也只有零星两三个弟子在习武");
				info.AddDialog("system", "半年前尚武堂前馆主因病去世后，武馆里的叔父便勾结一直与尚武堂敌对以乾和门为首打压尚武堂，又以各种手段抢走了尚武堂的弟子，尚武堂短短半年间逐渐没落");
				info.AddDialog("system", "后来连馆主夫人也含恨而终，留下年纪尚幼的少馆主傅逸，而傅逸经历了如此大的变故也慢慢的强大起来誓要复兴尚武堂为双亲报仇");
				info.AddDialog("zhujue", "武馆目前武师尚少，得去各个城镇招些武师才行");
				break;
			case "LuRen001Info":
				info.AddDialog("luren2", "听说洛州城里有个貌美如花的女侠，很多男子倾慕");
				info.AddDialog("zhujue", "如果招这女侠做武师，应该能增加不少人气");
				break;
			case "LuRen002Info":
				info.AddDialog("luren2", "清河城陆家庄少主，剑法相当了得");
				info.AddDialog("zhujue", "应该去拜访拜访");
				break;
		}
		return info;
	}

}
