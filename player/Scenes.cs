// Stand-in of the game's Unity scene files: builds each scene's blank placeholder objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds each scene's blank placeholder objects, in place of Unity's scene files: only what the
    /// scripts reference. A field table names each field a script reads; a token is
    /// Name[count]-@parent/path+Component ("-" starts hidden, "@." is a root). Objects are named
    /// after their field (arrays: Name0, Name1...), and a script's link to another script is
    /// filled with the first such component in the scene.
    /// </summary>
    public static class Scenes
    {
        static readonly Regex Token = new Regex(@"^(\w+)(?:\[(\d+)\])?(-)?(?:@([\w/.]+))?(?:\+(\w+))?$");
        /// <summary>
        /// Each scene builder sets this first. Make puts every placeholder with no "@" under it, so
        /// it must exist before Wire runs.
        /// </summary>
        static GameObject canvas;

        /// <summary>
        /// A field named here gets these strings instead of placeholders. Wire checks this before
        /// the count, so such a token's count and parent are not used.
        /// </summary>
        static readonly Dictionary<string, string[]> Labels = new Dictionary<string, string[]>
        {
            { "NewGameText", new[] { "はじめから", "New Game" } },
            { "ContinueText", new[] { "つづきから", "Continue" } },
            { "StartText", new[] { "スタート", "Start" } },
            { "LoadText", new[] { "ロード", "Load" } },
            { "SaveText", new[] { "セーブ", "Save" } },
            { "DeleteText", new[] { "データ削除", "Delete Data" } },
            { "HowToTextJ", new[] { "画面をタップして調べよう。", "アイテムを選んで使おう。" } },
            { "HowToTextE", new[] { "Tap the screen to look around.", "Choose an item and use it." } },
        };

        // Names the scripts look up under RoomObj[n] (sprites) and RoomUIObj[n] (hotspots), room by
        // room. "~" starts a hotspot hidden (a script shows it), "^" tags it "Zoom".
        static readonly string[] RoomNames = {
            "0:Item,A0,Attack,DefaultDragon,B,F,G,H,K,I,J,L",
            "1:DefaultDragon,C,B",
            "2:B,Item,Elec,C,D",
            "3:D,C,Bottle,B,Bottle_B",
            "4:StoneGolem,B",
            "5:B,E,F,G,J,H,I,K",
            "6:Skeleton@Skin",
            "7:Rhino_PBR,Kinoko,B,L",
            "8:FireSmall",
            "9:B,C",
            "10:B",
            "11:B,C,D",
            "12:B,C,Z0,ZZ0,ZZZ0,ZZZZ0,Z1,ZZ1,ZZZ1,ZZZZ1,Z2,ZZ2,ZZZ2,ZZZZ2,Z3,ZZ3,ZZZ3,ZZZZ3",
            "13:TaruBreak,D,F,C,G,E",
            "14:A,B,C,D",
            "16:D,B,E,C",
            "17:monster1Animsweapon,N,E (1),S (2),T (3),O (4),D,C,F,G",
            "18:B,C,D",
            "19:B",
            "21:B,C",
            "23:B,C",
            "24:B,C",
            "26:B,C,SeaDrago Toon Baby,D,G,H,E,F",
            "27:B,C",
            "29:E",
            "31:A,C",
            "35:D,G (1),B (2),C (3),H,I,J",
            "39:B,C,D,G,E,F,H",
            "44:C",
            "46:D",
            "47:B",
            "50:C,D,E,F,B",
            "52:C,B",
            "54:B",
            "55:E,D,B,C",
            "56:C,D,E,F,G",
            "64:C,A,B,D,E,F",
        };
        /// <summary>
        /// Each mark becomes a blank Image under UIRootObj/&lt;room&gt;. Only "~" and "^" are
        /// trimmed, so a leading "-" stays in the name. For example, "1:-2,~2" makes an active "-2"
        /// and a hidden "2", and "~^15" makes a hidden "15" tagged Zoom.
        /// </summary>
        static readonly string[] HotspotNames = {
            "0:-1",
            "1:-2,~2",
            "2:~-4,-10",
            "3:~-6,~-8,-7",
            "4:-5,~5",
            "5:-15",
            "6:-16,~14",
            "7:-9,~9",
            "8:-11,~-12",
            "12:~-40,-31,~-32,-33,~-34,-35,~-36,-37,~-38",
            "13:-13,~-14,-88,~-89",
            "14:-17,~^15,~^23,~^25",
            "16:~-19,-90",
            "17:-22,~18,-99,-101,-103,-105,-107",
            "19:-41,~62",
            "21:~-21",
            "23:~-24",
            "24:~-26",
            "26:-29,~-30,~59,^27",
            "27:~-28,~-109",
            "31:~-8",
            "35:-46,-48,-50,-52,~-55",
            "39:~-16,L,R",
            "44:~-17",
            "46:~-23",
            "47:~-31",
            "54:~-63",
            "55:-74,~-75",
            "56:~61",
            "64:~-91,-92",
        };
        /// <summary>
        /// These room objects get an Animator and MonsterControll instead of a blank Image.
        /// </summary>
        static readonly string[] Monsters = { "StoneGolem", "Rhino_PBR", "Skeleton@Skin", "TaruBreak", "monster1Animsweapon", "SeaDrago Toon Baby" };
        /// <summary>
        /// Each number gets a holder under EffPosObj with two empty children named "0" and "1".
        /// </summary>
        static readonly int[] EffPoints = { 2, 5, 6, 9, 13, 16, 17, 18, 22, 29, 35, 39, 52, 54, 64 };

        public static void Register()
        {
            // Host.Reset empties the builder table, so this must run after each Reset.
            Host.RegisterScene("Title", Title);
            Host.RegisterScene("Starter", Starter);
            Host.RegisterScene("Inter", Inter);
        }

        static void Title()
        {
            // The order matters. The canvas comes first, each Wire call can only find objects made
            // before it, and Link comes last, once every script exists.
            canvas = new GameObject("Canvas");
            GameObject title = new GameObject("Title");
            title.AddComponent<AudioSource>();
            title.AddComponent<ScreenshotScript>();
            // A parent must come before its children in a table, because Named looks it up at that
            // moment. ButtonSet is made before NewGameButtonObj@ButtonSet for this reason.
            Wire(title.AddComponent<TitleScript>(), "OuitImageObj- StartMenuObj SetteiMenuObj- QuitMenuObj- ButtonSet@StartMenuObj "
                + "NewGameButtonObj@ButtonSet ContinueButtonObj@ButtonSet LoadButtonObj@ButtonSet StartButtonObj-@StartMenuObj "
                + "ModoruButtonObj-@StartMenuObj QuitButtonObj@StartMenuObj SetteiButtonObj@StartMenuObj KaizouButton[4]@SetteiMenuObj "
                + "HeightText@SetteiMenuObj DisplayResolutionText@SetteiMenuObj ImageCamera@.+AmplifyColorEffect ColorButton[4]@SetteiMenuObj "
                + "LUTTexture[3] LanguageButton[2]@SetteiMenuObj AudioClipSound[2] PlayBGMButton[2]@SetteiMenuObj TitleObjImage TitleSprite[2] "
                + "TitleObjText NewGameObjText@NewGameButtonObj NewGameText ContinueObjText@ContinueButtonObj ContinueText "
                + "StartObjText@StartButtonObj StartText LoadObjText@LoadButtonObj LoadText PlayDataSaveObj@SetteiMenuObj "
                + "SaveObjText@PlayDataSaveObj SaveText DeleteObjText@SetteiMenuObj DeleteText NewGameChuuiObj-@StartMenuObj "
                + "NewGameChuuiObjText@NewGameChuuiObj SaveOKPanelObj- SaveGameChuuiObjText@SaveOKPanelObj LoadGameChuuiObj-@StartMenuObj "
                + "LoadGameChuuiObjText@LoadGameChuuiObj DelOKPanelObj- DelGameChuuiObjText@DelOKPanelObj MacSplashObj- CloseNativeButtonObj");
            // StartMenuObj already exists from TitleScript's table. HowToScript is therefore given
            // that same object, not a new one.
            Wire(title.AddComponent<HowToScript>(), "HowToRootObj StartMenuObj YubiImage[2]@HowToRootObj YubiImageRoot1@HowToRootObj "
                + "YubiImage1[2]@YubiImageRoot1 HowToText[2]@HowToRootObj HowToTextJ HowToTextE PageText@HowToRootObj "
                + "LeftButtonObj@HowToRootObj RightButtonObj@HowToRootObj YubiPos[4]@HowToRootObj KeyImageObj@HowToRootObj "
                + "KeyPos[3]@HowToRootObj BGImageObj[2]@HowToRootObj UseItemImageObj@HowToRootObj UseDoorObj@HowToRootObj");
            new GameObject("AdfuriNative").AddComponent<AdfurikunSampleC>();
            Link();
        }

        static void Starter()
        {
            canvas = new GameObject("CanvasObj");
            // A hidden root, so the particle objects put under it by SoundScript's table start out
            // inactive.
            new GameObject("Prefabs").SetActive(false);
            GameObject manager = new GameObject("GameManager");
            manager.AddComponent<AudioSource>();
            GuiManager gui = manager.AddComponent<GuiManager>();
            // "+Transform" keeps a holder bare, with no Image. "@." puts CanvasCamera and
            // BGMAudioSource at root level instead of under the canvas.
            Wire(gui, "RoomSpriteObj+Transform UIRootObj+Transform PuzzleObj+Transform EffPosObj+Transform OuitImageObj- TextUiObj- ItemBoxFulObj- "
                + "ImageCamera@.+AmplifyColorEffect LUTTexture[3] LUTNight WarpEffObj- CanvasCamera@. FrontCanvasObj EndImageObj- "
                + "EndFalsObjA EndFalsObjB EndFalsObjC EndImageBGObj- BGMAudioSource@.");
            // The scene's canvas itself is assigned here directly.
            gui.CanvasObj = canvas;
            // Makes 65 numbered holders, 0 to 64, under both RoomSpriteObj and UIRootObj. Lookups
            // such as Find("3") and paths such as "UIRootObj/44" reach them. Rooms with no row
            // still get an empty holder.
            for (int n = 0; n <= 64; n++)
            {
                new GameObject(n.ToString()).transform.SetParent(gui.RoomSpriteObj.transform);
                new GameObject(n.ToString()).transform.SetParent(gui.UIRootObj.transform);
            }
            foreach (string row in RoomNames)
            {
                // The names are split on commas only, so names with spaces, such as "E (1)" or
                // "SeaDrago Toon Baby", stay whole.
                string[] p = row.Split(':');
                Transform room = gui.RoomSpriteObj.transform.Find(p[0]);
                foreach (string name in p[1].Split(','))
                {
                    GameObject o = new GameObject(name);
                    o.transform.SetParent(room);
                    // DefaultDragon gets playerControl, the MonsterControll subclass.
                    if (name == "DefaultDragon") { o.AddComponent<Animator>(); o.AddComponent<playerControl>(); }
                    else if (Array.IndexOf(Monsters, name) >= 0) { o.AddComponent<Animator>(); o.AddComponent<MonsterControll>(); }
                    else { Blank(o); }
                }
            }
            // An empty child under room 13's TaruBreak, with no components.
            new GameObject("KuroBin").transform.SetParent(gui.RoomSpriteObj.transform.Find("13/TaruBreak"));
            foreach (string row in HotspotNames)
            {
                string[] p = row.Split(':');
                foreach (string mark in p[1].Split(','))
                {
                    string name = mark.TrimStart('~', '^');
                    GameObject o = Blank(new GameObject(name));
                    o.transform.SetParent(gui.UIRootObj.transform.Find(p[0]));
                    // The active state is set after parenting. A "~" mark starts hidden.
                    o.SetActive(!mark.StartsWith("~"));
                    if (mark.Contains("^")) { o.tag = "Zoom"; }
                }
            }
            foreach (int n in EffPoints)
            {
                GameObject point = new GameObject(n.ToString());
                point.transform.SetParent(gui.EffPosObj.transform);
                new GameObject("0").transform.SetParent(point.transform);
                new GameObject("1").transform.SetParent(point.transform);
            }
            Wire(manager.AddComponent<ChangeRoom>(), "CanvasCameraObj@.+Camera");
            // Scripts added in a builder are not woken until it returns. So ItemBox.Awake, which
            // finds each slot's ItemImage child, runs only after these children exist.
            Wire(manager.AddComponent<ItemBox>(), "ItemBoxObj[5] ItemSprite[100] AppleItemSprite[7]");
            foreach (GameObject slot in manager.GetComponent<ItemBox>().ItemBoxObj)
            {
                Blank(new GameObject("ItemImage")).transform.SetParent(slot.transform);
            }
            // Nine particle objects, Eff0 to Eff8, each with a ParticleSystem, under the hidden
            // Prefabs root. EffObj is a bare root object.
            Wire(manager.AddComponent<SoundScript>(), "AudioClipSound[26] Eff[9]@Prefabs+ParticleSystem EffObj@.+Transform");
            // In PuzzleScript, sprite arrays are named by index ("0" to "9"), and Image
            // placeholders start on sprite "0" with a Button. PanelObj[5] makes PanelObj0 to
            // PanelObj4, which later tokens use as parents. Int arrays such as Iwa[10] are filled
            // with zeros.
            Wire(manager.AddComponent<PuzzleScript>(), "PuzzleObj PanelObj[5]- TakarabakoDialImage[3]@UIRootObj/44 TakarabakoDialButton[3]@UIRootObj/44 "
                + "TakarabakoDialSprite[10] HashiraDialObj- HashiraDialImage[4]@UIRootObj/46 HashiraDialImage2[4]@HashiraDialObj "
                + "HashiraDialButton[4]@UIRootObj/46 HashiraDialSprite[10] KabeButtonObj[10]@UIRootObj/47 KabeButtonSprite[2] "
                + "AppleButtonImage[12]@UIRootObj/54 AppleButtonSprite[2] JyurokuButtonObj- BookKeyObj- BookKeyDialImage[3]@BookKeyObj "
                + "BookKeyDialSprite[10] TKObj- TKDialImage[3]@TKObj TKlSprite[10] TokeiHintObj- IwaImage[10]-@PanelObj0 "
                + "IwaSpriteA[2] IwaSpriteB[2] IwaSpriteC[2] IwaSpriteD[2] IwaSpriteE[2] IwaSpriteF[2] IwaSpriteG[2] IwaSpriteH[2] "
                + "IwaSpriteI[2] IwaSpriteJ[2] Iwa[10] BoxImage[4]@PanelObj1 BoxSpriteA[5] BoxSpriteB[5] BoxSpriteC[5] BoxSpriteD[5] "
                + "Box[4] CaveImage[3]@PanelObj2 CaveSpriteA[8] CaveSpriteB[8] CaveSpriteC[8] Cave[3] StarButton[6] "
                + "StarButtonObj[6]-@PanelObj3 SleepImage[8]-@PanelObj4 SleepSpriteA[2] SleepSpriteB[2] SleepSpriteC[2] "
                + "SleepSpriteD[2] SleepSpriteE[2] SleepSpriteF[2] SleepSpriteG[2] SleepSpriteH[2] Sleep[8]");
            // "+Text" gives HintPanelTextObj a Text component instead of an Image.
            Wire(manager.AddComponent<HintScript>(), "Hint0[2] Hint1[3] Hint2[2] Hint3[3] Hint4[3] Hint5[2] Hint6[3] Hint7[3] "
                + "Hint8[2] Hint9[3] Hint10[4] Hint11[5] Hint12[4] Hint13[2] Hint14[5] Hint15[4] Hint16[4] Hint17[3] Hint18[4] "
                + "HintPanel- HintPanelObj[5]@HintPanel PageText@HintPanel NextButton@HintPanel PreButton@HintPanel "
                + "HintPanelTextObj@HintPanel+Text");
            // TextUiObj was made by GuiManager's table above, so this Wire call must stay after
            // that one.
            Wire(manager.AddComponent<TextController>(), "uiText@TextUiObj");
            Wire(manager.AddComponent<UnityAds>(), "NetChuuiObj- NetChui@NetChuuiObj");
            Wire(manager.AddComponent<EndPanelScript>(), "EndPanelObj- EndTimeText@EndPanelObj EndTapText@EndPanelObj EndHintText@EndPanelObj");
            Wire(manager.AddComponent<AdfuriTest>(), "DebugText");
            // These scripts take no placeholders. Link fills their links to other scripts.
            manager.AddComponent<ColorChange>();
            manager.AddComponent<SocialConnector.SocialCon>();
            manager.AddComponent<ScreenshotScript>();
            Link();
        }

        static void Inter()
        {
            canvas = new GameObject("Canvas");
            GameObject inter = new GameObject("Inter");
            inter.AddComponent<AudioSource>();
            inter.AddComponent<ScreenshotScript>();
            // A single clip, named AudioClipSound0.
            Wire(inter.AddComponent<InterScript>(), "AudioClipSound[1]");
            new GameObject("AdfurikunMovieInterstitialUtility").AddComponent<AdfurikunMovieInterstitialUtility>();
            Link();
        }

        static GameObject Blank(GameObject o)
        {
            // Every blank placeholder's sprite is named "blank". Show prints that name.
            o.AddComponent<Image>().sprite = new Sprite("blank");
            return o;
        }

        static GameObject Named(string path)
        {
            // "." stands for the root, so a null parent is returned.
            if (path == ".") { return null; }
            string[] p = path.Split('/', 2);
            GameObject o = null;
            // The first object with that exact name is taken, in creation order. Anything after
            // the first "/" is looked up below it with Transform.Find.
            foreach (GameObject g in Host.Objects) { if (g.name == p[0]) { o = g; break; } }
            return o == null || p.Length == 1 ? o : o.transform.Find(p[1]).gameObject;
        }

        /// <summary>Fills the fields a table names with new placeholders, or with the object of that name.</summary>
        static void Wire(MonoBehaviour script, string table)
        {
            // PuzzleScript's sprites and Image placeholders are made in its dial form.
            bool digits = script is PuzzleScript;
            foreach (string token in table.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                Match m = Token.Match(token);
                string name = m.Groups[1].Value;
                // Non-public instance fields can be named too.
                FieldInfo f = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A misspelt field name throws instead of leaving the field unset.
                if (f == null) { throw new ArgumentException(script.GetType().Name + " has no field " + name); }
                Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (Labels.TryGetValue(name, out string[] labels)) { f.SetValue(script, labels); continue; }
                // A token without a count makes one value. A non-array field only ever takes one.
                int count = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
                Array values = Array.CreateInstance(t, count);
                for (int i = 0; i < count; i++)
                {
                    // Array elements get their index as a suffix, so KaizouButton[4] makes
                    // KaizouButton0 to KaizouButton3.
                    string own = f.FieldType.IsArray ? name + i : name;
                    object v = null;
                    if (t == typeof(int)) { v = 0; }
                    else if (t == typeof(Sprite)) { v = new Sprite(digits ? i.ToString() : name + "_" + i); }
                    else if (t == typeof(Texture)) { v = new Texture(own); }
                    else if (t == typeof(AudioClip)) { v = new AudioClip(own); }
                    else
                    {
                        // An object that already has this name is reused. Only otherwise is a new
                        // one made.
                        GameObject o = Named(own) ?? Make(own, m, t, digits);
                        // A component-typed field gets the first component of that type on the
                        // object.
                        v = t == typeof(GameObject) ? o : (object)o.GetComponentOf(t);
                    }
                    values.SetValue(v, i);
                }
                // A non-array field takes the single value made.
                f.SetValue(script, f.FieldType.IsArray ? values : values.GetValue(0));
            }
        }

        static Component GetComponentOf(this GameObject o, Type t)
        {
            // The check is t.IsInstanceOfType, so a subclass also matches.
            foreach (Component c in Host.Components(o)) { if (t.IsInstanceOfType(c)) { return c; } }
            return null;
        }

        static GameObject Make(string name, Match m, Type t, bool digits)
        {
            GameObject o = new GameObject(name);
            // The object goes under the "@" path if there is one, and under the canvas otherwise.
            // "@." gives a null parent.
            o.transform.SetParent(m.Groups[4].Success ? Named(m.Groups[4].Value)?.transform : canvas.transform);
            // The component is the "+" name if given. Otherwise a GameObject field gets an Image,
            // and a component field gets its own type: a Text field gets Text, and a Transform
            // field gets nothing.
            string extra = m.Groups[5].Success ? m.Groups[5].Value : t == typeof(GameObject) ? "Image" : t.Name;
            if (extra == "Image")
            {
                bool dial = digits && t == typeof(Image);
                o.AddComponent<Image>().sprite = new Sprite(dial ? "0" : "blank");
                if (dial) { o.AddComponent<Button>(); }
            }
            else if (extra != "Transform" && extra != "RectTransform")
            {
                // Only these six component types can be added by name.
                Type c = Array.Find(new[] { typeof(Text), typeof(Button), typeof(AudioSource), typeof(Camera), typeof(ParticleSystem), typeof(AmplifyColorEffect) }, x => x.Name == extra);
                // AddComponent is called through reflection because the type is known only at run
                // time.
                typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(c).Invoke(o, null);
            }
            // Hidden tokens are deactivated last, after their component is added.
            o.SetActive(!m.Groups[3].Success);
            return o;
        }

        /// <summary>
        /// Fills each script's empty link to another script with the first one in the scene, and,
        /// as Unity's Inspector does, leaves no public array null.
        /// </summary>
        static void Link()
        {
            // All components are collected first, so each search below sees the whole scene.
            List<Component> all = new List<Component>();
            foreach (GameObject o in Host.Objects) { all.AddRange(Host.Components(o)); }
            foreach (Component c in all)
            {
                // Only scripts from the game's assembly are filled.
                if (!(c is MonoBehaviour) || c.GetType().Assembly != typeof(GuiManager).Assembly) { continue; }
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // Fields that are already set, including everything Wire filled, are left as
                    // they are.
                    if (f.GetValue(c) != null) { continue; }
                    // A null array becomes an empty array of its element type.
                    if (f.FieldType.IsArray) { f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0)); }
                    else if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) { f.SetValue(c, all.Find(x => f.FieldType.IsInstanceOfType(x))); }
                }
            }
        }
    }
}
