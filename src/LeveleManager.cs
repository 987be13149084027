/*
 * Loads the saved level from PlayerPrefs on Start, creating the level, sound and gem keys with
 * defaults if they are missing. It then sets how many hurdles the level has. levelPrefSave writes
 * currentLevel back under the same key.
 */
using UnityEngine;

public class LeveleManager : MonoBehaviour
{
    public static int currentLevel;
    public static int numberOfHurrdle;
    public void Start()
    {
       levelPrefLoad();
        if(currentLevel == 1)
        {
           numberOfHurrdle=10;
        }
        else
        {
          // Level 1 gets 10 hurdles and later levels get level × 5. For example, level 3 gives 15
          // hurdles, and level 2 also gives 10.
          numberOfHurrdle= currentLevel*5;
        }
       
    }
    public static void levelPrefSave()
    {
        PlayerPrefs.SetInt("GateRusherLevel", currentLevel);
        print("level updated");
    }
    public void levelPrefLoad()
    {
        if (!PlayerPrefs.HasKey("GateRusherLevel"))
        {
            currentLevel = 1;
            PlayerPrefs.SetInt("GateRusherLevel", currentLevel);
        }
        else
        {
            
            currentLevel = PlayerPrefs.GetInt("GateRusherLevel");
            print("Level = " + currentLevel);
            // The level labels are updated only when a saved level already exists.
            UiManager.instance.currentLevel.text = currentLevel.ToString();
            UiManager.instance.nextLevel.text = (currentLevel + 1).ToString();
        }
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        if(!PlayerPrefs.HasKey("Gems"))
        {
            PlayerPrefs.SetInt("Gems", 0);
        }

    }
   
}
