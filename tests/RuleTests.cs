/*
 * Checks the save-key rules behind starting and resuming a game, the Bak fallback keys, how the
 * hint level is chosen and taking a ball back into a full item box. It uses the same scripted Play
 * runs and Pref checks as the scene tests.
 */
using Xunit;

namespace GameTests
{
    /// <summary>The rules the game rests on: how a game starts, the Bak keys, the hint level, a full box.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Progress is a save in room 1 with the red bottle in slot 0 and nine taps. Backup uses
        /// Debug-prefixed keys for room 2, with item 2 in slot 1 and four taps.
        /// </summary>
        static readonly (string, object)[] Progress = { ("FirstTime", 1), ("NazoFlag0", 1), ("NazoFlag1", 1), ("ItemNum1", 1), ("BoxItemNum0", 1), ("TapCount", 9) };
        static readonly (string, object)[] Backup = { ("DebugNazoFlag0", 2), ("DebugNazoFlag2", 1), ("DebugItemNum2", 1), ("DebugBoxItemNum1", 2), ("DebugTapCount", 4) };

        [Fact]
        public void ResetDataStartsNewContinuesOrLoadsTheBackup()
        {
            // A new game ignores both seeds: main and Bak keys are zeroed and the box is empty.
            Play p = new Play().Save(Progress).Save(Backup).Run(Steps.NewGame + "show ItemBoxObj0\n");
            Assert.Equal("0", p.Pref("NazoFlag1"));
            Assert.Equal("0", p.Pref("NazoFlagBak1"));
            Assert.Equal("0", p.Pref("ItemNumBak1"));
            Assert.Equal("0", p.Pref("TapCount"));
            Assert.Equal("ItemBoxObj0 [Image blank]", p.Tree("ItemBoxObj0"));

            // Continue resumes from the Progress keys, so one click raises the tap count from 9 to
            // 10.
            p = new Play().Save(Progress).Save(Backup).Run(Steps.Continue + "show RoomSpriteObj\nshow ItemBoxObj0\nclick\n");
            Assert.Contains("  1\n    DefaultDragon", p.Tree("RoomSpriteObj"));
            Assert.Contains("ItemSprite_1", p.Tree("ItemBoxObj0"));
            Assert.Equal("10", p.Pref("TapCount"));

            // PushDebugLoad reads the Debug keys, and the game opens in room 2 with item 2 in slot
            // 1. Those values end up in the Bak keys while the main keys stay at 0.
            p = new Play().Save(Progress).Save(Backup).Run("press TitleScript.PushDebugLoad\npress TitleScript.PushLoadButton\nwait 1\n"
                + Steps.Clicks(4) + "wait 1\nshow RoomSpriteObj\nshow ItemBoxObj1\n");
            Assert.Equal("RoomSpriteObj\n  2", p.Tree("RoomSpriteObj"));
            Assert.Contains("ItemSprite_2", p.Tree("ItemBoxObj1"));
            Assert.Equal("0", p.Pref("NazoFlag1"));
            Assert.Equal("1", p.Pref("NazoFlagBak2"));
            Assert.Equal("1", p.Pref("ItemNumBak2"));
            Assert.Equal("0", p.Pref("BoxItemNum0"));
            Assert.Equal("4", p.Pref("TapCountBak"));
        }

        [Fact]
        public void AZeroInAMainKeyFallsBackToItsBakKey()
        {
            // Only Bak keys hold progress, except NazoFlag7, which is 0 in its main key and 1 in
            // its Bak key.
            Play p = new Play().Save(("FirstTimeBak", 1), ("NazoFlagBak0", 3), ("NazoFlag7", 0), ("NazoFlagBak7", 1), ("ItemNumBak4", 1),
                ("BoxItemNumBak2", 4), ("HintCountBak", 5)).Run("show ButtonSet\n" + Steps.Continue + "show CanvasObj\npress GuiManager.PushHintButton\n");
            Assert.Contains("ContinueButtonObj", p.Tree("ButtonSet"));
            string room = p.Tree("CanvasObj");
            // Room 3 comes from NazoFlagBak0, and button -7 is absent because puzzle 7 counts as
            // solved through its Bak key.
            Assert.Contains("  UIRootObj\n    3\n", room);
            Assert.DoesNotContain("-7", room);
            Assert.Contains("ItemBoxObj2 [Image blank]\n    ItemImage [Image ItemSprite_4]", room);
            // HintCountBak of 5 plus one press gives 6.
            Assert.Equal("6", p.Pref("HintCount"));
        }

        [Fact]
        public void HintLevelIsTheLowestLevelWhosePuzzleIsUnsolved()
        {
            // With puzzles 2 and 4 solved, the hint moves on to the next unsolved level.
            Play p = new Play().Save(("Language", 1), ("NazoFlag2", 1), ("NazoFlag4", 1))
                .Run(Steps.Continue + "press GuiManager.PushHintButton\nshow HintPanelTextObj\n");
            Assert.Contains("HintPanelTextObj [Text \"It's a golem!\"]", p.Output);

            p = new Play().Save(("Language", 1), ("NazoFlag2", 1), ("NazoFlag4", 1), ("NazoFlag5", 1), ("NazoFlag8", 1), ("NazoFlag9", 1), ("NazoFlag15", 1))
                .Run(Steps.Continue + "press GuiManager.PushHintButton\nshow HintPanelTextObj\n");
            Assert.Contains("HintPanelTextObj [Text \"It's a barrel besides the tall monument.\"]", p.Output);

            (string, object)[] solved = { ("Language", 1), ("NazoFlag2", 1), ("NazoFlag4", 1), ("NazoFlag5", 1), ("NazoFlag8", 1),
                ("NazoFlag9", 1), ("NazoFlag15", 1), ("NazoFlag14", 1), ("NazoFlag16", 1), ("NazoFlag10", 1), ("NazoFlag12", 1),
                ("NazoFlag17", 1), ("NazoFlag24", 1), ("NazoFlag19", 1), ("NazoFlag22", 1), ("NazoFlag26", 1), ("NazoFlag21", 1),
                ("NazoFlag28", 1), ("NazoFlag30", 1), ("NazoFlag40", 1) };
            // Every listed puzzle is solved, so no level is left to hint and no panel opens.
            p = new Play().Save(solved).Run(Steps.Continue + "press GuiManager.PushHintButton\nshow CanvasObj\n");
            Assert.DoesNotContain("HintPanel", p.Tree("CanvasObj"));
        }

        [Fact]
        public void TakingABallBackIntoAFullBoxKeepsItInItsSlot()
        {
            // Room 12 with puzzle 31 solved and all five slots filled. Pressing -32 hits the full
            // box, then the notice is closed and room 0 is entered.
            Play p = new Play().Save(("NazoFlag0", 12), ("NazoFlag31", 1), ("BoxItemNum0", 1), ("BoxItemNum1", 2), ("BoxItemNum2", 3),
                ("BoxItemNum3", 4), ("BoxItemNum4", 5)).Run(Steps.Continue + "press GuiManager.PushButton -32\nshow CanvasObj\n"
                + "press GuiManager.PushItemBoxFullButton\npress GuiManager.PushButton 0\n");
            string room = p.Tree("CanvasObj");
            Assert.Contains("ItemBoxFulObj", room);
            Assert.Contains("Z0 [Image blank]", room);
            Assert.Contains("-32 [Image blank]", room);
            // Puzzle 31 stays solved, puzzle 32 stays at 0 and item 13 is never counted.
            Assert.Equal("1", p.Pref("NazoFlag31"));
            Assert.Equal("0", p.Pref("NazoFlag32"));
            Assert.Null(p.Pref("ItemNum13"));
            Assert.Equal("0", p.Pref("NazoFlag0"));
        }
    }
}
