// The start: does the host's part. It builds the Menu and GamePlay scenes from the game's own classes,
// with their fields set as the editor would, and plays the events typed one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string MoreGamesUrl = "https://store.example/developer/more-games";
    const string Events = "events: wait S, touch X, release, back, click B, hit T, leave, show";
    static GameObject touched;

    public static void Main(string[] args)
    {
        // Parsing and printing use the invariant culture, so "wait 0.2" reads as a fifth of a
        // second and figures print with a dot on any machine, which the tests' exact strings such
        // as "-3.00" depend on.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The first argument becomes the application identifier, and the default is used without
        // one; the tests start the program with different identifiers to check which analytics
        // channel is chosen.
        Application.identifier = args.Length > 0 ? args[0] : "com.example.bounce";
        // Scenes are only registered here, and LoadScene just records the name, so the first Frame
        // runs an empty frame, then builds the Menu at its end and wakes its scripts.
        Host.Scene("Menu", BuildMenu);
        Host.Scene("GamePlay", BuildGamePlay);
        SceneManager.LoadScene("Menu");
        Host.Frame();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Two empty words are appended so words[0] and words[1] always exist: "release" gives
            // ("release", ""), and a blank line gives ("", "") and falls through to the event
            // list. Any words after the second are ignored.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "" }).ToArray();
            // The second word is parsed once here, and only the touch and wait events use the
            // number.
            bool number = float.TryParse(words[1], out float value);
            // These are looked up again for every line because a scene load replaces the objects.
            // In the Menu scene no GameManager is found, so the restart and menu clicks fall
            // through to the event list.
            MenuManager menu = Find<MenuManager>();
            GameManager game = GameManager.instance;
            Bounce ball = Find<Bounce>();
            // What the event does before its frame; a click calls what that button of the scene now up calls.
            Action action = (words[0], words[1]) switch
            {
                ("touch", _) when number => () => Host.Finger(true, value),
                ("release", "") => () => Host.Finger(false, 0),
                ("back", "") => () => Host.KeyUp(KeyCode.Escape),
                ("click", "play") when menu => menu.LoadLevel,
                ("click", "share") when menu => menu.OnAndroidTextSharingClick,
                ("click", "moregames") when menu => menu.MoreGames,
                ("click", "restart") when game => game.RestartLevel,
                ("click", "menu") when game => game.GotoMenu,
                ("click", "moregames") when game => game.LoadMoreGames,
                ("hit", _) when ball && Touch(words[1], ball) => () => Host.Contact(ball.gameObject, touched, true),
                ("leave", "") when ball && touched is object => () => Host.Contact(ball.gameObject, touched, false),
                _ => null
            };
            // Wait runs round(S × 60) frames, so "wait 0.2" runs 12 frames and "wait 0" runs none.
            if (words[0] == "wait" && number)
            {
                Host.Run(value);
            }
            else if (words[0] == "show" && words[1] == "")
            {
                Show();
            }
            else if (action != null)
            {
                // Every other event runs exactly one frame after its action, so Update, due
                // coroutines, destruction and any scene load have happened before the next line is
                // read. Wait and show add no extra frame.
                action();
                Host.Frame();
            }
            else
            {
                // Unknown words, a missing or bad number, and a click with no matching manager in
                // the scene all end here.
                Console.WriteLine(Events);
            }
        }
    }

    // Finds the object tagged so that is nearest to the ball.
    static bool Touch(string tag, Bounce ball)
    {
        // Among the active objects with the tag, the one closest to the ball is remembered for a
        // later "leave". If there is none, touched becomes null and false is returned, so the hit
        // arm is skipped.
        Vector3 at = ball.transform.position;
        touched = Host.Objects().Where(o => o.CompareTag(tag)).OrderBy(o => (o.transform.position - at).magnitude).FirstOrDefault();
        return touched;
    }

    static void Show()
    {
        // Only active objects are listed, so the hidden panels' texts and the prefab pieces never
        // print.
        foreach (Text text in Host.Objects().Select(o => o.GetComponent<Text>()).Where(t => t))
        {
            Console.WriteLine("text " + text.gameObject.name + ": " + text.text);
        }
        GameManager game = GameManager.instance;
        if (game)
        {
            // Names each of the three hidden panels that is now active: after a win this gives "
            // win confetti", and with none active it prints " none".
            string up = (game.GameOverMenu.activeSelf ? " game-over" : "") + (game.GameWinMenu.activeSelf ? " win" : "") + (game.Confetti.activeSelf ? " confetti" : "");
            Console.WriteLine("up:" + (up == "" ? " none" : up));
            Console.WriteLine("slider " + game.LevelSlider.value.ToString("F1"));
        }
        LevelMaker maker = Find<LevelMaker>();
        if (maker)
        {
            Transform container = maker.Container.transform;
            // The first child, in the order pieces were parented to the container, is the one
            // reported as nearest.
            Transform nearest = container.childCount > 0 ? container.GetChild(0) : null;
            Console.WriteLine("container " + container.childCount + (nearest ? ", nearest z " + nearest.position.z.ToString("F2") + " number " + (Number(nearest) ?? "-") : ""));
        }
        Bounce ball = Find<Bounce>();
        if (ball)
        {
            // A found ball is taken to mean both shoes exist, because Find returns null and
            // .transform would then throw.
            Console.WriteLine("ball velocity " + ball.GetComponent<Rigidbody>().velocity + " jumpUp " + ball.jumpUp);
            Console.WriteLine("shoes left " + Find<LeftShoe>().transform.position.x.ToString("F2") + " right " + Find<RightShoe>().transform.position.x.ToString("F2"));
        }
    }

    /// <summary>
    /// Returns the first live component of type T on an active object, in object order, or null.
    /// </summary>
    static T Find<T>() where T : Component => Host.Objects().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c);

    /// <summary>
    /// Searches depth first for the first TextMesh under the piece: a plain platform holds it in a
    /// direct child, a split platform holds one under each mesh. When there is none it returns
    /// null, which Show prints as "-".
    /// </summary>
    static string Number(Transform piece)
    {
        TextMesh text = piece.GetComponent<TextMesh>();
        return text ? text.text : Enumerable.Range(0, piece.childCount).Select(i => Number(piece.GetChild(i))).FirstOrDefault(n => n != null);
    }

    static void BuildMenu()
    {
        // Each scene builds its own AudioManager, so what the tests see across scene changes
        // depends on how the AudioManager handles a second copy.
        AddAudioManager();
        Make("star").AddComponent<star>();
        MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.CurrentLevelText = Make("CurrentLevelText").AddComponent<Text>();
        menu.MoreGamesUrl = MoreGamesUrl;
    }

    static void BuildGamePlay()
    {
        AddAudioManager();
        // The camera is tagged MainCamera so Camera.main finds it, and its position is the origin
        // of every ScreenToWorldPoint projection.
        Make("Main Camera", null, "MainCamera", 0, -15, -10).AddComponent<Camera>();
        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.GameOverMenu = Hidden("GameOverMenu");
        game.GameWinMenu = Hidden("GameWinMenu");
        game.Confetti = Hidden("Confetti");
        game.CurrentLevelText = Make("CurrentLevelText").AddComponent<Text>();
        game.NextLevelText = Make("NextLevelText").AddComponent<Text>();
        game.LevelSlider = Make("LevelSlider").AddComponent<Slider>();
        // The level slider runs from 0 to 100, and the stub Slider clamps any value to that range.
        game.LevelSlider.maxValue = 100;
        game.MoreGamesUrl = MoreGamesUrl;

        // Prefabs sit under an inactive object, so they get no messages; Instantiate's copies do.
        Transform prefabs = Hidden("Prefabs").transform;
        // Each mesh's tag ("Platform" or "Complete") is what a "hit" event searches for, and each
        // Number child holds the TextMesh that Show reports.
        GameObject platform = Piece("Platform", prefabs);
        Numbered(platform.transform);
        Mesh(platform.transform, "Platform", 0);
        GameObject split = Piece("SplitPlatform", prefabs);
        Numbered(Mesh(split.transform, "Platform", 0.75f));
        Numbered(Mesh(split.transform, "Platform", -0.75f));
        GameObject complete = Piece("LevelComplete", prefabs);
        Make("Flag", complete.transform);
        Mesh(complete.transform, "Complete", 0);

        LevelMaker maker = Make("LevelMaker").AddComponent<LevelMaker>();
        maker._Platform = new GameObject[] { platform, split };
        maker.LevelComplete = complete;
        maker.Container = Make("Container");
        maker._color = new Material[] { new Material { name = "Red" }, new Material { name = "Blue" } };
        maker.LevelSlider = game.LevelSlider;

        // The ball starts at y -20 above a floor tagged Death at y -30. The shoes sit one unit to
        // each side with x bounds of -2 to -0.5 and 0.5 to 2, which the finger test's clamped
        // values come from.
        GameObject ball = Make("Ball", null, "Player", 0, -20, 0);
        ball.AddComponent<Rigidbody>();
        Bounce bounce = ball.AddComponent<Bounce>();
        bounce.speed = 500;
        bounce.Splat = Make("Splat", ball.transform).AddComponent<ParticleSystem>();
        Make("Floor", null, "Death", 0, -30, 0);
        LeftShoe left = Make("LeftShoe", null, "Untagged", -1, -21, -1).AddComponent<LeftShoe>();
        left.min = -2;
        left.max = -0.5f;
        RightShoe right = Make("RightShoe", null, "Untagged", 1, -21, -1).AddComponent<RightShoe>();
        right.min = 0.5f;
        right.max = 2;
    }

    static void AddAudioManager()
    {
        GameObject audio = Make("AudioManager");
        audio.AddComponent<AudioSource>();
        AudioManager manager = audio.AddComponent<AudioManager>();
        manager.Bounce = new AudioClip { name = "Bounce" };
        manager.GameOver = new AudioClip { name = "GameOver" };
        manager.GameWin = new AudioClip { name = "GameWin" };
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        // The tag is set before the parent so a copy made by Instantiate keeps it.
        GameObject gameObject = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so x, y and z are relative to the parent. In the
        // other order, the parent setter would keep the world position and shift the local one.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject Hidden(string name)
    {
        GameObject gameObject = Make(name);
        // An inactive object hides itself and all its children from Objects(), so their scripts
        // receive no messages.
        gameObject.SetActive(false);
        return gameObject;
    }

    static GameObject Piece(string name, Transform prefabs)
    {
        GameObject piece = Make(name, prefabs);
        // Every prefab gets a PlatformMove with speed 3, and Instantiate copies it along with the
        // piece.
        piece.AddComponent<PlatformMove>().speed = 3;
        return piece;
    }

    /// <summary>
    /// Returns the mesh's transform so Numbered can hang a number under it, as the split platform
    /// needs.
    /// </summary>
    static Transform Mesh(Transform parent, string tag, float x) => Make("Mesh", parent, tag, x).AddComponent<MeshRenderer>().transform;
    static void Numbered(Transform parent) => Make("Number", parent).AddComponent<TextMesh>();
}
