/*
 * Checks that a new game plays the opening story, moves to room zero, and that button -1 puts item
 * 1 into slot 0 and marks puzzle 1.
 */
using Xunit;

namespace GameTests
{
    public class StartTests
    {

        [Fact]
        public void NewGameRunsTheOpeningStoryIntoRoomZeroAndPicksUpTheRedBottle()
        {
            Play p = new Play().Run(Steps.NewGame + "show UIRootObj\npress GuiManager.PushButton -1\nshow ItemBoxObj0\n");
            Assert.Contains("scene: Starter", p.Output);
            Assert.Contains("-1 [Image blank]", p.Output);
            Assert.Contains("ItemImage [Image ItemSprite_1]", p.Output);
            Assert.Equal("1", p.Pref("ItemNum1"));
            Assert.Equal("1", p.Pref("NazoFlag1"));
        }
    }
}
