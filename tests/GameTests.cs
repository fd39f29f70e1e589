/*
 * Plays the game through Play's text commands and checks the lines it prints along with static
 * fields of the game's scripts, the pool and the ad classes. Most tests begin with NewGame, which
 * goes from Splash to a player standing on the first platform. They then use JumpOnto, which
 * places the player's holder above a platform during a slam instead of steering it there. Static
 * state such as PlayerPrefs, Advertisement.isInitialized and AudioListener.spectrum outlives a
 * test, and Play.Start resets only part of it. So the tests run one at a time, and some set such
 * values themselves before use.
 */
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void SplashInitializesAdsStartsTheSdkAndLoadsHome()
    {
        // Play.Start leaves isInitialized as an earlier test set it, so it is cleared here.
        // IsReady after the first wait then shows that the splash itself initialised ads.
        Advertisement.isInitialized = false;
        Start("Splash");
        var printed = Run("wait 5");
        Assert.True(Advertisement.IsReady());
        Assert.Contains("SDK started: jump_app", printed);
        // Home must not load within the first wait but must load during the next two, and the SDK
        // start line must not print a second time.
        Assert.DoesNotContain("scene Home", printed);
        printed = Run("wait 1", "wait 60");
        Assert.Contains("scene Home", printed);
        Assert.DoesNotContain("SDK started", printed);
        // The SDK object is still active after the scene change to Home.
        Assert.True(SDKManager.instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void HomePlaysMusicATapStartsTheGameAndEscapeQuits()
    {
        Start("Home");
        Assert.Contains("scene PlayGame", Run("wait 1", "tap"));
        Assert.True(AudioControl.Instance.gameObject.activeInHierarchy);
        Run("key Escape", "wait 1");
        // After Escape from the game scene and one more frame, exactly one AudioControl is active,
        // so returning to Home does not leave a second music object running.
        Assert.Single(Active("AudioControl"));
        // Home is loaded again so that Escape is pressed on Home itself, where it sets
        // Application.quitting.
        Start("Home");
        Run("key Escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void ANewGameHasTwoPlatformsSizedByLevelAndAnAirbornePlayer()
    {
        Start("Home");
        var printed = Run("tap", "wait 1");
        Assert.Contains("label Score: 0", printed);
        Assert.Equal(PlayerControl.status.jump, Player._stt);
        Assert.Null(Holder.parent);
        // Heights are rounded to one decimal and sorted, so the order FindGameObjectsWithTag
        // returns does not matter: -1.4 is the lower platform and 0.9 the upper.
        Assert.Equal(new[] { -1.4f, 0.9f }, Grounds.Select(g => (float)Math.Round(g.transform.position.y, 1)).OrderBy(y => y));
        // 1.5 is the width at level 0, matching 1.5 - 0.16 * level checked in the score theory
        // below.
        Assert.All(Grounds, g => Assert.Equal(1.5f, g.transform.localScale.x));
        Assert.Contains("sound jumpdown", Run("wait 30"));
        // Once the landing sound plays, the holder is parented to the platform under the player,
        // so it rides that platform.
        Assert.Equal(Current.transform, Holder.parent);
    }

    [Fact]
    public void ATapInTheAirSlamsAndFreezesTimeForEightFrames()
    {
        Start("Home");
        Run("tap", "wait 1");
        var printed = Run("tap");
        Assert.Contains("sound OnGround", printed);
        // The slam sets a fixed downward speed of -15, and exactly one circle effect is active.
        Assert.Equal(-15, Player._rig.velocity.y);
        Assert.Single(Active("circle"));
        // timeScale is still 0 after the tap's frame and six waits; one more frame restores it to
        // 1.
        Run("wait 6");
        Assert.Equal(0, Time.timeScale);
        Run("wait 1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LandingOnTheTargetScoresAndLandingAgainOnAMovingOneLowersBoth()
    {
        NewGame();
        // A settled player on a still platform prints nothing in a frame, so the output checked
        // later comes only from the jumps.
        Assert.Equal("", Run("wait 1"));
        var first = Current;
        var target = Target;
        var printed = JumpOnto(target);
        Assert.Contains("label Score: 1", printed);
        Assert.Contains("sound jumpdown", printed);
        Assert.Equal(target, Current);
        Run("wait 10");
        // Ten frames after leaving it, the first platform has been deactivated.
        Assert.False(first.gameObject.activeSelf);
        var next = Target;
        // The new target platform appears between heights 0.6 and 0.9.
        Assert.InRange(next.transform.position.y, 0.6f, 0.9f);

        // side is the sign opposite the target's x, so dx = side * 0.87 drops the player on the
        // half nearer the centre. For example, a target at x 1.2 gives side -1 and dx -0.87.
        float side = -Mathf.Sign(target.transform.position.x);
        printed = JumpOnto(target, side * 0.87f);
        // No label is printed, so landing again on the platform already stood on does not score.
        Assert.DoesNotContain("label", printed);
        Assert.Equal(-2.2f, target._checkPosY, 3);
        Assert.Equal(0.1f, next._checkPosY, 3);
        // The holder ends 0.8375 from the platform's centre on the chosen side, not at the 0.87 it
        // was dropped at.
        Assert.Equal(side * 0.8375f, Holder.position.x - target.transform.position.x, 3);
    }

    [Fact]
    public void LandingAgainOnTheIdleFirstPlatformLowersNothing()
    {
        NewGame();
        JumpOnto(Current);
        Assert.Equal(0, PlayerControl.score);
        // Every stop height stays above -1, whereas the lowered stop in the previous test was
        // -2.2, so nothing was lowered.
        Assert.All(Grounds, g => Assert.True(g._checkPosY > -1));
    }

    [Fact]
    public void ATapOnTheGroundJumpsWithRandomSidewaysSpeed()
    {
        NewGame();
        Assert.Contains("sound jump", Run("tap"));
        Assert.Equal(PlayerControl.status.jump, Player._stt);
        Assert.Null(Holder.parent);
        // The sideways speed is random within -3..3, and the upward speed lies in 10..11.
        Assert.InRange(Player._rig.velocity.x, -3, 3);
        Assert.InRange(Player._rig.velocity.y, 10, 11);
    }

    [Fact]
    public void PlatformsMoveSidewaysTurnAtTheBordersAndFallToTheirStops()
    {
        NewGame();
        var target = Target;
        // The target is placed past each border, at x 2.2 and then -2.2. After 30 frames, an |x|
        // between 1.4 and 2.1 shows it turned back inward.
        foreach (var x in new[] { 2.2f, -2.2f })
        {
            target.transform.position = new Vector3(x, 0.9f, 0);
            Run("wait 30");
            Assert.InRange(Math.Abs(target.transform.position.x), 1.4f, 2.1f);
        }
        // The material is read before the jump; Renderer.material is created once and then kept,
        // so the offset check after the jump reads the same object.
        var background = Active("ScrollBg")[0].GetComponent<Renderer>().material;
        JumpOnto(target);
        Assert.InRange(Target.transform.position.y, 0.6f, 0.9f);
        // After the landing, the new target sits at 0.6..0.9 and the platform landed on has fallen
        // to -1.8..-1.4.
        Assert.InRange(target.transform.position.y, -1.8f, -1.4f);
        Assert.NotEqual(0, background.mainTextureOffset.y);
        float y = target.transform.position.y;
        Run("wait 60");
        // Sixty frames later that platform has dropped exactly 0.1 more, to its stop.
        Assert.Equal(y - 0.1f, target.transform.position.y, 3);
    }

    [Fact]
    public void ThePowerUpScoresFallingGroundsThenAFreshPairEndsOnTheNextLanding()
    {
        NewGame();
        // A zero counter before the landing is what puts the item on the next platform. After the
        // landing, the counter must be back in the range 15..29.
        GameManage._checkItem = 0;
        JumpOnto(Target);
        var item = Target;
        Assert.True(item._itemObject.activeSelf);
        Assert.InRange(GameManage._checkItem, 15, 29);
        Run("wait 30");
        var printed = JumpOnto(item);
        GameManage._checkItem = 1000;
        Assert.Contains("sound itemstart", printed);
        Assert.False(item.gameObject.activeSelf);
        // Right after the pickup the player is in the wait state; QuadItem is shown within 20 more
        // frames.
        Assert.Equal(PlayerControl.status.wait, Player._stt);
        printed += Run("wait 20");
        Assert.True(Player.QuadItem.activeSelf);
        printed += Run("wait 300");
        // The tail is taken from the first hit sound; if none was printed, IndexOf gives -1,
        // Substring throws and the test fails.
        var end = printed.Substring(printed.IndexOf("sound hit"));
        Assert.Contains("label Score: 5", printed);
        Assert.Contains("sound jumpdown", end);
        // After the hit there is a landing sound but no label, so the landing that ends the
        // power-up does not score.
        Assert.DoesNotContain("label", end);
        Assert.Equal(PlayerControl.status.idle, Player._stt);
        Assert.Equal(2, Grounds.Length);
        Assert.InRange(Target.transform.position.y, 0.3f, 0.9f);
        Assert.False(Player.QuadItem.activeSelf);
        // The item's first child has been given spin about x.
        Assert.NotEqual(0f, item._itemObject.transform.children[0].GetComponent<Rigidbody>().angularVelocity.x);
    }

    [Theory]
    [InlineData(PlayerControl.status.jump, 5, false)]
    [InlineData(PlayerControl.status.item, 0, false)]
    [InlineData(PlayerControl.status.wait, 0, false)]
    [InlineData(PlayerControl.status.jump, 0, true)]
    public void TheItemIsPickedUpOnlyWhenNotRisingAndNotInThePowerUp(PlayerControl.status state, float rise, bool picked)
    {
        NewGame();
        GameManage._checkItem = 0;
        JumpOnto(Target);
        Run("wait 30");
        Player._stt = state;
        // Making the player's box a trigger turns the overlap with the item into OnTriggerStay2D
        // messages instead of a push-out. The state and rising speed set here then decide the
        // pickup: rows 1 to 3 refuse it and only the last row picks it up.
        Player._box.isTrigger = true;
        Player._rig.velocity = new Vector2(0, rise);
        Holder.position = Target._itemObject.transform.position;
        Assert.Equal(picked, Run("wait 1").Contains("sound itemstart"));
    }

    [Fact]
    public void HittingABorderShakesTheCamera()
    {
        NewGame();
        Run("tap");
        Holder.position = new Vector3(2.5f, 0, 0);
        // At x 2.5 and 20 units per second to the right, one frame is enough to reach the border.
        Player._rig.velocity = new Vector2(20, 0);
        var printed = Run("wait 1");
        Assert.Contains("sound Border", printed);
        Assert.Single(Active("effShape"));
        // A nonzero camera x after the hit shows the shake.
        Assert.NotEqual(0f, cameraControl.Instace.transform.position.x);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(5, 5)]
    public void LeavingTheViewShowsGameOverAndKeepsTheBestScoreOnlyWhenBeaten(int best, int kept)
    {
        NewGame();
        PlayerPrefs.SetInt("best", best);
        JumpOnto(Target);
        // Moving the holder to y -7, far below the platforms, makes the player leave the view,
        // which ends the game.
        Holder.position = new Vector3(0, -7, 0);
        var printed = Run("wait 1");
        Assert.True(Player.PanelOver.activeSelf);
        Assert.False(Player.PanelPlay.activeSelf);
        Assert.Contains("label OverScore: 1", printed);
        // With best 0, the score of 1 beats it and 1 is stored; with best 5, the stored value
        // stays 5.
        Assert.Contains("label Best: " + kept, printed);
        Assert.Equal(kept, PlayerPrefs.GetInt("best"));
        Run("wait 70");
        // After 70 frames the game over panel has slid to y 0.
        Assert.Equal(0, Player.PanelOver.transform.position.y, 2);
        Assert.Single(Active("effdie")[0].transform.children, t => t.gameObject.activeSelf && t.gameObject.name.StartsWith("piece"));
        // Exactly one active piece child remains, and the effect's first child is inactive.
        Assert.False(Active("effdie")[0].transform.children[0].gameObject.activeSelf);
    }

    [Theory]
    [InlineData(0, true, true)]
    [InlineData(1, true, false)]
    [InlineData(0, false, false)]
    public void TheAdsButtonShowsOnlyWithNoReviveUsedAndAnAdReady(int revives, bool ready, bool shown)
    {
        NewGame();
        // counths counts revives already used; only the row with 0 used and an ad ready shows the
        // Ads button.
        GameManage.counths = revives;
        Advertisement.isInitialized = ready;
        Holder.position = new Vector3(0, -7, 0);
        Run("wait 1");
        Assert.Equal(shown, Active("Ads").Length == 1);
        // Restored because Play.Start does not reset isInitialized.
        Advertisement.isInitialized = true;
    }

    [Theory]
    [InlineData(ShowResult.Finished)]
    [InlineData(ShowResult.Skipped)]
    public void ReviveResumesThroughThePowerUpOnlyWhenTheAdFinished(ShowResult result)
    {
        NewGame();
        Holder.position = new Vector3(0, -7, 0);
        Run("wait 1");
        // Set after Start, which resets result to Finished.
        Advertisement.result = result;
        var printed = Run("click Ads");
        Assert.Contains("ad rewardedVideo: " + result, printed);
        bool finished = result == ShowResult.Finished;
        Assert.Equal(finished, printed.Contains("sound itemstart"));
        // A finished ad resumes through the power-up start sound; a skipped one loads Home
        // instead.
        Assert.Equal(!finished, printed.Contains("scene Home"));
        if (!finished) return;
        // The used revive is counted, so by the ads button theory above the button stays hidden at
        // the next game over.
        Assert.Equal(1, GameManage.counths);
        Assert.False(Player.PanelOver.activeSelf);
        Assert.True(Player.PanelPlay.activeSelf);
        Assert.Equal(PlayerControl.status.wait, Player._stt);
    }

    [Fact]
    public void GameOverButtonsAndEscape()
    {
        NewGame();
        Holder.position = new Vector3(0, -7, 0);
        Run("wait 1");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.musical.gamepro2016", Run("click Rate"));
        Assert.Contains("scene PlayGame", Run("click Replay", "wait 1"));
        Holder.position = new Vector3(0, -7, 0);
        Run("wait 1");
        var printed = Run("click Home");
        // One joined string checks the order: all sounds stop, then sound 1 plays, then Home
        // loads.
        Assert.Contains("sound stop all\nsound 1\nscene Home", printed);
        Run("tap", "wait 1");
        Assert.Contains("scene Home", Run("key Escape"));
    }

    [Theory]
    [InlineData(6, 1)]
    [InlineData(89, 5)]
    [InlineData(90, 6)]
    [InlineData(200, 9)]
    public void TheScoreSetsTheLevelAndTheLevelThePlatformWidth(int score, int level)
    {
        NewGame();
        // Starting one below the score makes the landing produce exactly that score.
        PlayerControl.score = score - 1;
        Assert.Contains("label Score: " + score, JumpOnto(Target));
        Assert.Equal(level, GameManage.level);
        // For level 1 the width is 1.5 - 0.16 = 1.34; for level 5 it is 1.5 - 0.8 = 0.7.
        if (level < 6) Assert.Equal(1.5f - 0.16f * level, Target.transform.localScale.x, 3);
    }

    [Fact]
    public void AudioBarsFollowTheSpectrum()
    {
        NewGame();
        // The spectrum is set to 0, 0.1, …, 0.9 for one frame and cleared again, because it is
        // static and would otherwise reach later tests.
        AudioListener.spectrum = Enumerable.Range(0, 10).Select(i => i / 10f).ToArray();
        Run("wait 1");
        AudioListener.spectrum = new float[0];
        var bars = Active("AudioBg")[0].GetComponent<AudioBgControl>();
        // Bar heights are compared after rounding to two decimals.
        Assert.Equal(new[] { 2.8f, 3.6f, 4.4f, 6f, 6.8f }, bars._bg.Select(b => (float)Math.Round(b.localScale.y, 2)));
        Assert.InRange(bars._mat.GetFloat("_BumpAmt"), 0, 128);
    }

    [Fact]
    public void EffectsPlayWhilePausedAndReturnToThePool()
    {
        Start("Home");
        Run("tap", "wait 1", "tap", "wait 5");
        Assert.Equal(0, Time.timeScale);
        Assert.NotEqual(0f, Active("circle")[0].transform.localScale.x);
        // timeScale is 0, so deltaTime is 0; the particle time of 6/60 must come from six steps of
        // the fixed 1/60 unscaled delta.
        Assert.Equal(6 / 60f, Active("polygol")[0].GetComponent<ParticleSystem>().time, 3);
        Run("wait 10");
        Assert.Equal("NoMeo", Active("efNoMeo")[0].GetComponent<Animator>().state);
        Run("wait 60");
        // After 60 more frames, all four effects are inactive.
        Assert.Empty(Active("circle").Concat(Active("polygol")).Concat(Active("efNoMeo")).Concat(Active("effShape")));
        Run("tap", "wait 1", "tap", "wait 20");
        // After a second slam, exactly one circle object exists, active or not, so the pool reused
        // the despawned one instead of building another.
        Assert.Single(Engine.objects, o => o.name == "circle");
    }
}
