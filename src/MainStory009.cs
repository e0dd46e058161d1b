/// <summary>
/// Shows the 第九回 title tip, then adds a single 敬请期待 system line.
/// </summary>
public class MainStory009 : StoryTask
{
	public MainStory009(GameController gameCtl) : base(gameCtl)
	{
		gameCtl.tipLayout.Show("第九回", false);

		AddDialog("system", "敬请期待");
	}

}
