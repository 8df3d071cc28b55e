/*
 * Drives PuzzleScript's puzzles the way a player would, through Play. Each test may first save a
 * starting state. It then replays Steps.Continue or Steps.NewGame and sends press lines to the
 * handlers with their numeric arguments. Finally it reads the printed `show` trees and the saved
 * PlayerPrefs. Most puzzles are tried wrongly first, and the tree shown then must still hold the
 * open panel. After the right answer the final tree no longer holds the panel, and its NazoFlag is
 * saved as 1.
 */
using System.Linq;
using Xunit;

namespace GameTests
{
    /// <summary>PuzzleScript's panels, dials, toggle grids and pop-ups, the ball slots and the scale.</summary>
    public class PuzzleTests
    {
        /// <summary>
        /// Expands to one press line per argument, so repeated arguments stand for repeated taps.
        /// For example, Press("PushIwaButton", 0, 3) gives a line ending in 0 and then one ending
        /// in 3, and no arguments give an empty string.
        /// </summary>
        static string Press(string handler, params int[] args)
        {
            return string.Concat(args.Select(a => "press PuzzleScript." + handler + " " + a + "\n"));
        }

        [Fact]
        public void RoomPanelsIwaAndSleepOpenOnEntryAndCheckTheirPattern()
        {
            // The saved NazoFlag0 of 14 is the state Continue loads. The run then enters room 16,
            // makes a wrong try with 0 and 3, and makes a second try with 4, 7 and 8.
            Play p = new Play().Save(("NazoFlag0", 14)).Run(Steps.Continue + "press GuiManager.PushButton 16\nshow PanelObj0\n"
                + Press("PushIwaButton", 0, 3) + "press PuzzleScript.PushIwaOKButton\nshow PanelObj0\n"
                + Press("PushIwaButton", 4, 7, 8) + "press PuzzleScript.PushIwaOKButton\nshow CanvasObj\n");
            // Tree returns the last `show PanelObj0`, which is the one after the wrong try, so the
            // panel is still open there with IwaImage3 at image 1.
            Assert.Contains("IwaImage3 [Image 1]", p.Tree("PanelObj0"));
            Assert.Contains("-19 [Image blank]", p.Tree("CanvasObj"));
            Assert.DoesNotContain("PanelObj0", p.Tree("CanvasObj"));
            Assert.Equal("1", p.Pref("NazoFlag18"));

            // PushButton takes a slash path here instead of a room number. The half-second wait
            // runs before PanelObj4 is first shown.
            p = new Play().Save(("NazoFlag0", 26)).Run(Steps.Continue + "press GuiManager.PushButton UIRootObj/26/27\nwait 0.5\nshow PanelObj4\n"
                + Press("PushSleepButton", 2, 3, 6, 7, 7) + "press PuzzleScript.PushSleepOKButton\nshow PanelObj4\n"
                + Press("PushSleepButton", 7) + "press PuzzleScript.PushSleepOKButton\nshow CanvasObj\n");
            // In the wrong try, 7 was tapped twice and 6 once, and the assertions expect
            // SleepImage6 present and SleepImage7 absent.
            Assert.Contains("SleepImage6", p.Tree("PanelObj4"));
            Assert.DoesNotContain("SleepImage7", p.Tree("PanelObj4"));
            Assert.Contains("-28 [Image blank]", p.Tree("CanvasObj"));
            Assert.DoesNotContain("PanelObj4", p.Tree("CanvasObj"));
            Assert.Equal("1", p.Pref("NazoFlag27"));
        }

        [Fact]
        public void ButtonPanelsBoxCaveAndStarCheckTheirAnswer()
        {
            // One run works through three panels in turn. The box gets a wrong try and then one
            // more tap of 3, the cave is answered once, and the star gets a wrong try and then one
            // more tap of 1.
            Play p = new Play().Run(Steps.NewGame + "press PuzzleScript.PushPanelOpenButton 1\n" + Press("PushBoxButton", 0, 0, 0, 0, 1, 1, 1, 2, 2)
                + "press PuzzleScript.PushBoxOKButton\nshow PanelObj1\n" + Press("PushBoxButton", 3) + "press PuzzleScript.PushBoxOKButton\n"
                + "press PuzzleScript.PushPanelOpenButton 2\n" + Press("PushCaveButton", 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2)
                + "press PuzzleScript.PushCaveOKButton\npress PuzzleScript.PushPanelOpenButton 3\n" + Press("PushStarButton", 0, 1, 1, 0, 0)
                + "press PuzzleScript.PushStarOKButton\nshow PanelObj3\n" + Press("PushStarButton", 1) + "press PuzzleScript.PushStarOKButton\n"
                + "show CanvasObj\n");
            // After the wrong box try, button 0 had been tapped four times, and BoxImage0 is
            // expected at image 4.
            Assert.Contains("BoxImage0 [Image 4]", p.Tree("PanelObj1"));
            Assert.Contains("StarButtonObj4", p.Tree("PanelObj3"));
            // No name starting with PanelObj may remain in the final tree, so all three panels
            // must have closed.
            Assert.DoesNotContain("PanelObj", p.Tree("CanvasObj"));
            Assert.Equal("1", p.Pref("NazoFlag20"));
            Assert.Equal("1", p.Pref("NazoFlag23"));
            Assert.Equal("1", p.Pref("NazoFlag25"));
        }

        [Fact]
        public void DialLocksOpenOnTheirCode()
        {
            // The TK dial is first tried with 0 0 0 0 1, which is wrong, then dial 2 is tapped
            // five times before OK. The waits of 0.6 seconds follow the treasure-box and pillar
            // dials before the room buttons are pressed.
            Play p = new Play().Run(Steps.NewGame + "press PuzzleScript.PushTKButton\n" + Press("PushTKDialButton", 0, 0, 0, 0, 1)
                + "press PuzzleScript.PushTKOKButton\nshow TKObj\n" + Press("PushTKDialButton", 2, 2, 2, 2, 2) + "press PuzzleScript.PushTKOKButton\n"
                + Press("PushTakarabakoDialButton", 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 2, 2, 2) + "wait 0.6\n"
                + Press("PushHashiraDialButton", 0, 1, 1, 2, 2, 2, 2, 3, 3, 3) + "wait 0.6\npress GuiManager.PushButton 44\nshow RoomSpriteObj\n"
                + "press GuiManager.PushButton 46\nshow UIRootObj\n");
            // Dial 2 was not tapped before the wrong try, so its image still reads 0 in the tree
            // shown then.
            Assert.Contains("TKDialImage2 [Image 0]", p.Tree("TKObj"));
            Assert.Equal("1", p.Pref("NazoFlag3"));
            // The four leading spaces pin C two levels below RoomSpriteObj, since each level of
            // the printed tree is indented two more spaces.
            Assert.Contains("    C [Image blank]", p.Tree("RoomSpriteObj"));
            string hashira = p.Tree("UIRootObj");
            Assert.Contains("-23 [Image blank]", hashira);
            Assert.Contains("HashiraDialButton3 [Button off]", hashira);
        }

        [Fact]
        public void BookKeyDialOpensTheBookInRoom19AndSavesItsFlag()
        {
            Play p = new Play().Run(Steps.NewGame + "press PuzzleScript.PushBookKeyButton\n" + Press("PushBookKeyDialButton", 0, 0, 0, 0, 0, 1, 1, 1, 2)
                + "press PuzzleScript.PushBookKeyOKButton\nshow BookKeyObj\n" + Press("PushBookKeyDialButton", 2)
                + "press PuzzleScript.PushBookKeyOKButton\npress GuiManager.PushButton 19\nshow CanvasObj\n");
            Assert.Contains("BookKeyDialImage2 [Image 1]", p.Tree("BookKeyObj"));
            string room = p.Tree("CanvasObj");
            Assert.DoesNotContain("BookKeyObj", room);
            // This two-line match requires B directly below 19, with 19 itself two levels below
            // CanvasObj.
            Assert.Contains("    19\n      B [Image blank]", room);
            Assert.Contains("62 [Image blank]", room);
            Assert.Equal("1", p.Pref("NazoFlag80"));
        }

        [Fact]
        public void ToggleGridsAndPopUps()
        {
            // ItemNum22 at 1, together with BoxItemNum0 at 22, puts item 22 in the first item box
            // before the run starts.
            Play p = new Play().Save(("ItemNum22", 1), ("BoxItemNum0", 22)).Run(Steps.Continue
                + Press("PushKabeButtonButton", 1, 2, 4, 5, 8) + "wait 0.6\npress PuzzleScript.PushJyuroku\npress GuiManager.PushButton 47\n"
                + "show JyurokuButtonObj\npress PuzzleScript.PushJyurokuButton\npress PuzzleScript.PushTokeiHint\nshow TokeiHintObj\n"
                + "press PuzzleScript.PushTokeiHintButton\npress GuiManager.PushButton 47\nshow RoomSpriteObj\n"
                + Press("PushAppleButton", 0, 1, 2, 3, 7, 9) + "show ItemBoxObj0\nwait 2.1\npress GuiManager.PushButton 54\nshow CanvasObj\n");
            // Line only proves that some `show` printed a line naming the object, not what it
            // contained.
            Assert.NotNull(p.Line("JyurokuButtonObj"));
            Assert.NotNull(p.Line("TokeiHintObj"));
            Assert.Contains("  47\n    B [Image blank]", p.Tree("RoomSpriteObj"));
            // This reads the item box shown right after the six apple taps 0, 1, 2, 3, 7 and 9,
            // before the 2.1 second wait.
            Assert.Contains("ItemImage [Image AppleItemSprite_6]", p.Tree("ItemBoxObj0"));
            string room = p.Tree("CanvasObj");
            Assert.DoesNotContain("Jyuroku", room);
            Assert.Contains("-63 [Image blank]", room);
            Assert.DoesNotContain("AppleButtonImage", room);
            Assert.Equal("1", p.Pref("NazoFlag62"));
            // ItemNum22 went from the saved 1 to 0 during the run.
            Assert.Equal("0", p.Pref("ItemNum22"));
        }

        [Fact]
        public void FourBallsInTheirSlotsGiveTheKeyAndAPlacedBallComesBack()
        {
            // Items 10 to 13 are held and placed in item boxes 0 to 3, with NazoFlag0 at 12 as the
            // loaded state.
            Play p = new Play().Save(("NazoFlag0", 12), ("ItemNum10", 1), ("ItemNum11", 1), ("ItemNum12", 1), ("ItemNum13", 1),
                ("BoxItemNum0", 10), ("BoxItemNum1", 11), ("BoxItemNum2", 12), ("BoxItemNum3", 13))
                .Run(Steps.Continue + "press GuiManager.PushButton -31\npress GuiManager.PushButton -32\nwait 0.1\nshow CanvasObj\n"
                + "press GuiManager.PushButton -31\npress GuiManager.PushButton -33\npress GuiManager.PushButton -35\n"
                + "press GuiManager.PushButton -37\nwait 0.1\nshow CanvasObj\npress GuiManager.PushButton -40\n");
            // With back 1, Tree reads the first of the two CanvasObj shows, the one taken after
            // only -32 was pressed.
            string back = p.Tree("CanvasObj", 1);
            Assert.DoesNotContain("Z0", back);
            Assert.Contains("-31 [Image blank]", back);
            Assert.Contains("ItemImage [Image ItemSprite_13]", back);
            string solved = p.Tree("CanvasObj");
            // Each slot name puts index plus one Zs before the index: Z0, ZZ1, ZZZ2 and ZZZZ3.
            foreach (string ball in new[] { "Z0", "ZZ1", "ZZZ2", "ZZZZ3", "-40" }) { Assert.Contains(ball + " [Image blank]", solved); }
            Assert.DoesNotContain("-32", solved);
            Assert.Equal("1", p.Pref("NazoFlag39"));
            Assert.Equal("1", p.Pref("ItemNum15"));
        }

        [Fact]
        public void BalanceScaleTakesTheWeightsHeldAndSolvesWithTheRightPair()
        {
            // Only item 4 is held, in box 0, before the scale is used.
            Play p = new Play().Save(("NazoFlag0", 39), ("ItemNum4", 1), ("BoxItemNum0", 4))
                .Run(Steps.Continue + "press ChangeRoom.SetTenBin R\nshow RoomSpriteObj\npress ChangeRoom.SetTenBin R\nshow CanvasObj\n"
                + "press ChangeRoom.SetTenBin R\npress GuiManager.PushButton -8\npress ChangeRoom.SetTenBin L\nwait 2.5\nshow CanvasObj\n");
            Assert.Contains("    F [Image blank]", p.Tree("RoomSpriteObj"));
            // F was in RoomSpriteObj after one R press, but the CanvasObj shown after the second R
            // press has no F.
            Assert.DoesNotContain(" F ", p.Tree("CanvasObj", 1));
            string solved = p.Tree("CanvasObj");
            Assert.Contains("    H [Image blank]", solved);
            Assert.Contains("-16 [Image blank]", solved);
            // Both ItemNum3 and ItemNum4 are saved as 0 once the scale is solved.
            Assert.Equal("0", p.Pref("ItemNum3"));
            Assert.Equal("0", p.Pref("ItemNum4"));
        }
    }
}
