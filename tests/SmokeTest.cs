using Xunit;

public class SmokeTest {
    [Fact]
    public void NewGameShowsChapterOne() {
        string output = PlayerRun.Run("tap;tap");
        Assert.Contains("提示: 第一回", output);
        Assert.Contains("银两: 100", output);
    }
}
