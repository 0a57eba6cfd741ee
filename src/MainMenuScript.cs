/*
 * Main menu. On start it keeps the screen awake and restores the saved language, defaulting to
 * Common.EN, which highlights one of three flag buttons. Game buttons call loadGame with a number
 * from 1 to 12, which logs two analytics events, sets any shared state the chosen game needs and
 * loads its scene; other numbers do nothing. Language buttons go through selectLanguageWithAudio,
 * which also plays a spoken cue.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;


public class MainMenuScript : MonoBehaviour
{

    public RawImage btnEs;
    public RawImage btnUsa;
    public RawImage btnPt;

    public AudioClip audioEs;
    public AudioClip audioPt;
    public AudioClip audioUsa;
    private AudioSource source;
  
    void Awake()
    {
        source = GetComponent<AudioSource>();
    }
    void Start()
    {
        // Keeps the device from dimming or locking while the app is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Saved choice from selectLanguage, or Common.EN on first launch.
        var idioma = PlayerPrefs.GetInt("LANGUAGE", Common.EN);
        selectLanguage(idioma);
    }

    public void loadGame(int numberGame)
    {
        if(numberGame==1){
            
            sendAnalyticsMsg("K4_1_ruleta");
            SceneManager.LoadScene("Game1");
        }
        else if (numberGame==2)
        {
            sendAnalyticsMsg("K4_2_laberinto");
            SceneManager.LoadScene("Game2");
        }
        else if (numberGame == 3)
        {
            sendAnalyticsMsg("K4_3_paint");

            // PAINT_MODE is set before the scene loads so the next scene can read it; game 4 sets
            // COLORING instead.
            Common.PAINT_MODE = Common.PAINT;
            SceneManager.LoadScene("Game3_Paint");
        }
        else if (numberGame == 4)
        {
            sendAnalyticsMsg("K4_4_colour");
            Common.PAINT_MODE = Common.COLORING;
            SceneManager.LoadScene("Game4_Select");
        }
        else if (numberGame == 5)
        {
            sendAnalyticsMsg("K4_5_3inLine");
            SceneManager.LoadScene("Game5_TicTacToe");
        }
        else if (numberGame == 6)
        {
            // Resets the win counters and the player count before Connect 4 starts.
            Common.PLAYER_1_WINS = 0;
            Common.PLAYER_2_WINS = 0;
            Common.NUM_PLAYERS = 1;

            sendAnalyticsMsg("K4_6_connect4");
            SceneManager.LoadScene("Game6_Connect4");
        }
        else if (numberGame == 7)
        {
            sendAnalyticsMsg("K4_7_piano");
            SceneManager.LoadScene("Game7_Piano");
        }
        else if (numberGame == 8)
        {
            sendAnalyticsMsg("K4_8_emotions");
            SceneManager.LoadScene("Game8_Emotions");
        }
        else if (numberGame == 9)
        {
            sendAnalyticsMsg("K4_9_puzzles");
            SceneManager.LoadScene("Game9_Select");
        }
        else if (numberGame == 10)
        {
            sendAnalyticsMsg("K4_10_clock");
            SceneManager.LoadScene("Game10_Clock");
        }
        else if (numberGame == 11)
        {
            sendAnalyticsMsg("K4_11_domino");
            SceneManager.LoadScene("Game11_Domino");
        }
        else if (numberGame == 12)
        {
            sendAnalyticsMsg("K4_12_pinball");
            SceneManager.LoadScene("Game12_Pinball");
        }
    }

    /// <summary>
    /// Logs one event named after the screen and one standard select_content event, both carrying
    /// the screen name as the level parameter.
    /// </summary>
    public void sendAnalyticsMsg(string screenName)
    {
        FirebaseAnalytics.LogEvent(screenName,FirebaseAnalytics.ParameterLevel, screenName);
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent, FirebaseAnalytics.ParameterLevel, screenName);
    }
    
    public void loadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Stops any cue still playing so quick taps do not overlap. Any language other than EN and ES
    /// plays the Portuguese clip.
    /// </summary>
    public void selectLanguageWithAudio(int lan)
    {
        source.Stop();
        selectLanguage(lan);
        if (lan == Common.EN) { source.PlayOneShot(audioUsa); }
        else if (lan == Common.ES) { source.PlayOneShot(audioEs); }
        else { source.PlayOneShot(audioPt); }
     }

    public void selectLanguage(int lan)
    {
        // Stored in Common.IDIOMA for this session and in PlayerPrefs for the next launch.
        Common.IDIOMA = lan;
        PlayerPrefs.SetInt("LANGUAGE", lan);
        // Alpha for the unselected buttons, about a third of full (80 of 255).
        byte grey = 80;
        if (lan == Common.EN){
            btnUsa.color = new Color32(255, 255, 255, 255);
            btnEs.color = new Color32(255, 255, 255, grey);
            btnPt.color = new Color32(255, 255, 255, grey);
        }
        else if(lan == Common.ES) {
            btnUsa.color = new Color32(255, 255, 255, grey);
            btnEs.color = new Color32(255, 255, 255, 255);
            btnPt.color = new Color32(255, 255, 255, grey);
        }
        else {
            btnUsa.color = new Color32(255, 255, 255, grey);
            btnEs.color = new Color32(255, 255, 255, grey);
            btnPt.color = new Color32(255, 255, 255, 255);
        }
    }

    
}
