/*
 * Holds end-of-level state that other scripts reach through the static instance. Start reads the
 * saved level from PlayerPrefs, defaulting to 1, and fills the current and next level labels.
 * GameOver and GameWin show their menus and set GameEnd, which PlatformMove reads to stop moving
 * platforms. A win also saves Level + 1, so the next scene load starts one level higher. The
 * remaining methods reload scenes by name or open the more-games URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameObject GameOverMenu;
    public GameObject GameWinMenu;
    [HideInInspector]
    public bool GameEnd;
    public GameObject Confetti;

    [Header("More Games")] public string MoreGamesUrl;

    [Header("Level Indicator")] 
    public Text CurrentLevelText;
    public Text NextLevelText;
    public Slider LevelSlider;
    private int Level;

    public void Awake()
    {
        GameEnd = false;
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Level = PlayerPrefs.GetInt("Level", 1);
        CurrentLevelText.text = "" + Level;
        NextLevelText.text = "" + (Level + 1);
        GameOverMenu.SetActive(false);
        GameWinMenu.SetActive(false);
        GameEnd = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GameOver()
    {
        GameOverMenu.SetActive(true);
        GameEnd = true;
    }

    public void GameWin()
    {
        GameWinMenu.SetActive(true);
        // Only the saved value changes here. Level and the labels keep showing the current number
        // until the scene reloads.
        PlayerPrefs.SetInt("Level", (Level + 1));
        Confetti.SetActive(true);
        StartCoroutine(Stop());
    }

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(.3f);
        // After a win, GameEnd is set 0.3 s late, so platforms keep moving briefly. GameOver sets
        // it at once.
        GameEnd = true;
    }
    
    public void RestartLevel()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void GotoMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void LoadMoreGames()
    {
        Application.OpenURL(MoreGamesUrl);
    }
}
