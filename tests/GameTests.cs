/*
 * Plays the game through Host.Run exactly as console commands would, and captures the console in a
 * StringWriter so that each assertion reads what Build and Show printed. Play clears the captured
 * text first, so each call returns only the output of its own batch of commands. Fight and Win
 * build command lists for a monster's dialog, and the Scene property reads the build index that
 * Player.Load last set. Each test then checks the scene it reached, what the screen showed or the
 * state of a live component.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// Plays the game as the console host builds it, one command a frame, and reads what it prints.
public class GameTests
{
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, but static fields and Player's object list carry
    /// over, so the three defeat flags are reset here and every object is dropped by a new game.
    /// </summary>
    public GameTests() {
        DialogManager.spiderDefeated = false;
        DialogManager.clownDefeated = false;
        DialogManager.needlesDefeated = false;
        Console.SetOut(output);
        Host.NewGame();
    }

    private static int Scene => SceneManager.GetActiveScene().buildIndex;

    private string Play(params string[] commands) {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) {
            Host.Run(command);
        }
        return output.ToString();
    }

    // A command that brings the monster, then Continue and an option for each question.
    private static string[] Fight(string first, params int[] options) {
        // Fight("key Alpha1", 2, 1) gives key Alpha1, press Continue, press Option2, press
        // Continue, press Option1.
        return options.SelectMany(option => new[] { "press Continue", "press Option" + option }).Prepend(first).ToArray();
    }

    // From the main room: a click on the place, a won dialog and its win scene, back in the main room.
    private static string[] Win(string click) {
        // Question q's wrong option is option q, so the answers 2, 1, 1 are all right; the last
        // Continue ends the dialog, and wait 5 runs the five-frame win clip back to scene 0.
        return Fight("wait", 2, 1, 1).Prepend(click).Append("press Continue").Append("wait 5").ToArray();
    }

    [Fact]
    public void AClickOnAHidingPlacePlaysTheClipThenLoadsItsMonster() {
        // x 150 lies 100 from both the closet's center and the window's, beyond the half-width of
        // 50, so nothing is hit.
        Assert.DoesNotContain("loaded", Play("click 150 50", "wait 3"));
        Assert.Contains("Closet", Play("click 50 50"));
        Assert.Equal(0, Scene);
        // The click frame used one of the clip's two frames, and this wait gives the second, whose
        // end loads the monster.
        Play("wait");
        Assert.Equal(1, Scene);
        Assert.Contains("Window", Play("key R", "click 250 50", "wait"));
        Assert.Equal(2, Scene);
        Assert.Contains("Nightstand", Play("key R", "click 450 50", "wait"));
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void WinsAreCountedAndADefeatedPlaceCannotBeClicked() {
        string log = Play(Win("click 50 50"));
        Assert.Contains("Plus one", log);
        Assert.Contains("Spider down!", log);
        Assert.Equal(0, Scene);
        Assert.DoesNotContain("Closet", Play("click 50 50", "wait 3"));
        Assert.Equal(0, Scene);
        Assert.Contains("Get clowned on", Play(Win("click 250 50")));
        log = Play(Win("click 450 50"));
        Assert.Contains("Yikes", log);
        Assert.Contains("Win", log.Split('\n'));
    }

    [Fact]
    public void EachOptionShowsItsOwnAnswerAndOneWrongAnswerStillWins() {
        // Question three offers only its options: Continue can't pass it unanswered.
        Assert.Contains("No active button Continue", Play(Fight("key Alpha1", 2, 1).Append("press Continue").Append("press Continue").ToArray()));
        Assert.Equal(1, Scene);
        for (int option = 1; option <= 3; option++) {
            // Option n is wrong only in question n, so each run has exactly one wrong answer and
            // still reaches win scene 7.
            string log = Play(Fight("key Alpha1", option, option, option).Append("press Continue").ToArray());
            for (int question = 1; question <= 3; question++) {
                Assert.Contains("MonsterText: Answer " + question + "." + option, log);
            }
            Assert.Equal(7, Scene);
            // The win clip's five frames bring the game back to the main room before the next run.
            Play("wait 5");
        }
    }

    [Fact]
    public void ASecondWrongAnswerInAnyQuestionLoadsThatMonstersLoseScene() {
        // Options 1 and 2 are both wrong, since each is its own question's wrong option; below, 1,
        // 1, 3 misses questions one and three, and 2, 2, 3 misses questions two and three.
        Play(Fight("key Alpha1", 1, 2));
        Assert.Equal(4, Scene);
        Host.NewGame();
        Play(Fight("key Alpha2", 1, 1, 3));
        Assert.Equal(5, Scene);
        Host.NewGame();
        Play(Fight("key Alpha3", 2, 2, 3));
        Assert.Equal(6, Scene);
    }

    [Fact]
    public void TheLoseMenuWaitsForTheJumpScare() {
        // The jumpscare's three frames count from the build of the lose scene, and the key R frame
        // uses one of them, so the menu is still hidden.
        string screen = Play(Fight("key Alpha1", 1, 2).Append("key R").ToArray());
        Assert.Equal(4, Scene);
        Assert.Contains("LoseText", screen);
        Assert.DoesNotContain("[Restart]", screen);
        screen = Play("wait 3");
        Assert.DoesNotContain("LoseText", screen);
        Assert.Contains("GameOverText", screen);
        Assert.True(Object.FindObjectOfType<MenuHandler>().theme.isPlaying);
        Play("press Quit");
        Assert.True(Player.quit);
        // Run still runs a frame for press after quit is set, so Restart is reached.
        Play("press Restart");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void TheThemeWaitsForTheJumpScare() {
        Play("key Alpha1", "wait");
        SoundHandler sound = Object.FindObjectOfType<SoundHandler>();
        Assert.True(sound.jumpscare.isPlaying);
        Assert.False(sound.theme.isPlaying);
        Play("wait 3");
        Assert.True(sound.theme.isPlaying);
    }

    [Fact]
    public void DebugKeysLoadScenesAndEscapeTogglesThePause() {
        Play("key Alpha2");
        Assert.Equal(2, Scene);
        Play("key Alpha3");
        Assert.Equal(3, Scene);
        Play("key R");
        Assert.Equal(0, Scene);
        Assert.Contains("[Resume]", Play("key Escape"));
        Assert.DoesNotContain("[Resume]", Play("key Escape"));
        Play("key Escape");
        Assert.DoesNotContain("[Resume]", Play("press Resume"));
        Play("key Escape", "press Quit");
        Assert.True(Player.quit);
    }

    [Fact]
    public void AWinSceneEndsInTheMainRoomOrSkipsToIt() {
        // wait 4 leaves the five-frame win clip one frame short of its end.
        Play(Fight("key Alpha1", 2, 1, 1).Append("press Continue").Append("wait 4").ToArray());
        Assert.Equal(7, Scene);
        Play("wait");
        Assert.Equal(0, Scene);
        Play(Fight("key Alpha2", 2, 1, 1).Append("press Continue").Append("press Skip").ToArray());
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void TheKeptTrackerLivesOnAndItsCopyIsDestroyed() {
        MonstersDefeatedTracker tracker = Object.FindObjectOfType<MonstersDefeatedTracker>();
        Play("key Alpha1", "key R", "wait");
        // Comparing with the tracker from the first build shows that the kept one survives and
        // that the copy built by the later main room is gone.
        Assert.Equal(new[] { tracker }, Object.FindObjectsOfType<MonstersDefeatedTracker>());
    }
}
