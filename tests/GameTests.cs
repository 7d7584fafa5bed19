/*
 * Runs the built example as a separate process for each test, writes the events to its standard
 * input, and checks the printed lines with regular expressions. Because each Run starts a fresh
 * process, no level progress or scene state carries from one test to the next. Most checks collect
 * one captured group from every matching line and compare the sequence.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class GameTests
{
    // Runs the example with the identifier and events; returns what it prints to standard output.
    static string Run(string identifier, params string[] events)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + identifier)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using Process process = Process.Start(start);
        // Standard error is read and thrown away in the background, so Debug.Log output cannot
        // fill that pipe and stall the child.
        process.BeginErrorReadLine();
        process.StandardInput.Write(string.Join("\n", events) + "\n");
        // Closing the input makes the child's ReadLine return null, which ends its loop and lets
        // it exit. Output is read to the end before waiting for the exit, so a full output pipe
        // cannot stall both processes.
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    static string Play(params string[] events) => Run("com.example.bounce", events);

    /// <summary>
    /// Returns group 1 of every match, in the order they occur in the output.
    /// </summary>
    static string[] All(string output, string pattern) => Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void MenuShowsTheSavedLevel()
    {
        // Winning level 1 and going back to the menu changes the menu's level text from its level
        // 1 value to its level 2 value.
        string output = Play("show", "click play", "hit Complete", "click menu", "show");
        Assert.Equal(new[] { "关卡 1", "关卡 2" }, All(output, "text CurrentLevelText: (.*)\n"));
    }

    [Fact]
    public void PlayLoadsGamePlay()
    {
        string output = Play("click play", "show");
        Assert.Contains("text CurrentLevelText: 1\ntext NextLevelText: 2\nup: none\n", output);
        Assert.DoesNotContain("关卡", output);
    }

    [Fact]
    public void LevelIsBuiltByTier()
    {
        // Starts with play and show, then runs 99 win-and-restart pairs with a show after wins 4,
        // 14, 49 and 99, giving five container counts: one before any win and one after each of
        // those four wins.
        string[] events = Enumerable.Range(1, 99)
            .SelectMany(won => new[] { "hit Complete", "click restart" }.Concat(new[] { 4, 14, 49, 99 }.Contains(won) ? new[] { "show" } : new string[0]))
            .Prepend("show").Prepend("click play").ToArray();
        Assert.Equal(new[] { "11", "17", "23", "41", "61" }, All(Play(events), "container (\\d+)"));
    }

    [Fact]
    public void PlatformsComeOnUntilTheGameEnds()
    {
        // After a death, the first piece stops where it was a second into play (z -3.00) and stays
        // there a second later.
        string[] death = All(Play("click play", "show", "wait 1", "show", "hit Death", "show", "wait 1", "show"), "nearest z (\\S+)");
        Assert.Equal(new[] { "0.00", "-3.00", "-3.00", "-3.00" }, death);
        // After a win the pieces keep moving for a while, then stand still between the last two
        // reports.
        string[] win = All(Play("click play", "hit Complete", "show", "wait 0.2", "show", "wait 0.5", "show", "wait 0.5", "show"), "nearest z (\\S+)");
        Assert.True(float.Parse(win[1]) < float.Parse(win[0]));
        Assert.True(float.Parse(win[2]) < float.Parse(win[1]));
        Assert.Equal(win[2], win[3]);
    }

    [Fact]
    public void FingerMovesTheShoesWithinTheirBounds()
    {
        // Touching again at 810 after a release gives the same positions as the first touch, and
        // 1080 and 0 land exactly on the shoes' bounds.
        string output = Play("click play", "touch 810", "show", "touch 1080", "show", "touch 0", "show", "release", "touch 810", "show");
        Assert.Equal(new[] { "left -1.62 right 1.62", "left -2.00 right 2.00", "left -0.50 right 0.50", "left -1.62 right 1.62" }, All(output, "shoes (.*)\n"));
    }

    [Fact]
    public void BounceLiftsTheBallAndRemovesThePlatform()
    {
        string output = Play("click play", "hit Platform", "wait 0.1", "show", "wait 0.5", "show", "leave", "show");
        Assert.Contains("[sound] Bounce\n[haptic] Selection\n[particles] Splat\n", output);
        // The ball's velocity reads (0, 10, 0) in all three reports, while jumpUp stays true until
        // the contact with the platform ends.
        Assert.Equal(new[] { "True", "True", "False" }, All(output, "ball velocity \\(0.00, 10.00, 0.00\\) jumpUp (\\w+)"));
        Assert.Equal(new[] { "11", "10", "10" }, All(output, "container (\\d+)"));
        string[] slider = All(output, "slider (\\S+)");
        Assert.Equal("0.0", slider[0]);
        Assert.True(float.Parse(slider[1]) > 0);
    }

    [Fact]
    public void DeathEndsTheRun()
    {
        // The second "hit Death" prints the event list right after the game-over sound, so the
        // first death already left nothing for a second hit to reach.
        string output = Play("click play", "hit Death", "hit Death", "show");
        Assert.Contains("[sound] GameOver\nevents:", output);
        Assert.Contains("up: game-over\n", output);
    }

    [Fact]
    public void WinShowsTheWinMenuAndRestartPlaysTheNextLevel()
    {
        string output = Play("click play", "hit Complete", "show", "click restart", "show");
        Assert.Contains("[sound] GameWin\n", output);
        Assert.Equal(new[] { "win confetti", "none" }, All(output, "up: (.*)\n"));
        Assert.Equal(new[] { "1", "2" }, All(output, "text CurrentLevelText: (.*)\n"));
    }

    [Fact]
    public void MoreGamesOpensTheUrlFromMenuAndGame()
    {
        Assert.Equal(2, All(Play("click moregames", "click play", "click moregames"), "(\\[url\\] https://store.example/developer/more-games\n)").Length);
    }

    [Fact]
    public void ShareSendsATextIntentThroughAChooser()
    {
        string intent = "[android] android.content.Intent.";
        Assert.Contains(intent + "setAction(android.content.Intent.ACTION_SEND)\n" + intent + "setType(text/plain)\n"
            + intent + "putExtra(android.content.Intent.EXTRA_SUBJECT, Install this amazing Game)\n"
            + intent + "putExtra(android.content.Intent.EXTRA_TEXT, https://store.example/downloads/bounce-game/)\n"
            + intent + "createChooser(android.content.Intent, Share Via)\n"
            + "[android] com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser)\n", Play("click share"));
    }

    [Fact]
    public void BackKeyQuitsThroughTheCurrentActivity()
    {
        Assert.Contains("[android] com.unity3d.player.UnityPlayer.currentActivity.QuitGame()\n", Play("back"));
    }

    [Fact]
    public void SoundManagerIsKeptAcrossScenes()
    {
        // Playing, going back to the menu and playing again still yields a single bounce sound for
        // one hit.
        Assert.Single(All(Play("click play", "click menu", "click play", "hit Platform"), "(\\[sound\\] Bounce)"));
    }

    [Theory]
    [InlineData("com.nearme.gamecenter.bounce", "oppo")]
    [InlineData("com.mi.bounce", "xiaomi")]
    [InlineData("com.jinli.bounce", "jinli")]
    [InlineData("com.vivo.bounce", "vivo")]
    [InlineData("com.mz.bounce", "meizu")]
    [InlineData("com.example.bounce", "huawei")]
    public void AnalyticsStartsOnceWithTheChannel(string identifier, string channel)
    {
        // Each identifier picks one channel, and the analytics start is printed exactly once
        // across two scene loads.
        string output = Run(identifier, "click play", "click menu");
        Assert.Equal(new[] { channel }, All(output, "\\[umeng\\] start YOUR_UMENG_APP_KEY (\\w+)"));
    }
}
