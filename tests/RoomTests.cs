/*
 * Runs the game scene through scripted Play sessions and checks what they print and store. Each
 * test passes key and value pairs to Save and gives Run a newline-separated script of presses,
 * clicks, key strokes, waits and show requests. It then inspects Output, the subtrees returned by
 * Tree, single lines from Line and stored values from Pref. Steps supplies shared script fragments
 * such as NewGame, Continue and Clicks, and an optional second Run argument names the platform.
 */
using Xunit;

namespace GameTests
{
    /// <summary>The game scene: story, rooms, items, monsters, hints, counters, leaving and the ending.</summary>
    public class RoomTests
    {
        [Fact]
        public void OpeningStoryIsTypedOutAndClickedThrough()
        {
            // The first show of uiText comes 0.7 seconds after loading, while the opening line is
            // still being typed. UIRootObj is asked for both during the story and after it has
            // been clicked through.
            Play p = new Play().Save(("Language", 0)).Run("press TitleScript.PushGameStart 1\npress TitleScript.PushLoadButton\nwait 0.7\nshow uiText\n"
                + "show UIRootObj\nclick\nshow TextUiObj\n" + Steps.Clicks(9) + "wait 1\nshow UIRootObj\n");
            // Takes the first output line that mentions uiText, which is the one printed by the
            // early show.
            string typing = p.Output.Substring(p.Output.IndexOf("uiText")).Split('\n')[0];
            Assert.StartsWith("uiText [Text \"私は", typing);
            // The early line must hold only part of the sentence, so the text is typed out rather
            // than set at once.
            Assert.NotEqual("uiText [Text \"私は、見習い錬金術師。\"]", typing.Trim());
            Assert.Equal("uiText [Text \"私は、見習い錬金術師。\"]", p.Line("uiText").Trim());
            Assert.Contains("-1 [Image blank]", p.Tree("UIRootObj"));
            // Splitting on the name and subtracting one counts its occurrences. With two show
            // requests in the script, exactly one of them may print UIRootObj.
            Assert.Equal(1, p.Output.Split("UIRootObj").Length - 1);
        }

        [Fact]
        public void RoomsChangePlainlyAndByZoom()
        {
            // Starts in room 14 with puzzle 17 marked solved. It zooms into 15 through a button
            // path, then changes to room 13 the plain way.
            Play p = new Play().Save(("NazoFlag0", 14), ("NazoFlag17", 1)).Run(Steps.Continue
                + "press GuiManager.PushButton UIRootObj/14/15\nwait 0.1\nshow FrontCanvasObj\nwait 0.5\nshow UIRootObj\n"
                + "press GuiManager.PushButton 13\nshow RoomSpriteObj\n");
            // Shortly after the zoom press, room 15 sits on FrontCanvasObj. Half a second later it
            // must be the last node of UIRootObj.
            Assert.Contains("  15", p.Tree("FrontCanvasObj"));
            Assert.EndsWith("  15", p.Tree("UIRootObj"));
            Assert.Contains("TaruBreak", p.Tree("RoomSpriteObj"));
            Assert.DoesNotContain("15", p.Tree("RoomSpriteObj"));
            // NazoFlag0 follows the room the player is in, so the plain change to 13 replaces the
            // seeded 14.
            Assert.Equal("13", p.Pref("NazoFlag0"));
        }

        [Fact]
        public void ItemsFillTheFirstFreeSlotAndAFullBoxRefusesThem()
        {
            // Slot 0 already holds the red bottle from button -1, so the item from button -10 must
            // land in slot 1.
            Play p = new Play().Run(Steps.NewGame + "press GuiManager.PushButton -1\npress GuiManager.PushButton 2\n"
                + "press GuiManager.PushButton -10\nshow ItemBoxObj1\n");
            Assert.Contains("ItemImage [Image ItemSprite_5]", p.Tree("ItemBoxObj1"));
            Assert.Equal("5", p.Pref("BoxItemNum1"));

            // All five slots, 0 through 4, are filled before the pick-up with -1 is tried.
            p = new Play().Save(("BoxItemNum0", 5), ("BoxItemNum1", 6), ("BoxItemNum2", 7), ("BoxItemNum3", 8), ("BoxItemNum4", 9))
                .Run(Steps.Continue + "press GuiManager.PushButton -1\nshow ItemBoxFulObj\npress GuiManager.PushButton 1\n"
                + "press GuiManager.PushItemBoxFullButton\nshow CanvasObj\n");
            // The box-full notice appears on the refused pick-up, and PushItemBoxFullButton
            // removes it again.
            Assert.NotNull(p.Line("ItemBoxFulObj"));
            Assert.DoesNotContain("ItemBoxFulObj", p.Tree("CanvasObj"));
            Assert.Contains("Item [Image blank]", p.Tree("CanvasObj"));
            // No NazoFlag0 key may exist at the end, so the press of button 1 records no room
            // change.
            Assert.Null(p.Pref("NazoFlag0"));
        }

        [Fact]
        public void ItemsBeatTheMonstersTheyAreMeantFor()
        {
            // The first press of -2 comes before the red bottle is taken with -1, and the second
            // comes after it.
            Play p = new Play().Run(Steps.NewGame + "press GuiManager.PushButton 1\npress GuiManager.PushButton -2\nwait 2\nshow RoomSpriteObj\n"
                + "press GuiManager.PushButton -1\npress GuiManager.PushButton -2\nwait 2\nshow CanvasObj\n");
            // With carriage returns stripped, a bare DefaultDragon line means the dragon was
            // printed with no component state after the first attempt.
            Assert.Contains("DefaultDragon\n", p.Output.Replace("\r", ""));
            Assert.Contains("DefaultDragon [Animator Die]", p.Tree("CanvasObj"));
            // Four leading spaces place this node two levels below CanvasObj, because the tree
            // output indents by two spaces per level.
            Assert.Contains("    2 [Image blank]", p.Tree("CanvasObj"));
            Assert.Equal("1", p.Pref("NazoFlag2"));
            // Using the bottle marks puzzle 2 solved and sets slot 0 back to item number 0.
            Assert.Equal("0", p.Pref("BoxItemNum0"));

            // Room 7 with item 3 held in slot 0. Button -9 feeds it to the rhino, which plays Eat
            // and, eight seconds later, Die.
            p = new Play().Save(("NazoFlag0", 7), ("ItemNum3", 1), ("BoxItemNum0", 3))
                .Run(Steps.Continue + "press GuiManager.PushButton -9\nwait 1\nshow Rhino_PBR\nwait 8\nshow UIRootObj\nshow Rhino_PBR\n");
            Assert.Contains("Rhino_PBR [Animator Eat]", p.Output);
            Assert.Contains("Rhino_PBR [Animator Die]", p.Line("Rhino_PBR"));
            Assert.Contains("9 [Image blank]", p.Tree("UIRootObj"));
            // The used item's count drops from 1 to 0.
            Assert.Equal("0", p.Pref("ItemNum3"));
        }

        [Fact]
        public void HintOpensAtTheFirstUnsolvedPuzzleAndPagesThrough()
        {
            // A new game has nothing solved, so the panel opens on the first puzzle's hint at page
            // 1 of 2.
            Play p = new Play().Save(("Language", 0)).Run(Steps.NewGame + "press GuiManager.PushHintButton\nshow HintPanel\npress HintScript.PushNextButton\n"
                + "show HintPanel\npress HintScript.PushPreButton\nshow PageText\npress HintScript.CloaseHint\nshow CanvasObj\n");
            Assert.Contains("HintPanelTextObj [Text \"赤い魔法のビンが\\nあるぞ！\"]", p.Output);
            Assert.Contains("PageText [Text \"1/2\"]", p.Output);
            // Page 2 is the last page, so NextButton must be gone while PreButton stays.
            string page2 = p.Tree("HintPanel");
            Assert.Contains("PageText [Text \"2/2\"]", page2);
            Assert.Contains("HintPanelObj1 [Image Hint0_1]", page2);
            Assert.DoesNotContain("NextButton", page2);
            Assert.Contains("PreButton", page2);
            // After PushPreButton the page text is back to 1/2.
            Assert.Contains("1/2", p.Line("PageText"));
            Assert.DoesNotContain("HintPanel", p.Tree("CanvasObj"));
            // One opening counts as one hint, however many pages were turned.
            Assert.Equal("1", p.Pref("HintCount"));
        }

        [Fact]
        public void HintOnAPhoneAsksForAVideoThatCannotBeFetched()
        {
            // Starts a new game by hand on Android, where the hint button asks for a video before
            // showing any hint.
            Play p = new Play().Save(("Language", 1)).Run("press TitleScript.PushGameStart 1\npress TitleScript.PushLoadButton\nwait 1\n"
                + Steps.Clicks(10) + "wait 1\npress GuiManager.PushHintButton\nshow CanvasObj\npress UnityAds.PushNetChuiCloseButton\n"
                + "wait 0.1\nshow CanvasObj\n", "Android");
            string tree = p.Tree("CanvasObj", 1);
            Assert.Contains("NetChui [Text \"Failed to fetch video.\"]", tree);
            Assert.DoesNotContain("HintPanel", tree);
            Assert.DoesNotContain("NetChuuiObj", p.Tree("CanvasObj"));
            // The failed fetch still counts the hint.
            Assert.Equal("1", p.Pref("HintCount"));

            // The last door opened while the warning is up: a hint asked for during the ending leaves for Inter.
            p = new Play().Save(("NazoFlag0", 19), ("ItemNum15", 1), ("BoxItemNum0", 15)).Run(Steps.Continue + "press GuiManager.PushHintButton\n"
                + "press GuiManager.PushButton -41\nwait 0.5\npress UnityAds.PushNetChuiCloseButton\nwait 0.1\npress GuiManager.PushHintButton\nwait 0.1\n", "Android");
            Assert.Contains("scene: Inter", p.Output);
        }

        [Fact]
        public void TapsAndPlayTimeAreCountedOnceTheStoryEnds()
        {
            // Three clicks after the story give a tap count of 3. Two seconds of waiting must give
            // a time count between 2 and 3.
            Play p = new Play().Run(Steps.NewGame + "click\nclick\nclick\nwait 2\n");
            Assert.Equal("3", p.Pref("TapCount"));
            // The invariant culture reads the stored decimal point the same way under any machine
            // locale.
            float time = float.Parse(p.Pref("TimeCount"), System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(time, 2f, 3f);
        }

        [Fact]
        public void BackButtonAndEscapeAskOnceThenLeaveForInter()
        {
            // The first back press shows OuitImageObj, which has to be gone after 3.1 seconds. Two
            // quick presses after that leave the scene.
            Play p = new Play().Run(Steps.NewGame + "press GuiManager.PushModoruButton\nshow OuitImageObj\nwait 3.1\nshow CanvasObj\n"
                + "press GuiManager.PushModoruButton\npress GuiManager.PushModoruButton\nwait 0.1\n");
            Assert.NotNull(p.Line("OuitImageObj"));
            Assert.DoesNotContain("OuitImageObj", p.Tree("CanvasObj"));
            // The output must end with the Inter scene and its interstitial video line, with
            // nothing after them.
            Assert.EndsWith("scene: Inter\nad: interstitial video plays\n", p.Output.Replace("\r", ""));

            // Escape follows the same ask-then-leave path as the back button.
            p = new Play().Run(Steps.NewGame + "key Escape\nshow OuitImageObj\nkey Escape\n");
            Assert.NotNull(p.Line("OuitImageObj"));
            Assert.Contains("scene: Inter", p.Output);
        }

        [Fact]
        public void LastDoorOpensOnlyWithTheKeyThenTheEndingShowsTheRecords()
        {
            // Without the key item, pressing the last door -41 shows no ending text and leaves
            // NazoFlag41 unset.
            Play p = new Play().Save(("NazoFlag0", 19), ("TimeCount", 3725.4f), ("TapCount", 7), ("HintCount", 2))
                .Run(Steps.Continue + "press GuiManager.PushButton -41\nwait 4\nshow TextUiObj\n");
            Assert.Null(p.Line("TextUiObj"));
            Assert.Null(p.Pref("NazoFlag41"));

            // The same save plus item 15 in slot 0, which opens the door. Twenty-two clicks run
            // through the ending story.
            p = new Play().Save(("NazoFlag0", 19), ("TimeCount", 3725.4f), ("TapCount", 7), ("HintCount", 2), ("ItemNum15", 1), ("BoxItemNum0", 15), ("Language", 0))
                .Run(Steps.Continue + "press GuiManager.PushButton -41\nwait 4\nshow TextUiObj\n" + Steps.Clicks(22)
                + "wait 1\nshow EndPanelObj\npress GuiManager.SetReturnTitle\nwait 0.1\n");
            Assert.Contains("uiText [Text \"私", p.Output);
            string panel = p.Tree("EndPanelObj");
            // The 3725.4 seconds split into 3600 + 120 + 5.4, so the shown time starts 1:02:0 and
            // the seconds follow.
            Assert.Contains("EndTimeText [Text \"1:02:0", panel);
            Assert.Contains("EndTapText [Text \"7\"]", panel);
            Assert.Contains("EndHintText [Text \"2\"]", panel);
            Assert.Equal("1", p.Pref("NazoFlag41"));
            Assert.Contains("scene: Inter", p.Output);
        }

        [Fact]
        public void ProgressIsKeptAcrossARestart()
        {
            // quit ends the session, and the second Run on the same Play must find the stored
            // progress.
            Play p = new Play().Run(Steps.NewGame + "press GuiManager.PushButton -1\npress GuiManager.PushButton 1\nquit\n");
            p.Run("show ButtonSet\n" + Steps.Continue + "show RoomSpriteObj\nshow ItemBoxObj0\n");
            Assert.Contains("ContinueButtonObj", p.Tree("ButtonSet"));
            // Room 1 with its dragon and the red bottle in slot 0 both come back after the
            // restart.
            Assert.Contains("  1\n    DefaultDragon", p.Tree("RoomSpriteObj"));
            Assert.Contains("ItemImage [Image ItemSprite_1]", p.Tree("ItemBoxObj0"));
        }

        [Fact]
        public void InterPlaysItsAdLinksToTheStoreAndGoesBackToTheTitle()
        {
            // Two Escape presses move to Inter, where the store button and then SetLoadTitle are
            // pressed.
            Play p = new Play().Run(Steps.NewGame + "key Escape\nkey Escape\nwait 0.1\npress InterScript.PushApButton\n"
                + "press InterScript.SetLoadTitle\nwait 0.1\n");
            Assert.Contains("scene: Inter\nad: interstitial video plays\n", p.Output.Replace("\r", ""));
            Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=NORMENIA+SOFT", p.Output);
            // Searching only the text after OpenURL shows that the title scene loads after the
            // store link.
            Assert.Contains("scene: Title", p.Output.Substring(p.Output.IndexOf("OpenURL")));

            p = new Play().Run(Steps.NewGame + "key Escape\nkey Escape\nwait 0.1\npress InterScript.PushApButton\n", "IPhonePlayer");
            // On iPhone the store link is an empty string.
            Assert.Contains("OpenURL: \n", p.Output.Replace("\r", ""));
        }

        [Fact]
        public void ShareOnAPhoneSendsAFreshScreenshot()
        {
            // On Android the share carries empty text and url and an image file under p.Data that
            // exists when it is shared.
            Play p = new Play().Run(Steps.NewGame + "press SocialCon.SetShare\nwait 1.1\n", "Android");
            Assert.Contains("share: text \"\" url \"\" image " + p.Data + "/image.png (exists)", p.Output);

            // On the default platform the share press prints nothing.
            p = new Play().Run(Steps.NewGame + "press SocialCon.SetShare\nwait 1.1\n");
            Assert.DoesNotContain("share:", p.Output);
        }
    }
}
