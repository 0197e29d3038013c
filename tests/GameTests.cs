// One test for each thing the game does, through the scenes and commands of the example, then the
// rules they rest on. Each test starts from fresh PlayerPrefs and fresh objects; the engine stand-in is
// static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own PlayerPrefs file: PlayerPrefs reloads whenever PLAYERPREFS_FILE names a
/// different path. The constructor restores the static Advertisement settings that some tests
/// change.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Read once when the class is first used; each line is split at '-' by Target and Clue.
    /// </summary>
    static readonly string[] levels = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "levels.txt"));
    /// <summary>
    /// A fresh name for each instance, and xUnit makes one instance per test; PlayerPrefs starts
    /// empty when the file does not exist.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // The captured console lets tests assert on printed sounds, ad notices and opened
        // addresses.
        Console.SetOut(console);
        Advertisement.result = ShowResult.Finished;
        Advertisement.ready = true;
    }

    /// <summary>
    /// File.Delete does not throw when Save never wrote the file.
    /// </summary>
    public void Dispose() => File.Delete(prefs);

    /// <summary>
    /// Starts the program with the level (from 0) saved, past the guide unless guide is set, and
    /// clicks Play.
    /// </summary>
    static string Play(int level, bool guide = false)
    {
        // These values are set before Scenes.Start, so they are in place when the game's scenes
        // load.
        Common.SetVal("RMISSING_CURR_LEVEL", level);
        if (!guide) Common.SetVal(Common.FIRST_PLAY, 1);
        Scenes.Start();
        return Scenes.Do("click Play");
    }

    /// <summary>
    /// Target is the text before the first '-', upper-cased; Clue is the text between the first and
    /// second '-'.
    /// </summary>
    static string Target(int level) => levels[level].Split('-')[0].ToUpper();
    static string Clue(int level) => levels[level].Split('-')[1].ToUpper();
    /// <summary>
    /// IndexOf('-') equals the word's length, so this returns the first level with a word of that
    /// many letters, or -1 if there is none.
    /// </summary>
    static int LevelOfLength(int length) => Array.FindIndex(levels, l => l.IndexOf('-') == length);
    /// <summary>
    /// These are the blanks the game shows, starting after the first letter: 1 for up to four
    /// letters, 2 for five or six, and 3 above that; a seven-letter word hides indexes 1 to 3.
    /// </summary>
    static string Hidden(string word) => word.Substring(1, word.Length <= 4 ? 1 : word.Length <= 6 ? 2 : 3);
    static string Spaced(string letters) => string.Join(" ", letters.ToCharArray());
    static string Line(string screen, string start) => screen.Split(Environment.NewLine).FirstOrDefault(l => l.StartsWith(start));

    static string SolveByTaps(int level)
    {
        // tap finds a collider by its object name, so this relies on tiles being named by their
        // letter; each tap fills the focused slot.
        foreach (char letter in Hidden(Target(level))) Scenes.Do("tap " + letter);
        // One more second of frames lets anything the game does after the last letter run before
        // the screen is read.
        return Scenes.Do("wait 1");
    }

    [Fact]
    public void StartScreenPlayClicksAndOpensTheSavedLevel()
    {
        // Level index 3 is displayed as Level 4, since the display counts from 1.
        string screen = Play(3);
        Assert.Contains("(sound: click)", console.ToString());
        Assert.StartsWith("== GameScene", screen);
        Assert.Contains("Level: 4", screen);
    }

    [Fact]
    public void HowToPlayThenStartOpensTheGame()
    {
        Scenes.Start();
        Assert.StartsWith("== HowToPlay", Scenes.Do("click HowToPlay"));
        Assert.StartsWith("== GameScene", Scenes.Do("click Start"));
        Assert.Contains("(sound: click)", console.ToString());
    }

    [Fact]
    public void ALevelShowsClueTimerAndTheTargetWithItsMiddleHidden()
    {
        int level = LevelOfLength(7);
        string target = Target(level), screen = Play(level);
        Assert.Contains("Clue: " + Clue(level), screen);
        Assert.Contains("Level: " + (level + 1), screen);
        Assert.Contains("Time: 120", screen);
        // For seven letters, indexes 1 to 3 are blank with the focus on the first of them,
        // followed by letters 4 to 6.
        Assert.Equal("Word: " + target[0] + " [_] _ _ " + Spaced(target.Substring(4)), Line(screen, "Word: "));
        // Substring(7) drops "Tiles: "; the eight tiles must hold each hidden letter at least as
        // often as it is hidden.
        string tiles = Line(screen, "Tiles: ").Substring(7).Replace(" ", "");
        Assert.Equal(8, tiles.Length);
        Assert.All(Hidden(target).GroupBy(c => c), g => Assert.True(tiles.Count(c => c == g.Key) >= g.Count()));
        Assert.Contains("interstitial ADMOB_INTERSTITIAL_UNIT_ID requested", console.ToString());
    }

    [Fact]
    public void FirstPlayShowsTheGuideAndTheTimerWaitsForGotIt()
    {
        Assert.Contains("Open: GuidePanel", Play(0, guide: true));
        Scenes.Do("tap " + Target(0)[1]);
        // While the guide is open, neither the timer nor the tap has any effect. After GotIt, the
        // click's half second plus two seconds leave the timer at 118.
        Assert.Contains("Time: 120", Scenes.Do("wait 2"));
        Assert.Contains("Word: " + Target(0)[0] + " [_]", Scenes.Print());
        Scenes.Do("click GotIt");
        string screen = Scenes.Do("wait 2");
        Assert.Contains("Time: 118", screen);
        Assert.DoesNotContain("GuidePanel", screen);

        // A restart with the same prefs file no longer shows the guide.
        Scenes.Start();
        Assert.DoesNotContain("GuidePanel", Scenes.Do("click Play"));
    }

    [Fact]
    public void ATileFillsTheFocusedSlotAndATappedSlotEmpties()
    {
        int level = LevelOfLength(8);
        string target = Target(level), tail = Spaced(target.Substring(4));
        Play(level);
        Assert.Equal("Word: " + target[0] + " " + target[1] + " [_] _ " + tail, Line(Scenes.Do("tap " + target[1]), "Word: "));
        // Tapping the slot named 1 empties it and puts the focus back on it.
        Assert.Equal("Word: " + target[0] + " [_] _ _ " + tail, Line(Scenes.Do("tap 1"), "Word: "));
        // The slot named 3 takes the focus; the next letter fills it, and the focus returns to the
        // first empty slot, slot 1.
        Scenes.Do("tap 3");
        Assert.Equal("Word: " + target[0] + " [_] _ " + target[3] + " " + tail, Line(Scenes.Do("tap " + target[3]), "Word: "));
    }

    [Fact]
    public void ARightAnswerShowsSuccessSavesTheNextLevelAndNextPlaysIt()
    {
        Play(0);
        Assert.Contains("Success: " + Target(0) + " vs. " + Clue(0), SolveByTaps(0));
        Assert.Equal(1, Common.GetVal("RMISSING_CURR_LEVEL"));
        Assert.Contains("Level: 2", Scenes.Do("click Next"));
    }

    [Fact]
    public void AWrongAnswerShowsTheFalseAlertThenHidesItAndKeepsTheLetters()
    {
        int level = LevelOfLength(3);
        string target = Target(level), screen = Play(level);
        // Any tile other than the single hidden letter of a three-letter word completes a wrong
        // word.
        char wrong = Line(screen, "Tiles: ").Substring(7).Replace(" ", "").First(c => c != target[1]);
        screen = Scenes.Do("tap " + wrong);
        Assert.Contains("Open: FalseAlertPanel", screen);
        screen = Scenes.Do("wait 1");
        Assert.DoesNotContain("FalseAlertPanel", screen);
        Assert.Equal("Word: " + target[0] + " " + wrong + " " + target[2], Line(screen, "Word: "));
        Assert.Equal(level, Common.GetVal("RMISSING_CURR_LEVEL"));
    }

    [Fact]
    public void ClearEmptiesTheHiddenSlotsAndFocusesTheFirst()
    {
        int level = LevelOfLength(8);
        string target = Target(level);
        Play(level);
        Scenes.Do("tap " + target[1]);
        Scenes.Do("tap " + target[2]);
        string screen = Scenes.Do("click Clear");
        Assert.Equal("Word: " + target[0] + " [_] _ _ " + Spaced(target.Substring(4)), Line(screen, "Word: "));
    }

    [Fact]
    public void TheTimerEndsTheLevelWithoutAdvancingAndRetryReplaysIt()
    {
        Play(0);
        // Waiting longer than the 120 seconds shown runs the timer out.
        string screen = Scenes.Do("wait 121");
        Assert.Contains("GameOver: ??? vs. " + Clue(0), screen);
        Assert.Contains("Open: GameOverPanel", screen);
        Assert.Equal(0, Common.GetVal("RMISSING_CURR_LEVEL"));
        screen = Scenes.Do("click Retry");
        Assert.Contains("Level: 1", screen);
        Assert.Contains("Time: 120", screen);
    }

    [Fact]
    public void AnswerSpendsAHintFromFiveAndIsDisabledWithNoneLeft()
    {
        Assert.Contains("Hints: ANSWER(5)", Play(0));
        Assert.Contains("Hints: ANSWER(4)", Scenes.Do("click Answer"));
        Assert.Contains("Success: " + Target(0) + " vs. " + Clue(0), Scenes.Do("wait 1"));
        Assert.Equal(1, Common.GetVal("RMISSING_CURR_LEVEL"));

        // With no hints left, the next level opens with Answer disabled, and Button.Click ignores
        // it, so no success follows.
        Common.SetVal(Common.RMISSING_NUM_ANS, 0);
        Assert.Contains("Disabled: Answer", Scenes.Do("click Next"));
        Scenes.Do("click Answer");
        Assert.DoesNotContain("SuccessPanel", Scenes.Do("wait 1"));
    }

    [Fact]
    public void AnInterstitialShowsAtEverySecondLevelEnd()
    {
        Play(0);
        Scenes.Do("click Answer");
        Scenes.Do("wait 1");
        // The first level end shows no ad; the second one does.
        Assert.DoesNotContain("shows", console.ToString());
        Scenes.Do("click Next");
        Scenes.Do("click Answer");
        Scenes.Do("wait 1");
        Assert.Contains("interstitial ADMOB_INTERSTITIAL_UNIT_ID shows", console.ToString());
    }

    [Fact]
    public void AFinishedVideoGivesThreeHintsAndAnUnfinishedOneAsksForTheConnection()
    {
        Play(0);
        Assert.StartsWith("== WatchAds", Scenes.Do("click MoreAns"));
        Assert.Contains("Message: Congratulation ! You Have +3 More Help Answers.", Scenes.Do("click Watch"));
        Assert.Contains("Hints: ANSWER(8)", Scenes.Do("click Back"));

        // A skipped or a failed video both bring the retry message, leave Watch enabled and keep
        // the count at 8.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.result = result;
            Scenes.Do("click MoreAns");
            string screen = Scenes.Do("click Watch");
            Assert.Contains("Message: Please Check Your Internet Connection and Try Again", screen);
            Assert.DoesNotContain("Disabled: Watch", screen);
            Assert.Contains("Hints: ANSWER(8)", Scenes.Do("click Back"));
        }

        // With no video ready, IsReady returns false and the same message appears.
        Advertisement.ready = false;
        Scenes.Do("click MoreAns");
        string notReady = Scenes.Do("click Watch");
        Assert.Contains("Message: Please Check Your Internet Connection and Try Again", notReady);
        Assert.DoesNotContain("Disabled: Watch", notReady);
    }

    [Fact]
    public void HomeReturnsToTheStartScreenAndRateOpensTheStorePage()
    {
        Play(0);
        Scenes.Do("click Rate");
        Assert.Contains("(open https://play.google.com/store/apps/details?id=com.example.puzzlegame)", console.ToString());
        Assert.StartsWith("== StartScene", Scenes.Do("click Home"));
    }

    [Fact]
    public void AfterTheLastLevelPlayStartsAgainAtLevelOne()
    {
        // Index 594 is displayed as 595; after Next, the game shows Level 1 with the first clue.
        Assert.Contains("Level: 595", Play(594));
        Scenes.Do("click Answer");
        Scenes.Do("wait 1");
        string screen = Scenes.Do("click Next");
        Assert.Contains("Level: 1", screen);
        Assert.Contains("Clue: " + Clue(0), screen);
    }

    [Fact]
    public void OneMiddleLetterIsHiddenUpToFourLettersTwoUpToSixAndThreeAbove()
    {
        // Lengths 3 to 8 should give 1, 1, 2, 2, 3 and 3 blanks, the same rule that Hidden uses.
        for (int length = 3; length <= 8; length++)
        {
            string word = Line(Play(LevelOfLength(length)), "Word: ");
            Assert.Equal(length <= 4 ? 1 : length <= 6 ? 2 : 3, word.Count(c => c == '_'));
        }
    }
}
