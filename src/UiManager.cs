/*
 * Drives one scene's menus and HUD around static state held in GameManager and LeveleManager.
 * Start wires Facebook and GameAnalytics, fills the main window's labels and starts the hand
 * animation; startBtnHandler then switches to the HUD and sets GameManager.isGameStarted, after
 * which Update mirrors score and hurdle progress. levelFaild and levelCompleted are the two end
 * paths, each logging an event, showing its window and saving the best score.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiManager : MonoBehaviour
{
    public static UiManager instance;

    public float TimerThersould = .25f;
    public static bool restarted = false;

    public Image imgSound;

    public Sprite soundOn;

    public Sprite soundOff;

    public GameObject losewindow;
    public GameObject mainWindow;
    public GameObject levelCompletionWindow;
    public GameObject gameHudWindow;


    public PoolManager pl;
    public Text score;
    public Text mainWinowScore;
    public Text bestScore;
    public Text levelFailedText;
    public Text currentLevel;
    public Text nextLevel;
    public Text levelCompletionText;

    public Text endHighScore;
    public Text endScore;
    public Slider levelBar;
    public Slider handSlider;

    private float timer = 0;
    public float lastupdate;

    private void Awake()
    {
        // Unity's overloaded null check treats a destroyed UiManager as null, so after a scene
        // reload the new copy takes over; a second live copy destroys its whole GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        // FB.ActivateApp runs once the SDK is ready, either at once or from the FB.Init callback.
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            //Handle FB.Init
            FB.Init(() =>
            {
                FB.ActivateApp();
            });
        }
        Game_Start();
        GameAnalyticsSDK.GameAnalytics.Initialize();
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "game");
        GameManager.hurrdleScore = 0;
        mainWinowScore.text = GameManager.score.ToString();
        currentLevel.text = LeveleManager.currentLevel.ToString();
        nextLevel.text = (LeveleManager.currentLevel + 1).ToString();
        bestScorePrefLoad();
        bestScore.text = "BEST: " + GameManager.bestScore.ToString();
        tweenHand();
        levelBar.value = 0;
        // With 10 hurdles, hurrdleScore 4 puts the bar at 4 of 10.
        levelBar.maxValue = LeveleManager.numberOfHurrdle;
        timer = 0;
        lastupdate = Time.time;
    }

    // Update is called once per frame
    private void Update()
    {
        // The HUD refreshes only during play, so labels freeze once a level ends.
        if (GameManager.isGameStarted && !GameManager.levelCompleted && !GameManager.isLevelFaild)
        {
            score.text = GameManager.score.ToString();
            levelBar.value = GameManager.hurrdleScore;
        }
    }

    public void levelFaild()
    {

        Game_End(LeveleManager.currentLevel.ToString());

        losewindow.SetActive(true);
        // Best score is saved before score is zeroed below, or a new record would be lost.
        bestScorePrefSave();
        endHighScore.text = "High Score: " + GameManager.bestScore.ToString();
        endScore.text = "Score: " + GameManager.score.ToString();
        GameManager.score = 0;
    }

    private IEnumerator delay()
    {
        print("Game Over Coroutine");
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(0);
    }

    public void levelCompleted()
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "game",GameManager.score);
        // The level is logged and shown before the increment, so both report the level just
        // finished.
        Game_End_Levels(LeveleManager.currentLevel.ToString());

        levelCompletionText.text = LeveleManager.currentLevel.ToString();
        levelCompletionWindow.SetActive(true);
        bestScorePrefSave();
        LeveleManager.currentLevel += 1;
        LeveleManager.levelPrefSave();

        levelBar.value = levelBar.maxValue;
    }

    private IEnumerator delaylevelup()
    {
        yield return new WaitForSeconds(3f);

        SceneManager.LoadScene(0);
    }

    public void RestartPressed()
    {
        // Static, so this flag survives the scene reload that follows.
        restarted = true;
        SceneManager.LoadScene(0);
    }

    public void bestScorePrefSave()
    {
        // Only a strictly higher score is written: best 10 with score 12 stores 12, while score 10
        // writes nothing.
        if (GameManager.bestScore < GameManager.score)
        {
            GameManager.bestScore = GameManager.score;
            PlayerPrefs.SetInt("GateRusherbestScore", GameManager.bestScore);
        }
    }

    public void bestScorePrefLoad()
    {
        // With no saved key yet, the current score seeds both GameManager.bestScore and the stored
        // value.
        if (!PlayerPrefs.HasKey("GateRusherbestScore"))
        {
            GameManager.bestScore = GameManager.score;
            PlayerPrefs.SetInt("GateRusherbestScore", GameManager.bestScore);
        }
        else
        {
            GameManager.bestScore = PlayerPrefs.GetInt("GateRusherbestScore");
        }
    }

    public void SoundToggle()
    {
        // GetInt returns 0 for a missing key, so on first use sound counts as off and the first
        // press turns it on.
        if (PlayerPrefs.GetInt("Sound") == 1) // if on
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioManager.instance.MuteSounds();
            imgSound.sprite = soundOff;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
            AudioManager.instance.PlaySounds();
            imgSound.sprite = soundOn;
        }
    }

    private void tweenHand()
    {
        // Tweens to 1 over one second, then second tweens to -1; each completion starts the other,
        // so the hand swings indefinitely.
        handSlider.DOValue(1, 1).OnComplete(second);
    }

    private void second()
    {
        handSlider.DOValue(-1, 1).OnComplete(tweenHand);
    }

    public void startBtnHandler()
    {
        level_start(LeveleManager.currentLevel.ToString());
        gameHudWindow.SetActive(true);
        mainWindow.SetActive(false);
        GameManager.isGameStarted = true;
        // Calls any gameStarted method on the PoolManager's GameObject.
        pl.SendMessage("gameStarted");
    }

    public void OnDestroy()
    {
        // These flags are static, so clearing them here keeps a reloaded scene from starting
        // already ended.
        GameManager.levelCompleted = false;
        GameManager.isLevelFaild = false;
    }

    public void rateBtn()
    {
        Application.OpenURL("http://rate.example/app");
    }

    public void Game_End(string level)
    {
        // Each event is logged with value 1 and the level number under fb_level.
        var parameters = new Dictionary<string, object>();
        parameters["fb_level"] = level;
        FB.LogAppEvent("game end", 1, parameters);
    }

    public void Game_End_Levels(string level)
    {
        var parameters = new Dictionary<string, object>();
        parameters["fb_level"] = level;
        FB.LogAppEvent("level end", 1, parameters);
    }

    public void level_start(string level)
    {
        var parameters = new Dictionary<string, object>();
        parameters["fb_level"] = level;
        FB.LogAppEvent("level start", 1, parameters);
    }

    public void Game_Start()
    {
    }

}
