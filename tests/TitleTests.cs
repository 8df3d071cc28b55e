/*
 * Drives the title scene through scripted Play runs: start buttons, settings for resolution,
 * colour filter, language and music, backup save and load, delete, quit, how-to pages, store
 * links, ads, the WebGL splash and the screenshot key. Several tests carry settings from the title
 * into the game and read them back from the game's objects, so Steps.NewGame, Continue and ToTitle
 * join the two scenes in one script.
 */
using System.IO;
using Xunit;

namespace GameTests
{
    /// <summary>The title scene: start buttons, settings, backup, delete, quit, how-to, ads.</summary>
    public class TitleTests
    {
        [Fact]
        public void StartUpShowsNewGameContinueAndLoadBySavedState()
        {
            // With nothing stored, only the new-game button is shown.
            Play fresh = new Play().Run("show StartMenuObj\n");
            Assert.NotNull(fresh.Line("NewGameButtonObj"));
            Assert.Null(fresh.Line("ContinueButtonObj"));
            Assert.Null(fresh.Line("LoadButtonObj"));

            // FirstTimeBak enables Continue, and SavePlayData enables Load.
            Play saved = new Play().Save(("FirstTimeBak", 1), ("SavePlayData", 1)).Run("show StartMenuObj\n");
            Assert.NotNull(saved.Line("NewGameButtonObj"));
            Assert.NotNull(saved.Line("ContinueButtonObj"));
            Assert.NotNull(saved.Line("LoadButtonObj"));
        }

        [Fact]
        public void ResolutionButtonScalesTheScreenFromItsOriginalSize()
        {
            // Kaizou level 2 is stored and sets the height text to 960.
            Play p = new Play().Run("press TitleScript.PushSetteiButton\npress TitleScript.PushKaizouButton 2\nwait 0.1\nshow HeightText\n");
            Assert.Contains("HeightText [Text \"Height : 960\"]", p.Output);
            Assert.Equal("2", p.Pref("Kaizou"));
        }

        [Fact]
        public void ColourFilterChosenOnTheTitleShowsOnTheGameCamera()
        {
            Play p = new Play().Run("press TitleScript.PushSetteiButton\npress TitleScript.PushColorButton 3\nshow ImageCamera\n"
                + "press TitleScript.PushSetteiModoruButton\n" + Steps.NewGame + "show ImageCamera\n");
            // The filter with LUTTexture2 must print twice: once on the title camera and once on
            // the game camera after the new game.
            Assert.Equal(2, p.Output.Split("ImageCamera [AmplifyColorEffect on LUT LUTTexture2]").Length - 1);

            p.Run("press TitleScript.PushColorButton 0\n" + Steps.Continue + "show ImageCamera\n");
            // Colour choice 0 turns the effect off for the next game.
            Assert.Contains("ImageCamera [AmplifyColorEffect off]", p.Output);
        }

        [Fact]
        public void LanguageButtonSwitchesTheTitleAndTheGameToEnglish()
        {
            Play p = new Play().Save(("Language", 0)).Run("press TitleScript.PushSetteiButton\npress TitleScript.PushLanguageButton 1\n"
                + "press TitleScript.PushSetteiModoruButton\nshow ButtonSet\n"
                + "press TitleScript.PushGameStart 1\npress TitleScript.PushLoadButton\nwait 1\nclick\nshow TextUiObj\n");
            Assert.Contains("NewGameObjText [Text \"New Game\"]", p.Output);
            Assert.Contains("uiText [Text \"I'm an alchemist's\\napprentice.\"]", p.Output);
            Assert.Equal("1", p.Pref("Language"));
        }

        [Fact]
        public void MusicOffKeepsTheGameSilentAndOnPlaysIt()
        {
            Play p = new Play().Run("press TitleScript.PushBGMButton 1\n" + Steps.NewGame + "show BGMAudioSource\n");
            // With music off the source is printed bare, with no playing state.
            Assert.Equal("BGMAudioSource", p.Line("BGMAudioSource").Trim());
            p.Run("press TitleScript.PushBGMButton 0\n" + Steps.Continue + "show BGMAudioSource\n");
            Assert.Contains("BGMAudioSource [AudioSource playing]", p.Output);
        }

        [Fact]
        public void BackupSaveKeepsProgressThatLoadBringsBackAfterANewGame()
        {
            // Takes the red bottle, backs up on the title, and starts a new game that clears it.
            // It then loads the backup and clicks through four story lines.
            Play p = new Play().Save(("Language", 0)).Run(Steps.NewGame + "press GuiManager.PushButton -1\n" + Steps.ToTitle
                + "press TitleScript.PushSetteiButton\npress TitleScript.PushSaveButton\npress TitleScript.PushDebugSave\n"
                + "press TitleScript.PushSetteiModoruButton\n" + Steps.NewGame + Steps.ToTitle
                + "show StartMenuObj\npress TitleScript.PushDebugLoad\nshow StartMenuObj\npress TitleScript.PushLoadButton\nwait 1\n"
                + Steps.Clicks(4) + "show ItemBoxObj0\n");
            Assert.Equal("1", p.Pref("DebugItemNum1"));
            // The warning about overwriting the continue data appears when the backup is loaded.
            Assert.Contains("LoadGameChuuiObjText [Text \"つづきからのデータは\\n上書きされます。\"]", p.Output);
            Assert.Contains("ItemImage [Image ItemSprite_1]", p.Line("ItemImage"));
            Assert.Equal("1", p.Pref("NazoFlag1"));
        }

        [Fact]
        public void DeleteAllDataWipesTheSaveAndQuits()
        {
            Play p = new Play().Run(Steps.NewGame + "press GuiManager.PushButton -1\n" + Steps.ToTitle
                + "press TitleScript.PushSetteiButton\npress TitleScript.SetDellAll\nshow DelOKPanelObj\npress TitleScript.PushDelOkButton\nshow\n");
            // Deleting also disposes of the native ad before the app quits.
            Assert.Contains("ad: native ad disposed", p.Output);
            // Quit must be the last output line.
            Assert.EndsWith("Quit\n", p.Output.Replace("\r", ""));
            Assert.Null(p.Pref("NazoFlag1"));
            Assert.Null(p.Pref("FirstTime"));
        }

        [Fact]
        public void QuitMenuCancelsBackAndQuitsOnOk()
        {
            Play p = new Play().Run("press TitleScript.PushQuitButton\nshow QuitMenuObj\npress TitleScript.PushQuitMenuCansel\nshow StartMenuObj\n"
                + "press TitleScript.PushQuitButton\npress TitleScript.PushQuitMenuOK\npress TitleScript.PushQuitButton\n");
            Assert.Contains("QuitMenuObj", p.Output);
            Assert.Contains("StartMenuObj", p.Output);
            // The final PushQuitButton comes after quitting and must add nothing after Quit.
            Assert.EndsWith("Quit\n", p.Output.Replace("\r", ""));
        }

        [Fact]
        public void EscapeClosesTheSettingsElseOpensTheQuitMenu()
        {
            Play p = new Play().Run("press TitleScript.PushSetteiButton\nkey Escape\nshow SetteiMenuObj\nshow StartMenuObj\nkey Escape\nshow QuitMenuObj\nshow StartMenuObj\n");
            string[] shows = p.Output.Split("StartMenuObj");
            // Two pieces mean StartMenuObj appears once, so only one of its two shows prints it.
            Assert.Equal(2, shows.Length);
            Assert.Contains("QuitMenuObj", p.Output);
            // The first Escape closes the settings, so SetteiMenuObj is never printed.
            Assert.DoesNotContain("SetteiMenuObj", p.Output);
        }

        [Fact]
        public void HowToPlayPagesTurnAndClose()
        {
            Play p = new Play().Save(("Language", 0)).Run("press HowToScript.PushHowToButton\nshow PageText\nshow HowToText0\npress HowToScript.PushRightButton\nwait 2\n"
                + "show HowToRootObj\npress HowToScript.PushLeftButton\nshow PageText\npress HowToScript.PushCloseButton\nshow Canvas\n");
            Assert.Contains("PageText [Text \"1/2\"]", p.Output);
            Assert.Contains("HowToText0 [Text \"画面をタップして調べよう。\"]", p.Output);
            // The tree is taken two seconds after PushRightButton.
            string page2 = p.Tree("HowToRootObj");
            Assert.Contains("PageText [Text \"2/2\"]", page2);
            Assert.Contains("BGImageObj1", page2);
            Assert.Contains("KeyImageObj", page2);
            // Page 2 is the last page, so RightButtonObj is gone.
            Assert.DoesNotContain("RightButtonObj", page2);
            Assert.Contains("PageText [Text \"1/2\"]", p.Line("PageText"));
            Assert.DoesNotContain("HowToRootObj", p.Tree("Canvas"));
            // Closing the how-to brings back the start menu under Canvas.
            Assert.Contains("StartMenuObj", p.Tree("Canvas"));
        }

        [Fact]
        public void MoreAppsLinkOpensTheStorePage()
        {
            Play p = new Play().Run("press TitleScript.PushApButton\n");
            Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=NORMENIA+SOFT", p.Output);
        }

        [Fact]
        public void NativeAdPlaysOnALaterTitleVisitAndItsCloseButtonHidesIt()
        {
            // The native ad shows on a title visit after a game, and ColseNativeAd hides it along
            // with its close button.
            Play p = new Play().Run(Steps.NewGame + Steps.ToTitle + "wait 1.1\nshow AdfuriNative\npress TitleScript.ColseNativeAd\nshow Canvas\n");
            Assert.Contains("AdfuriNative [native ad shown]", p.Output);
            Assert.Contains("ad: native ad hidden", p.Output);
            Assert.DoesNotContain("CloseNativeButtonObj", p.Tree("Canvas"));
        }

        [Fact]
        public void WebGLShowsTheSplashForTwoSecondsAndLinksNowhere()
        {
            Play p = new Play().Run("show MacSplashObj\nwait 2\nshow\npress TitleScript.PushApButton\n", "WebGLPlayer");
            // The splash must appear before the first Canvas output and not after it, two seconds
            // later.
            Assert.Contains("MacSplashObj", p.Output.Substring(0, p.Output.IndexOf("Canvas")));
            Assert.DoesNotContain("MacSplashObj", p.Output.Substring(p.Output.IndexOf("Canvas")));
            // On WebGL the store link is an empty string.
            Assert.Contains("OpenURL: \n", p.Output.Replace("\r", ""));
        }

        [Fact]
        public void ScreenshotKeyWritesTheScreenToAFile()
        {
            // Key b writes nothing, and key a writes Screenshot.png under p.Data.
            Play p = new Play().Run("key b\n");
            Assert.False(File.Exists(Path.Combine(p.Data, "Screenshot.png")));
            p.Run("key a\n");
            Assert.True(File.Exists(Path.Combine(p.Data, "Screenshot.png")));
        }
    }
}
