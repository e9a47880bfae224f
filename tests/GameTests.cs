using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene as the example does and plays it with the example's commands.
public class GameTests
{
    /// <summary>
    /// Sounds show up here as "Sound: name" lines and ads as "Ad: " lines, so tests check for them
    /// by searching this text.
    /// </summary>
    readonly StringWriter speaker = new StringWriter();

    public GameTests()
    {
        // In this stub, DeleteAll clears only the in-memory preferences and leaves the file alone,
        // so a previous test's DiamondCount or SoundEnabled can't leak into the scene that is
        // loaded next.
        PlayerPrefs.DeleteAll();
        // Redirected before Load, so anything printed while the scene loads is captured too.
        Console.SetOut(speaker);
        Example.Load(AdsManager.AdType.UnityAds);
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            // Run gives null when a command succeeds, so any other result fails the test and shows
            // that result.
            Assert.Null(Example.Run(command));
        }
    }

    static GameManager.State State => GameManager.Instance.GameState;

    /// <summary>
    /// Sorted by z, so index 0 is the piece nearest the ball's end of the track.
    /// </summary>
    static LevelPieceController[] Pieces() =>
        Object.FindObjectsOfType<LevelPieceController>().OrderBy(p => p.transform.position.z).ToArray();

    // Straight ahead, both easy pieces hold a portal at z 8, a diamond at 12 and a spike at 16.
    void CrashIntoFirstSpike()
    {
        // At 8 units a second the spike at z 16 is reached after about 2 s, and wait 2.2 leaves a
        // margin past it.
        Run("tap", "wait 2.2");
        Assert.Equal(GameManager.State.ContinueGameScreen, State);
    }

    [Fact]
    public void LoaderReadsShippedLevels()
    {
        var levels = LevelJsonLoader.loadLevelJson();
        // The shipped file holds two easy pieces and then two hard ones; Spikes store a point's z
        // in y, so 22 is a depth along the track.
        Assert.Equal(4, levels.Count);
        Assert.Equal(new[] { true, true, false, false }, levels.Select(l => l.IsEasy));
        Assert.Equal(30, levels[0].LevelEndZ);
        Assert.Equal(1.5f, levels[0].Spikes[1].x);
        Assert.Equal(22, levels[0].Spikes[1].y);
    }

    [Fact]
    public void TapStartsRunOnTwoEasyPieces()
    {
        // Before the first tap the scene waits with time frozen, and the tap sets timeScale back
        // to 1.
        Assert.Equal(0, Time.timeScale);
        Run("tap");
        Assert.Equal(GameManager.State.Playing, State);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, ScoreManager.Instance.CurrentScore);
        var pieces = Pieces();
        Assert.Equal(2, pieces.Length);
        Assert.All(pieces, p => Assert.True(p.levelPieceModel.IsEasy));
        // Pieces are chained: the second starts exactly where the first piece's end border lies.
        Assert.Equal(pieces[0].levelEndBorder.transform.position.z, pieces[1].transform.position.z);
    }

    [Fact]
    public void TrackStreamsAndRecyclesPieces()
    {
        Run("tap");
        // With the ball's collider off nothing can crash it, so the run keeps going however long
        // the test waits.
        BallController.Instance.GetComponent<BoxCollider>().enabled = false;
        float start = Pieces()[0].transform.position.z;
        Run("wait 0.5");
        // Half a second moves the track 4 units toward the ball, which is 8 units a second,
        // checked to one decimal place.
        Assert.Equal(start - 4, Pieces()[0].transform.position.z, 1);
        // Elements show once past ShowTrigger (z 25) and stay hidden beyond it.
        var spikes = Object.FindObjectsOfType<SpikeController>();
        Assert.All(spikes, s => Assert.Equal(s.transform.position.z < 25, s.visible));
        Assert.Contains(spikes, s => !s.visible);

        // About 40 more units of travel recycles the first easy piece; the count stays at two and
        // the new next piece is a hard one.
        Run("wait 5");
        var pieces = Pieces();
        Assert.Equal(2, pieces.Length);
        Assert.False(pieces[1].levelPieceModel.IsEasy);
        Assert.Equal(pieces[0].levelEndBorder.transform.position.z, pieces[1].transform.position.z, 3);
    }

    [Fact]
    public void DragSteersBallAndCameraInsideBorders()
    {
        Run("tap");
        BallController.Instance.GetComponent<BoxCollider>().enabled = false;
        // A drag of 100 puts the ball between x 1 and 1.2, and the camera follows only part of the
        // way.
        Run("drag 100", "wait 0.5");
        Assert.InRange(BallController.Instance.transform.position.x, 1, 1.2);
        Assert.True(Camera.main.transform.position.x > 0.3f);

        // Three drags of -150 would go far past the edge, so the ball is held at the negative
        // limit and flagged as near the border.
        Run("drag -150", "drag -150", "drag -150", "wait 0.5");
        Assert.InRange(BallController.Instance.transform.position.x, -BallController.BallMaxPosition, -1.9f);
        Assert.True(BallController.Instance.ballIsNearBorder);
    }

    [Fact]
    public void PortalScoresOnceWhilePlaying()
    {
        // The portal at z 8 is passed after 1 s, so wait 1.2 scores it once.
        Run("tap", "wait 1.2");
        Assert.Equal(1, ScoreManager.Instance.CurrentScore);
        Assert.Contains("HUD/Score: 1", Example.Describe());
        Assert.Contains("Sound: PassPortal", speaker.ToString());
        var message = Object.FindObjectsOfType<TextMessageController>().Single();
        // Its animation ends in Reset, which puts the sprite back at the message's own origin.
        message.Reset();
        Assert.Equal(Vector3.zero, message.message.transform.localPosition);
        // The passed portal has its score collider off and is hidden, so it can't score a second
        // time.
        var passed = Object.FindObjectsOfType<PortalController>().Single(p => !p.scoreCollider.enabled);
        Assert.False(passed.visible);

        // Off the Playing state a portal on the ball scores nothing.
        Run("wait 1");
        // Placed on the ball, so the next Step's trigger check sees a new overlap even though
        // timeScale is 0 on the continue screen.
        var portal = LevelManager.Instance.portalPrefab.Spawn(BallController.Instance.transform.position);
        portal.Reset();
        Run("wait 0.1");
        Assert.Equal(1, ScoreManager.Instance.CurrentScore);
    }

    [Fact]
    public void DiamondCountsOnceAndIsSaved()
    {
        // The diamond at z 12 is reached after 1.5 s, so 1.7 s is enough.
        Run("tap", "wait 1.7");
        Assert.Equal(1, DiamondsManager.Instance.DiamondCount);
        // The count is stored in PlayerPrefs as soon as it changes.
        Assert.Equal(1, PlayerPrefs.GetInt("DiamondCount", 0));
        Assert.Contains("HUD/Diamonds: 1", Example.Describe());
        Assert.Contains("Sound: GetDiamond", speaker.ToString());

        var diamond = Object.FindObjectsOfType<DiamondController>().Single(d => d.isEaten);
        Assert.True(diamond.diamondOutline.activeSelf);
        var trigger = diamond.transform.Find("Diamond").gameObject;
        // Turning the trigger object off and on ends the overlap and starts it again, which sends
        // OnTriggerEnter anew if the ball still overlaps; isEaten must keep the count at 1.
        trigger.SetActive(false);
        Run("wait 0.02");
        trigger.SetActive(true);
        Run("wait 0.02");
        Assert.Equal(1, DiamondsManager.Instance.DiamondCount);
    }

    [Fact]
    public void FirstCrashPausesOnContinueScreen()
    {
        // Set beforehand so the continue screen shows a best score that differs from the current
        // score.
        ScoreManager.Instance.BestScore = 7;
        CrashIntoFirstSpike();
        // The first crash uses up the single rescue and opens the continue screen instead of
        // failing.
        Assert.True(LevelManager.Instance.alreadyUsedResque);
        Assert.Equal(BallController.State.Frozed, BallController.Instance.BallState);
        Assert.Equal(0, Time.timeScale);
        string shown = Example.Describe();
        Assert.Contains("ContinueScreen/Current: Current: 1", shown);
        Assert.Contains("ContinueScreen/Best: Best: 7", shown);
        // timeScale 0 freezes the track, so a second of waiting leaves the pieces where they were.
        float z = Pieces()[0].transform.position.z;
        Run("wait 1");
        Assert.Equal(z, Pieces()[0].transform.position.z);
    }

    [Fact]
    public void DiamondsContinueOnlyWithTwenty()
    {
        // With 18 diamonds, the one collected on the way gives 19, one short of the 20 a continue
        // costs, so pressing changes nothing.
        DiamondsManager.Instance.DiamondCount = 18;
        CrashIntoFirstSpike();
        Run("press DiamondsButton");
        Assert.Equal(GameManager.State.ContinueGameScreen, State);
        Assert.Equal(19, DiamondsManager.Instance.DiamondCount);

        // Exactly 20 is enough, and the continue spends all of it, leaving 0.
        DiamondsManager.Instance.DiamondCount = 20;
        Run("press DiamondsButton");
        Assert.Equal(GameManager.State.ContinueAfterFail, State);
        Assert.Equal(0, DiamondsManager.Instance.DiamondCount);
        Assert.Contains("Tutorial/Hint: Tap to continue", Example.Describe());
        // Spikes close to the ball are removed before the run resumes.
        Assert.DoesNotContain(Object.FindObjectsOfType<SpikeController>(), s => s.transform.position.z < 3);

        Run("tap", "wait 0.5");
        Assert.Equal(GameManager.State.Playing, State);
        // The score of 1 from the portal passed before the crash carries over the continue.
        Assert.Equal(1, ScoreManager.Instance.CurrentScore);
        Assert.DoesNotContain("Tutorial", Example.Describe());
    }

    [Fact]
    public void CrashAfterRescueFailsAtOnce()
    {
        DiamondsManager.Instance.DiamondCount = 20;
        CrashIntoFirstSpike();
        // The rescue is already used, so the next crash goes straight to Failed, and the current
        // score of 2 becomes the best score.
        Run("press DiamondsButton", "tap", "wait 4");
        Assert.Equal(GameManager.State.Failed, State);
        Assert.Equal(2, ScoreManager.Instance.BestScore);
    }

    [Theory]
    [InlineData(AdsManager.AdType.UnityAds)]
    [InlineData(AdsManager.AdType.Admob)]
    public void WatchedAdContinues(AdsManager.AdType adType)
    {
        // Reloads the scene with the given ad type in place of the UnityAds scene the constructor
        // loaded.
        Example.Load(adType);
        CrashIntoFirstSpike();
        Run("press AdButton");
        Assert.Equal(GameManager.State.ContinueAfterFail, State);
        Assert.Contains("Ad: ", speaker.ToString());
    }

    [Fact]
    public void SkippedAdStaysOnContinueScreen()
    {
        CrashIntoFirstSpike();
        Advertisement.standInResult = ShowResult.Skipped;
        try
        {
            Run("press AdButton");
        }
        finally
        {
            Advertisement.standInResult = ShowResult.Finished;
        }
        Assert.Equal(GameManager.State.ContinueGameScreen, State);
    }

    [Fact]
    public void CancelEndsRunThenTapRestarts()
    {
        CrashIntoFirstSpike();
        Run("press CancelButton");
        Assert.Equal(GameManager.State.Failed, State);
        // One portal was passed before the crash, so 1 becomes the best score.
        Assert.Equal(1, ScoreManager.Instance.BestScore);
        Assert.Contains("Sound: Crush", speaker.ToString());
        var vfx = BallController.Instance.GetComponent<BallDieVFX>();
        Assert.Equal(20, vfx.ballDieParticle.particleCount);
        Assert.True(vfx.circleWithHole.gameObject.activeSelf);

        // The failed pieces stay for 1.3 s and are gone by 1.6 s, when the restart screen is up.
        Run("wait 1.3");
        Assert.Equal(2, Pieces().Length);
        Run("wait 0.3");
        Assert.Empty(Pieces());
        Assert.Equal(GameManager.State.RestartScreen, State);
        string shown = Example.Describe();
        Assert.Contains("RestartScreen/Current: Current: 1", shown);
        Assert.Contains("RestartScreen/Best: Best: 1", shown);
        // The one diamond at z 12 was collected on the way to the spike.
        Assert.Contains("RestartScreen/Diamonds: 1", shown);

        Run("tap");
        Assert.Equal(GameManager.State.Playing, State);
        Assert.Equal(0, ScoreManager.Instance.CurrentScore);
        Assert.Equal(2, Pieces().Length);
    }

    [Fact]
    public void SoundButtonsToggleSoundAndIcons()
    {
        // Turning sound off is stored as SoundEnabled 0 and also silences the crash sound later in
        // the run.
        Run("press SoundButton");
        Assert.Contains("[SoundButton] sprite: SoundDisabled", Example.Describe());
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled", 1));
        Run("tap", "wait 2.2", "press CancelButton", "wait 2");
        Assert.DoesNotContain("Sound:", speaker.ToString());

        Assert.Contains("[SoundButton] sprite: SoundDisabled", Example.Describe());
        Run("press SoundButton");
        // A newline is added on both sides so the match is exactly "Sound" and not
        // "SoundDisabled".
        Assert.Contains("[SoundButton] sprite: Sound\n", Example.Describe() + "\n");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled", 1));
    }

    [Fact]
    public void ClearScorePrefsForgetsBestScore()
    {
        ScoreManager.Instance.BestScore = 5;
        ScoreManager.Instance.ClearScorePrefs();
        Assert.Equal(0, ScoreManager.Instance.BestScore);
    }

    [Fact]
    public void SpawnedHoleColliderFollowsItsScale()
    {
        Run("tap");
        // Two more loads reach the hard shipped pieces, one of which has a hole with scale z 4.
        LevelManager.Instance.LoadNextLevelPiece(false);
        LevelManager.Instance.LoadNextLevelPiece(false);
        var hole = Object.FindObjectsOfType<HoleController>().Single(h => h.transform.localScale.z == 4);
        var col = hole.GetComponent<BoxCollider>();
        // The hole's world extent is the collider size times lossyScale and must come to 1.6 by
        // 3.8.
        Assert.Equal(1.6f, col.size.x * hole.transform.lossyScale.x, 4);
        Assert.Equal(3.8f, col.size.z * hole.transform.lossyScale.z, 4);
    }

    [Fact]
    public void GeneratedJsonLoadsBack()
    {
        var generator = new GameObject("Generator").AddComponent<GenerateLevelJson>();
        generator.levelPieces = new[] { Piece(true, 20, true), Piece(false, 25.5f, false) };
        var culture = CultureInfo.CurrentCulture;
        // German formatting writes 25.5 as "25,5", so this checks that the generator writes
        // numbers the loader can read back in any culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        string json;
        try
        {
            json = generator.GenerateJson();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        // The loader reads this file from the build output; it is overwritten for the test and put
        // back in finally.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Levels", "LevelsJSON.json");
        string shipped = File.ReadAllText(file);
        File.WriteAllText(file, json);
        try
        {
            var levels = LevelJsonLoader.loadLevelJson();
            Assert.Equal(new[] { true, false }, levels.Select(l => l.IsEasy));
            Assert.Equal(25.5f, levels[1].LevelEndZ);
            Assert.Equal(1.5f, levels[0].Spikes.Single().x);
            // The hole's localScale is (2, 1, 4), and levels store z in y, so scale.y is 4.
            Assert.Equal(4, levels[0].Holes.Single().scale.y);
            Assert.Empty(levels[0].Portals);
            Assert.Single(levels[1].Portals);
            // The only diamond point is inactive, so the generator leaves it out.
            Assert.Empty(levels[1].DiamondAvailablePoints);
        }
        finally
        {
            File.WriteAllText(file, shipped);
        }
    }

    // A level piece object as the generator reads it; its diamond point is inactive, and an easy
    // piece has no portal.
    static GameObject Piece(bool isEasy, float end, bool withHole)
    {
        var piece = new GameObject("Piece");
        piece.AddComponent<LevelType>().IsEasy = isEasy;
        foreach (var name in new[] { "LevelStart", "LevelEnd", "Spikes", "Holes", "Portals", "Diamonds" })
        {
            // The piece sits at the origin, so the stub's parent setter, which keeps world
            // position, gives each group a local position of zero.
            new GameObject(name).transform.parent = piece.transform;
        }
        piece.transform.Find("LevelEnd").localPosition = new Vector3(0, 0, end);
        Child(piece, "Spikes").localPosition = new Vector3(1.5f, 0, 10);
        if (withHole)
        {
            Child(piece, "Holes").localScale = new Vector3(2, 1, 4);
        }
        else
        {
            Child(piece, "Portals").localPosition = new Vector3(-1, 0, 5);
        }
        Child(piece, "Diamonds").gameObject.SetActive(false);
        return piece;
    }

    static Transform Child(GameObject piece, string parent)
    {
        var child = new GameObject("Child").transform;
        // Find matches direct children only, which the groups are.
        child.parent = piece.transform.Find(parent);
        return child;
    }
}
