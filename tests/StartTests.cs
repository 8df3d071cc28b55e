using Xunit;

namespace GameTests
{
    public class StartTests
    {
        public const string NewGame = "press TitleScript.PushGameStart 1\npress TitleScript.PushLoadButton\nwait 1\n"
            + "click\nclick\nclick\nclick\nclick\nclick\nclick\nclick\nclick\nclick\nwait 1\n";

        [Fact]
        public void NewGameRunsTheOpeningStoryIntoRoomZeroAndPicksUpTheRedBottle()
        {
            Play p = new Play().Run(NewGame + "show UIRootObj\npress GuiManager.PushButton -1\nshow ItemBoxObj0\n");
            Assert.Contains("scene: Starter", p.Output);
            Assert.Contains("-1 [Image blank]", p.Output);
            Assert.Contains("ItemImage [Image ItemSprite_1]", p.Output);
            Assert.Equal("1", p.Pref("ItemNum1"));
            Assert.Equal("1", p.Pref("NazoFlag1"));
        }
    }
}
