/*
 * Shows story text with a typewriter effect. Start builds the texts, indexed as [language][text
 * set][line], then starts SetStart, which shows the first line after half a second. From then on,
 * Update reveals characters over time. A click finishes the current line, moves to the next one,
 * or, after the last line, reports to GuiManager and stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; // テキスト表示に使用

public class TextController : MonoBehaviour
{


    /// <summary>
    /// UGUIのテキスト表示をコントロールするためのUIコンポーネント
    /// 入れ子になった子オブジェクト内にあったとしても、SerializeField属性を使用することによりインスペクター上に
    /// ドラッグアンドドロップで登録することが可能になる
    /// </summary>
    [SerializeField]
    private Text uiText;

    /// <summary>
    /// 次に文字が更新されるまでの時間(秒指定)
    /// </summary>
    [SerializeField]
    [Range(0.001f, 0.3f)]
    private float intervalForCharacterDisplay = 0.05f;

    /// <summary>
    /// 現在進行中のテキスト
    /// </summary>
    private string currentText = string.Empty;

    /// <summary>
    /// テキスト表示開始の瞬間の時間が記録される。
    /// </summary>
    private float timeElapsed = 1.0f;


    /// <summary>
    /// 次に表示する文字数までの時間(秒数)
    /// </summary>
    private float timeUntilDisplay = 0;

    /// <summary>
    ///文字表示が終了したか
    /// </summary>
    public bool IsCompleteDisplayText
    {
        // Before any line starts, timeElapsed is 1.0 and timeUntilDisplay is 0, so this turns true
        // once Time.time passes 1.0.
        get { return Time.time > this.timeElapsed + timeUntilDisplay; }
    }

    /// <summary>
    /// 最後に表示した文字数管理
    /// </summary>
    private int lastUpdateCharacter = -1;

    /// <summary>
    /// 現在の表示行
    /// </summary>
    private int currentLine = 0;

    public GuiManager LinkGuiManager;
    public HintScript LinkHintScript;
    public SoundScript LinkSoundScript;
    public bool isUpdateStart;
    /// <summary>
    /// Selects the text set. It is 0 unless ResetData is 1, which picks set 2. ChangeStart picks
    /// set 1.
    /// </summary>
    int TextNum;
    string[][][] MissionText;
    /// <summary>
    /// 0 selects the Japanese texts and 1 the English ones.
    /// </summary>
    public int LanguageMode;
    void Start()
    {
        int ResetFlag = PlayerPrefs.GetInt("ResetData", 0);
        if (ResetFlag == 1)
        {
            TextNum = 2;
        }
        LanguageMode = PlayerPrefs.GetInt("Language", 0);
        // Set 0 is the title text, set 1 the closing dialogue, set 2 the opening story, and sets 3
        // to 7 the level intros. The line counts differ between languages.
        MissionText = new string[2][][];
        MissionText[0] = new string[8][];
        MissionText[1] = new string[8][];
        //0日本語
        //タイトル
        MissionText[0][0] = new string[]
        {
        "モンスターをたおして\n森から脱出しよう。",
        "さあ、スタート！！！"


        };
       
        MissionText[0][1] = new string[]
        {
        "私:\nあっ！先生！！",
        "先生:\nよくやった、合格じゃ！",
        "私:\nそれじゃあ、先生が\nいなくなったのも\n試験だったのですか？",
        "先生:\nそうじゃ！\nピンチの時こそ力量が\n試されるものじゃ！",
        "私:\n先生の家にいた黒い影も\n先生が用意したもの\nだったのですよね？",
        "先生:\nなんじゃそりゃ？\nそんなもの、\n私は知らんぞ。",
        "先生:\nそんなことより\n合格祝いじゃ！",
        "先生:\nこの先に村がある。\nそこに行きつけの\n居酒屋があってのう。",
        "私:\n先生、もうすでに\nよっぱらってますね？",
        "先生:\nめでたい！めでたい！\nわははは！",
        "私:\nしょうがないですね、\n先生は・・・。\nわかりました！\n行きましょう！\n",
        };

        MissionText[0][2] = new string[]
        {
        "私は、見習い錬金術師。",
        "錬金術師になるための\n試験中に先生がいなく\nなってしまった。",
        "先生によくないことが\n起きたのかもしれない。",
        "立ち入り禁止の\nモンスター森から\n先生の気配がする。",
        "勇気を出して\nモンスターの森に\n先生を探しに行こう！"
        };

        MissionText[0][3] = new string[]
        {
            "LEVELー4\n”いくらダンジョン”",
            "ヒント\n鍵の石板にふれろ",
            "さあ、スタート！！！"
        };
       
        MissionText[0][4] = new string[]
        {
            "LEVELー5\n”炎のダンジョン”",
            "ヒント\n３っつの鍵と人間砲弾",
            "さあ、スタート！！！"
        };
        MissionText[0][5] = new string[]
        {
            "LEVELー6\n”炭鉱”",
            "ヒント\n5匹以上連続でつぶすと、\nダンジョンのどこかに\n鍵が出現するよ。",
            "連続でつぶしたコンボ数は、左上に表示されるよ。",
            "５コンボ以上でコインが手に入るよ！！",
            "さあ、スタート！！！"
        };

        MissionText[0][6] = new string[]
        {
            "LEVELー7\n”三途の川”",
            "ヒント\nくもの糸とタイミング",
            "さあ、スタート！！！"
        };

        MissionText[0][7] = new string[]
        {
            "LEVELー8\n”最後のダンジョン”",
            "8っつの鍵を集めろ！！",
            "さあ、スタート！！！"
        };

        //英語
        //タイトル
        MissionText[1][0] = new string[]
        {
        "Defeat monsters and\nget out from the\nMonster's Forest."
        };

        MissionText[1][1] = new string[]
        {
        "I:\nOh! Master!!\nYou are here!",
        "Master:\nWell done!\nYou passed the exam!",
        "I:\nIt's mean you\ndisappeared for\nthe exam, right? ",
        "Master:\nThat's it!\nPeopole show their\nreal ablity when\nthey come to a pinch.",
        "I:\nAnd the shadow man\nat the house was also\nyou prepared isn't it?",
        "Master:\nWhat's that?\nI don't know\nsuch a thing.",
        "Master:\nBy the way,\nwhy don't you\ncelebrate?",
        "Master:\nYou'll find a small\nvillage hereafter and\nthere's my favorite\nrestaurant.",
        "I:\nAre you already\ndrunk,\nmaster?",
        "Master:\nWhat a nice day!\nHooray! HaHaHa!",
       "I:\nIt's hard to hate\nyou, master...\nOkay, let's go then! ",
        };

        MissionText[1][2] = new string[]
        {
        "I'm an alchemist's\napprentice.",
        "The master\ndissapeared　during\nmy exam to become\nan alchemist.",
        "There may be\nsomething happen\nto him.",
        "I feel a sign of\nmaster from the \nMonster's Forest.",
        "The Monster's Forest\nis off-limit,　but\nI'll go there and\nfind the master!"
        };

        MissionText[1][3] = new string[]
        {
            "LEVELー4\n”Dungeon”",
            "START!!!"
        };
        MissionText[1][4] = new string[]
        {
            "LEVELー5\n”Dungeon”",
            "START!!!"

        };

        MissionText[1][5] = new string[]
        {
            "LEVELー6\n”Dungeon”",
            "START!!!"
        };

        MissionText[1][6] = new string[]
        {
            "LEVELー7\n”Dungeon”",
            "START!!!"
        };

        MissionText[1][7] = new string[]
        {
            "LEVELー8\n”Dungeon”",
            "START!!!"
        };

        
        // The coroutine waits first, so the texts above must be complete before its first line is
        // read.
        StartCoroutine(SetStart());
        LinkHintScript.SetHintText();
    }
  
    void Update()
    {

        // Remains false until SetStart has shown the first line.
        if (isUpdateStart)
        {
            if (this.IsCompleteDisplayText)
            {
                // 全文表示完了した段階でクリックした場合は次の行へ
                if (currentLine == MissionText[LanguageMode][TextNum].Length && Input.GetMouseButtonDown(0))
                {
                    // Sets 0 and 2 end with TextControllEnd and set 1 with TextControllGameEnd.
                    // Other sets only stop the display.
                    if (TextNum == 0 || TextNum == 2)
                    {
                        LinkGuiManager.TextControllEnd();
                    }
                    else if (TextNum == 1)
                    {
                        LinkGuiManager.TextControllGameEnd();
                    }
                    // Once this is cleared, the click in this frame can no longer advance the
                    // text, since currentLine already equals the line count.
                    isUpdateStart = false;
                }

                // まだ表示する行がある場合は、クリックした段階で次の行へ
                if (currentLine < MissionText[LanguageMode][TextNum].Length && Input.GetMouseButtonDown(0))
                {
                    SetNextLine();
                }
            }
            else
            {
                // 文字表示中にクリックした場合は文字を全部表示してしまう
                if (Input.GetMouseButtonDown(0))
                {
                    // Makes the property true and the ratio below infinite, so Clamp01 gives 1 and
                    // the whole line appears.
                    timeUntilDisplay = 0;
                }
            }

            // Characters shown grow with the time elapsed. Example: a 20-character line at 0.05 s
            // each takes 1.0 s, and after 0.5 s it shows (int)(0.5 * 20) = 10 characters.
            int displayCharacterCount = (int)(Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length);

            // The text and sound are updated only when the count changes, so sound 3 plays once
            // per newly revealed step.
            if (displayCharacterCount != lastUpdateCharacter)
            {
                uiText.text = currentText.Substring(0, displayCharacterCount);
                LinkSoundScript.PlaySound(3, 0.5f);
                lastUpdateCharacter = displayCharacterCount;

            }

        }
    }
  
    private void SetNextLine()
    {
        currentText = MissionText[LanguageMode][TextNum][currentLine];

        // The line's duration is its length times the per-character interval.
        timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;
        timeElapsed = Time.time;
        currentLine++;

        // -1 never equals a count, so the next frame always redraws, even with zero characters.
        lastUpdateCharacter = -1;
    }

    /// <summary>
    /// Restarts the display on set 1 from its first line.
    /// </summary>
    public void ChangeStart()
    {
        currentLine = 0;
        TextNum = 1;
        StartCoroutine(SetStart());
    }
    IEnumerator SetStart()
    {
        uiText.text = string.Empty;
        // Shows an empty text for half a second before the panel appears.
        yield return new WaitForSeconds(0.5f);
        LinkGuiManager.TextUiObj.SetActive(true);
        SetNextLine();
        isUpdateStart = true;
    }
}
