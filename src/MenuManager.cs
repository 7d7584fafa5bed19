/*
 * Runs the main menu. It shows the saved level, loads the gameplay scene and opens the more-games
 * URL. On Android it shares a text through the system chooser. Pressing Escape calls a QuitGame
 * method on the current Unity activity through the Android Java bridge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public string MoreGamesUrl;
    public Text CurrentLevelText;
    private int CurrentLevel;
    public string ShareText = "Install this amazing Game";
    public string ShareLink = "https://store.example/downloads/bounce-game/";
    
    // Start is called before the first frame update
    void Start()
    {
        // The default of 1 applies when no level has been saved yet, the same default GameManager
        // and LevelMaker use.
        CurrentLevel = PlayerPrefs.GetInt("Level", 1);
        CurrentLevelText.text = "关卡 " + CurrentLevel;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // QuitGame is looked up by name on the running activity, so these calls work only in
            // the Android runtime.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("QuitGame");
        }
    }

    public void LoadLevel()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void Share()
    {
    }

    public void MoreGames()
    {
        Application.OpenURL(MoreGamesUrl);
    }

    public void OnAndroidTextSharingClick()
    {
        StartCoroutine(ShareAndroidText());
    }

    private IEnumerator ShareAndroidText()
    {
        // The intent is built only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // The intent is typed as plain text and carries ShareText as its subject and ShareLink as
        // its body.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), ShareText);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareLink);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // The intent is wrapped in a chooser titled "Share Via" so the user picks the target app
        // before the activity starts.
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    public void OniOSTextSharingClick()
    {        
    }
}
