/*
 * Runs the SDK demo scene and the ad test scene through Play's commands and checks the lines they
 * print: toasts, ad shown lines, scene loads and the SDK start line. Where several lines are
 * asserted as one string joined by newlines, their order is part of the check. IAds.noFill makes
 * ad loads fail, and Play.Start sets it back to false, so a test sets it only after Start.
 */
using com.obvofen.m;
using Xunit;
using static Play;

public class SdkTests
{
    /// <summary>
    /// Prefix of the toast printed when an ad loads; the placement name follows it.
    /// </summary>
    const string Loaded = "toast: HandleAdLoaded event received with param = ";

    [Fact]
    public void TheDemoMenuStartsTheSdkOncePlayLoadsTheGameAndEscapeQuits()
    {
        Start("demo");
        var printed = Run("wait 1");
        Start("demo");
        printed += Run("wait 1");
        // Both loads of the demo write into the collected output, and equal first and last
        // positions mean the start line was not printed twice.
        Assert.True(printed.IndexOf("SDK started: test_sdk") == printed.LastIndexOf("SDK started: test_sdk"));
        Assert.Contains("scene game", Run("click Play"));
        Start("demo");
        Assert.Contains("quit", Run("wait 1", "key Escape"));
    }

    [Fact]
    public void PlayGameLoadsAndShows()
    {
        Start("game");
        var printed = Run("wait 1", "click TH1", "wait 3");
        // The joined string requires this order: loaded, then shown, then dismissed.
        Assert.Contains(Loaded + "play_game\nad shown: play_game\ntoast: HandleAdDismissed event received with param = play_game", printed);
    }

    [Fact]
    public void BackToMenuShowsItsMarkerUntilLoadedAndDismissalGoesToDemo()
    {
        Start("game");
        Run("wait 1", "click LoadTH2");
        var marker = Active("LoadingTH2");
        // The loading marker is active right after the load click and hidden once the ad has
        // loaded.
        Assert.Single(marker);
        Assert.Contains(Loaded + "back_to_menu", Run("wait 1"));
        Assert.False(marker[0].activeSelf);
        Assert.Contains("ad shown: back_to_menu", Run("click ShowTH2"));
        // Two waits after the ad is shown, its dismissal loads the demo scene.
        Assert.Contains("scene demo", Run("wait 2"));
        Start("game");
        var printed = Run("wait 1", "click ShowTH2");
        // Without a load first, ShowTH2 shows no ad and goes straight to the demo.
        Assert.DoesNotContain("ad shown", printed);
        Assert.Contains("scene demo", printed);
    }

    [Fact]
    public void GameOverShowsAPreloadedAdOrThePopupAndReloadsEitherWay()
    {
        Start("game");
        Run("wait 1", "click LoadTH3");
        var marker = Active("LoadingTH3");
        Assert.Single(marker);
        Run("wait 1");
        Assert.False(marker[0].activeSelf);
        Assert.Contains("ad shown: game_over", Run("click ShowTH3"));
        // With a preloaded ad, the popup, the dismissal and a fresh load follow in that order.
        Assert.Contains("toast: Show popup Game Over\ntoast: HandleAdDismissed event received with param = game_over\n" + Loaded + "game_over", Run("wait 3"));
        Start("game");
        var printed = Run("wait 1", "click ShowTH3", "wait 1");
        // Without a preload, the popup comes first and a load follows, with no ad shown.
        Assert.Contains("toast: Show popup Game Over\n" + Loaded + "game_over", printed);
        Assert.DoesNotContain("ad shown", printed);
    }

    [Fact]
    public void LoadErrorsGoBackToDemoOrShowThePopupAndReload()
    {
        Start("game");
        // Set after Start, since Start sets noFill back to false.
        IAds.noFill = true;
        var printed = Run("wait 1", "click LoadTH3", "wait 1");
        Assert.Contains("toast: Show popup Game Over\ntoast: HandleAdFailed event received with param = game_over", printed);
        printed = Run("click LoadTH2", "wait 1");
        Assert.Contains("HandleAdFailed event received with param = back_to_menu", printed);
        // A failed back_to_menu load sends the game to the demo scene.
        Assert.Contains("scene demo", printed);
        Start("game");
        Assert.Contains("scene demo", Run("wait 1", "key Escape"));
    }
}
