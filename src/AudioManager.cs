/*
 * Keeps one persistent sound player that other scripts reach through the static instance to play
 * the bounce, win and game-over clips as one-shots on this object's AudioSource.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioClip Bounce;
    public AudioClip GameOver;
    public AudioClip GameWin;

    AudioSource _audio;

    public void Awake()
    {
        // A duplicate is marked persistent here too, just before the check below destroys it.
        DontDestroyOnLoad(this.gameObject);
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
    public void Start()
    {
        // _audio is set only here, so the sound methods must not be called before Start has run.
        _audio = GetComponent<AudioSource>();
    }

    public void BounceSound()
    {
        _audio.PlayOneShot(Bounce);
    }
    
    public void GameWinSound()
    {
        _audio.PlayOneShot(GameWin);
    }

    public void GameOverSound()
    {
        _audio.PlayOneShot(GameOver);
    }
}
