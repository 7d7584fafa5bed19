/*
 * Keeps a single persistent instance of this component across scene loads and, on its first start,
 * picks a channel string from the application identifier and starts Umeng analytics with it. The
 * static flag means analytics is set up only once per process.
 */
using UnityEngine;

public class star : MonoBehaviour
{
    public static star instance = null;
    private static bool started = false;
    private string Channel;
	void Awake()
	{
        // A later copy destroys its own object at once, so only the first instance survives scene
        // changes.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
    void Start()
    {
        if (!started)
        {
            Debug.Log("application=" + Application.identifier);
            // Checks run in order and the first match wins, so an identifier containing "mi" never
            // reaches the later checks. Any identifier that matches none of them gets the final
            // default channel.
            if (Application.identifier.Contains("nearme.gamecenter"))
            {
                Channel = "oppo";
            }
            else if (Application.identifier.Contains("mi"))
            {
                Channel = "xiaomi";
            }
            else if (Application.identifier.Contains("jinli"))
            {
                Channel = "jinli";
            }
            else if (Application.identifier.Contains("vivo"))
            {
                Channel = "vivo";
            }
            else if (Application.identifier.Contains("mz"))
            {
                Channel = "meizu";
            }
            else {
                Channel = "huawei";
            }
            if (!started)
            {
                Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", Channel);
                Umeng.Analytics.EnableActivityDurationTrack(false);
                // The flag is static, so it stays set for the whole process.
                started = true;
            }
        }
    }
}
