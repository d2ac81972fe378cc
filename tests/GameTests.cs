// Each test builds a scene through the start's own builder and plays it with the player's actions.
// The engine stand-in's state is static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Static engine state such as PlayerPrefs and the loaded scene carries over between tests, so each
/// test begins with Program.Start to rebuild its scene before any action is played.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written to the console, so each Play result holds all output since the
    /// test began, not only that call's; counts and DoesNotContain checks therefore cover the whole
    /// run.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Runs per test because xUnit builds a fresh instance for each one, so every test gets an
        // empty log.
        Console.SetOut(output);
    }

    private string Play(string actions)
    {
        // Semicolons become line breaks, giving one action per line for Program.Act to read, e.g.
        // "wait 8;look Lamp" turns into two actions.
        Program.Act(new StringReader(actions.Replace(';', '\n')));
        return output.ToString();
    }

    /// <summary>
    /// World position of the object found by name, read at the moment of the call.
    /// </summary>
    private static Vector3 At(string name) => GameObject.Find(name).transform.position;

    private static float Intensity(string name) => GameObject.Find(name).GetComponent<Light>().intensity;

    /// <summary>
    /// Splitting by the part gives one more piece than there are matches: "ab ab" split by "ab"
    /// yields three pieces, so two.
    /// </summary>
    private static int Count(string text, string part) => text.Split(part).Length - 1;

    // Scene El_1

    [Fact]
    public void Arrival_LightsUpOpensTheDoorWalksToStandOneAndPlaysTheRecord()
    {
        Program.Start("El_1");
        // The preference is set before the wait so the NumberHiden text can pick it up during the
        // first five seconds.
        Play("pref NUMBER_HIDEN 7;wait 5");
        Assert.Equal("7", GameObject.Find("NumberHiden").GetComponent<UnityEngine.UI.Text>().text);
        // The last argument compares to three decimal places, so 0.4 must match to within rounding
        // at the third digit.
        Assert.Equal(0.4f, Intensity("Light1"), 3);
        string seen = Play("wait 13");
        Assert.True(At("Door").x < -1.5f);
        Assert.True(Vector3.Distance(At("Player"), At("Stand1")) < 0.2f);
        Assert.Contains("RecordPlayer: sound record", seen);
    }

    [Fact]
    public void MomAndLamp_SevenDipsPutTheLampOutThenTheGhostShowsAndTheRoomFades()
    {
        Program.Start("El_1");
        Play("wait 31;look Lamp;wait 1.5");
        Assert.Equal(0f, Intensity("Lamp"));
        string seen = Play("wait 9");
        Assert.Contains("Check the lamp!", seen);
        // The ghost must appear in the log before it disappears.
        Assert.True(seen.IndexOf("MomGhost shown") < seen.IndexOf("MomGhost hidden"));
        // Two loads in the whole run: the load logged when the test began and the one after the
        // fade.
        Assert.Equal(2, Count(seen, "scene El_1 loaded"));
    }

    [Fact]
    public void CribCry_TurnsTheDollsHeadThenTheTrapKillsThePlayer()
    {
        Program.Start("El_1");
        string seen = Play("wait 8;send Crib startSoundCry;wait 23");
        foreach (string line in new[] { "Crib: sound cry", "Crib: sound ghost_appear", "Doll: animation head_rotate",
            "Get back to the\\nelevator now!", "TrapRoot: sound trap_warning", "Trap shown", "Player: GvrHead off",
            "TrapRoot: sound trap_hit", "Message: text \"YOU DIE....\"" })
            Assert.Contains(line, seen);
        // Only one load so far, so the trap's reload has not happened yet; it comes within the
        // next ten seconds.
        Assert.Equal(1, Count(seen, "scene El_1 loaded"));
        Assert.Equal(2, Count(Play("wait 10"), "scene El_1 loaded"));
    }

    [Fact]
    public void BackToTheElevator_GhostThenTheDollLaughsAndThePlayerDies()
    {
        Program.Start("El_1");
        Play("wait 8;send Crib startSoundCry;wait 11;send Button startMove 2;wait 21");
        // The doll has been moved onto the third stand, and the button's collider is off so it
        // can't be used again.
        Assert.Equal(At("Stand3"), At("Doll"));
        Assert.False(GameObject.Find("Button").GetComponent<MeshCollider>().enabled);
        string seen = Play("wait 22");
        foreach (string line in new[] { "Player: sound elevator_bg", "GhostImage: Image on", "GhostImage: Image off",
            "Player falls", "Player: BlurOptimized on", "sound ringtone", "Doll: sound laugh", "Doll: animation move_body",
            "Message: text \"YOU DIE....\"" })
            Assert.Contains(line, seen);
        // The elevator ending kills the player without the crib's trap firing.
        Assert.DoesNotContain("trap_hit", seen);
        Assert.Equal(2, Count(seen, "scene El_1 loaded"));
    }

    [Fact]
    public void Fade_AllSevenLightsGoOutThenEl1LoadsCountingDown()
    {
        Program.Start("El_1");
        Play("wait 31;look Lamp;wait 5.5");
        // Every light is dimmed into 0.3–0.39 (bounds inclusive) but not fully out when the fade
        // nears its end.
        for (int i = 1; i <= 7; i++)
            Assert.InRange(Intensity("Light" + i), 0.3f, 0.39f);
        Assert.Contains("scene El_1 loaded", Play("wait 4"));
        // The fade's reload leaves the KEY_ADMOB countdown at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("KEY_ADMOB"));
    }

    [Fact]
    public void StartMove_IsRefusedUntilTheCribSendsThePlayerBack()
    {
        Program.Start("El_1");
        Play("wait 8;send Crib startSoundCry;wait 5;send Button startMove 2;wait 3");
        // Start move, sent at thirteen seconds, is ignored, so the player is still within 0.2 of
        // the first stand.
        Assert.True(Vector3.Distance(At("Player"), At("Stand1")) < 0.2f);
    }

    [Fact]
    public void Lamp_LookingAwayRestoresIt()
    {
        Program.Start("El_1");
        Play("wait 31;look Lamp;wait 0.5");
        Assert.True(Intensity("Lamp") < 1);
        string seen = Play("look Crib;wait 3");
        Assert.Equal(1f, Intensity("Lamp"));
        Assert.DoesNotContain("MomGhost", seen);
    }

    [Fact]
    public void Countdown_AtZeroLoadsVideoAndGoesBackToThree()
    {
        Program.Start("El_1");
        // A countdown already at zero sends the fade's reload to the video scene instead of El_1.
        Assert.Contains("scene video loaded", Play("pref KEY_ADMOB 0;wait 31;look Lamp;wait 10"));
        Assert.Equal(3, PlayerPrefs.GetInt("KEY_ADMOB"));
    }

    // The floor scene

    [Fact]
    public void Picture_LookingGrowsTheBloodUntilTheFlashShowsTheGhostAndTheEnd()
    {
        Program.Start("Floor");
        // Blood grows only while the player looks at the Picture after canLook; looking at the
        // zombie in between pauses it.
        string seen = Play("wait 1;look Picture;send MangerControl canLook;wait 3;look Girlscout_T;wait 2;look Picture;wait 2.5");
        Assert.True(GameObject.Find("Blood").transform.localScale.y > 1);
        Assert.DoesNotContain("Ghost(Clone) made", seen);
        seen = Play("wait 4");
        // The ghost is placed at (-3, 0, 1) once the blood has grown long enough.
        Assert.Contains("Ghost(Clone) made at (-3.00, 0.00, 1.00)", seen);
        Assert.Contains("Light1: colour (0.52, 0.00, 0.00, 1.00)", seen);
        Assert.Contains("GhostMesh: MeshRenderer off", seen);
        seen = Play("wait 6.5");
        Assert.Contains("TO BE CONTINUED....", seen);
        Assert.Contains("scene El_1 loaded", seen);
        // The background sound is removed before the reload, unlike the next-floor path where it
        // survives.
        Assert.Null(GameObject.Find("SoundBg"));
    }

    [Fact]
    public void Zombie_OpensTheDoorRunsAtThePlayerAndKillsIt()
    {
        Program.Start("Floor");
        Play("wait 9");
        Assert.True(At("ElevatorDoor").x < -1.5f);
        string seen = Play("wait 6");
        foreach (string line in new[] { "Zombie_attack02", "Girlscout_T: animation ZombieRun", "Girlscout_T removed",
            "sound die", "Girlscout_T: animation ZombieEat", "Player falls", "YOU DIE....", "SoundBg removed" })
            Assert.Contains(line, seen);
        Assert.Contains("scene El_1 loaded", seen);
        Assert.Null(GameObject.Find("SoundBg"));
    }

    [Fact]
    public void NextFloor_PleaseWaitThenChooseFloorLoadsItsSceneKeepingTheBackgroundSound()
    {
        Program.Start("Floor");
        string seen = Play("wait 1;send MangerControl nextScene;wait 3");
        Assert.Contains("Please wait....", seen);
        Assert.Contains("scene El_1 loaded", seen);
        Assert.NotNull(GameObject.Find("SoundBg"));
    }

    [Fact]
    public void ForceStopAction_KeepsTheZombieStill()
    {
        Program.Start("Floor");
        string seen = Play("wait 1;send Girlscout_T forceStopAction;wait 15");
        Assert.DoesNotContain("Zombie_attack02", seen);
        // With actions stopped the zombie never leaves its start point (0, 0, 6).
        Assert.Equal(new Vector3(0, 0, 6), At("Girlscout_T"));
    }

    [Fact]
    public void NextScene_HasNoEffectDuringTheFlash()
    {
        Program.Start("Floor");
        // The nextScene at 7.5 seconds lands inside the flash, so the picture ending still plays
        // out.
        string seen = Play("wait 1;look Picture;send MangerControl canLook;wait 6.5;send MangerControl nextScene;wait 10");
        Assert.DoesNotContain("Please wait....", seen);
        Assert.Contains("TO BE CONTINUED....", seen);
        Assert.Contains("scene El_1 loaded", seen);
    }
}
