/*
 * Holds game-wide state in static fields (scores, flags, the current colour, ad counters) and
 * keeps one live instance. It also picks the round's colour palette and theme and decides which ad
 * to show. On enable, GameColorPicker builds colorsList from three indexes into GameColorList,
 * then onGameStarted colours the trails, particles and ball material with a random entry.
 * PoolManager calls nextWaveColorChoose and genrateNextWaveOfHurrdles through SendMessage. The
 * second of these raises the static event that PoolManager handles, and each chosen colour is
 * queued in levelsColorList for BallController to consume.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DynamicFogAndMist;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
   
    public static bool showAdsStatic;
    public static int adCount;
    public  static string url;
    public delegate void nextWaveOfhurrdles(GameManager gameManager);
    public static event nextWaveOfhurrdles OnnextWaveOfhurrdles;
    public  static bool isLevelUp;
    public static GameManager instance=null;
    public ParticleSystem confetti;
    public static int score, hurrdleScore;
    public static bool levelCompleted;
    public static bool isLevelFaild;
    public static int bestScore;
    public static bool isGameStarted;
    public static Color color;
    public  List<Color> levelsColorList = new List<Color>();
    public Material ballMaterial;
    public TrailRenderer leftTrail, RightTrail;
    public List<Theme> themes = new List<Theme>();
    public Material TunnelMat;
    public ParticleSystem trailParticle;
    [Header("Themes")]
    public Renderer tunnel;
    public ParticleSystem prSky;
    [Header("Ads")]
    public bool showAds;
    public GameObject adManager;
    public GameObject adCustom;
    public List<AdPair> adPairs = new List<AdPair>();
    UnityMonetization unityMonetization;
    void Awake()
    {
        // The first instance is kept. Any later instance destroys its whole GameObject. The static
        // fields live on across scene loads.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

    }

    private void OnEnable()
    {
       
        // GameColorPicker must run first, because onGameStarted reads colorsList at index 0 to 2.
        GameColorPicker();
        onGameStarted();
        isGameStarted = false;
        levelCompleted = false;
       
        
    }
    public Vector3 indexGameColorList;
    public List<Color> colorsList = new List<Color>();
    public  List<Color> GameColorList = new List<Color>();
   
    void onGameStarted()
    {
        
        // Integer Random.Range excludes the upper bound, so index is 0, 1 or 2.
        int index = Random.Range(0, 3);
          leftTrail.startColor = colorsList[index];
          RightTrail.startColor = colorsList[index];
        leftTrail.endColor = colorsList[index];
        RightTrail.endColor = colorsList[index];
        color = colorsList[index];
         trailParticle.startColor = colorsList[index];
        var c = trailParticle.colorOverLifetime;
        Gradient g = new Gradient();
        g.SetKeys(new GradientColorKey[] { new GradientColorKey(colorsList[index], 0.0f), new GradientColorKey(colorsList[index], 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
        c.color = g;

        ballMaterial.SetColor("_EmissionColor",color);
    }
    void Start()
    {
        // Copies the Inspector setting into a static field so ShowAdvertisement reads it.
        showAdsStatic = showAds;
        unityMonetization = adManager.GetComponent<UnityMonetization>();
        int t = Random.Range(0, themes.Count);
        tunnel.material = themes[t].tunnelMaterial;
        DynamicFog.instance.color = themes[t].color;
        DynamicFog.instance.color2 = themes[t].color2;
      // An ad is shown only after a restart, and the flag is cleared first so it fires once per
      // restart.
      if( UiManager.restarted)
        {
            UiManager.restarted = false;
            ShowAdvertisement();
        }
        

    }
    public void nextWaveColorChoose()
    {
        int r = Random.Range(0, 3);
      
        // The new colour becomes the static color. Hurdles read it in OnEnable, and PoolManager
        // tints the colour gate with it.
        color = colorsList[r];

        levelsColorList.Add(color);
    }
    void genrateNextWaveOfHurrdles()
    {
        if (this != null)
        {
            OnnextWaveOfhurrdles(this);
        }
        
    }

    void fogColorSetter()
    {
        
    }
    void tunnelColorSetter()
    {
        
    }
   
    void GameColorPicker()
    {
        if (GameColorList.Count >= 3)
        {
            // Convert.ToInt32 rounds each float component to the nearest integer, so (0, 1, 2)
            // selects GameColorList entries 0, 1 and 2.
            colorsList.Add(GameColorList[System.Convert.ToInt32(indexGameColorList.x)]);
            colorsList.Add(GameColorList[System.Convert.ToInt32(indexGameColorList.y)]);
            colorsList.Add(GameColorList[System.Convert.ToInt32(indexGameColorList.z)]);

        }
       
    }
    /// <summary>
    /// Each call that passes the showAds check increments adCount and picks a random ad image and
    /// URL, even if a different ad ends up showing. After a level up, the monetization ad always
    /// shows. Otherwise, counts 1 and 2 show the custom ad, 3 and 4 show the interstitial, and 5
    /// shows the monetization ad and resets the count, so the pattern repeats every five calls.
    /// </summary>
    public void ShowAdvertisement()
    {
        if (showAdsStatic)
        {
            adCount++;
           
            int r = Random.Range(0, adPairs.Count);
            adCustom.transform.GetChild(0).GetComponent<Image>().sprite = adPairs[r].adImage;
            url = adPairs[r].adPath;
            if (isLevelUp)
            {
                unityMonetization.ShowAd();
                isLevelUp = false;
            }
            else
            {
                if(adCount >= 5)
                {
                    adCount = 0;
                    unityMonetization.ShowAd();
                }
                else if (adCount == 3 || adCount == 4)
                {
                    AdManager.instance.ShowInterstitialAd();
                    Debug.Log("admob interstitial Ad");
                }
                else 
                {
                    adCustom.SetActive(true);
                }
               
                    

            }

            
        }

       
    }
}
