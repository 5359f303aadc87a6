using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Screen points of the HUD buttons on the 800x480 screen (README lists them).
public class DrivingTests : GameTest
{
    /// <summary>
    /// Gives the player's travel in z over exactly one frame; each frame is 0.02 s of game time at
    /// time scale 1, so dividing by 0.02 turns it into units per second.
    /// </summary>
    float Step()
    {
        float z = At("player").z;
        Run("frames 1");
        return At("player").z - z;
    }

    [Fact]
    public void RaceSpeedsTheVehicleUpTheSpeedometerShowsItAndTheBrakeSlowsItDown()
    {
        Run("load Level1", "frames 50");
        // After 50 frames without input the vehicle already creeps forward; the engine pitch here
        // is the baseline that the racing pitch must exceed.
        float coasting = Step(), pitch = Get<AudioSource>("player").pitch;
        Assert.True(coasting > 0.2f);
        // 736,96 is the throttle button's point, as the HUD test shows by reading the throttle
        // pref right after pressing there.
        Click(736, 96);
        Run("frames 100");
        float racing = Step();
        Assert.True(racing > coasting + 0.5f);
        Assert.True(Get<AudioSource>("player").pitch > pitch);
        // The speedometer shows units per second, with one unit of slack for rounding: a step of
        // 0.5 per frame gives 25, so 24 to 26 pass.
        Assert.InRange(int.Parse(Get<TextMesh>("speedometer").text), (int)(racing / 0.02f) - 1, (int)(racing / 0.02f) + 1);
        // 640,96 is the handbrake point; held for 50 frames, it must cut the step by more than
        // 0.4.
        Run("mouse 640 96", "down", "frames 50");
        Assert.True(Step() < racing - 0.4f);
    }

    [Fact]
    public void TiltSteersAndLeansTheVehicleTurnsTheWheelImageAndTheMarkersFollowInZ()
    {
        // One frame first so the level is set up before the tilt; the ten tilted frames then move
        // the player 0.9 sideways from its start x of 96.617, lean it 5 degrees and turn the wheel
        // image 45.
        Run("load Level1", "frames 1", "tilt 0.5 -0.5", "frames 10");
        Assert.Equal(96.617f + 0.9f, At("player").x, 2);
        Assert.Equal(5, Named("player").transform.eulerAngles.z, 2);
        Assert.Equal(45, Named("steeringImage").transform.eulerAngles.z, 2);
        Vector3 start = At("busStartOffset"), end = At("busEndoffset"), player = At("player");
        // The start and end markers keep fixed x and y and follow the player only in z, 5 behind
        // and 25 ahead.
        Assert.Equal((90f, 0.5f, player.z - 5), (start.x, start.y, start.z));
        Assert.Equal((103f, 0.5f, player.z + 25), (end.x, end.y, end.z));

        Run("call player ThrottleDown", "frames 1");
        // Releasing the throttle leaves the main camera at 60 degrees of field of view, and
        // pressing it narrows it to 50.
        Assert.Equal(60, Get<Camera>("MainCamera").fieldOfView);
        Run("call player ThrottleUp", "frames 1");
        Assert.Equal(50, Get<Camera>("MainCamera").fieldOfView);
        Run("call player StopAudioSound");
        Assert.False(Get<AudioSource>("player").isPlaying);
    }

    /// <summary>
    /// Eleven points on a circle of radius 90 around 135,110, clockwise with y up; the list ends at
    /// 135,200, where each drag presses, so one pass is a full turn.
    /// </summary>
    static readonly (int x, int y)[] clockwise =
        { (180, 190), (210, 160), (225, 115), (225, 105), (200, 45), (135, 20), (70, 45), (45, 105), (45, 115), (70, 175), (135, 200) };

    /// <summary>
    /// Only moves the pointer, one point per frame; the caller must press the button first, or the
    /// wheel sees a plain hover.
    /// </summary>
    void Drag((int x, int y)[] points, int turns)
    {
        for (int turn = 0; turn < turns; turn++)
            foreach (var (x, y) in points) Run($"mouse {x} {y}", "frames 1");
    }

    [Fact]
    public void DraggingTheWheelSteersWithinPlusMinus270AndReleaseCentresIt()
    {
        // The editor platform with control mode 1 makes the mouse drive the on-screen wheel; the
        // press lands on the top of the circle.
        Run("platform WindowsEditor", "load Level1", "pref controlmode 1", "frames 1", "mouse 135 200", "down", "frames 1");
        // Three points turn about a quarter circle, from 135,200 to 225,115, which must give a
        // steer between 0.2 and 0.6.
        Drag(clockwise.Take(3).ToArray(), 1);
        Run("frames 5");
        Assert.InRange(PlayerPrefs.GetFloat("steer"), 0.2f, 0.6f);
        Assert.True(At("player").x > 96.7f);
        Assert.True(Named("player").transform.eulerAngles.z > 1);
        // Three more laps would pass 270 degrees many times over, so the drawn wheel angle must
        // stop at exactly 270; Single also checks that the wheel is the one texture drawn.
        Drag(clockwise, 3);
        Assert.Equal(270, GUI.drawn.Single().angle);
        Assert.True(PlayerPrefs.GetFloat("steer") > 0.9f);
        // Letting go zeroes steer within one frame, while the wheel image needs the following 20
        // frames to swing back to 0.
        Run("up", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetFloat("steer"));
        Run("frames 20");
        Assert.Equal(0, PlayerPrefs.GetFloat("steer"));
        Assert.Equal(0, GUI.drawn.Single().angle);

        Run("mouse 135 200", "down", "frames 1");
        Drag(clockwise.Reverse().ToArray(), 3);
        Assert.Equal(-270, GUI.drawn.Single().angle);
        Assert.True(PlayerPrefs.GetFloat("steer") < -0.9f);
        // While the pause menu pref is 1, a full Horizontal axis must not steer; once it is
        // cleared, five frames of it build steer up to 40/180.
        Run("up", "frames 20", "pref pausemenu 1", "axis Horizontal 1", "frames 5");
        Assert.Equal(0, PlayerPrefs.GetFloat("steer"));
        Run("pref pausemenu 0", "frames 5");
        Assert.Equal(40 / 180f, PlayerPrefs.GetFloat("steer"), 3);
    }

    [Fact]
    public void OnAPhoneATouchDragTurnsTheWheelAndLiftingTheFingerLetsGo()
    {
        // No platform command here, so touches drive the wheel: the finger goes down on the top of
        // the circle and moves along the first three points.
        Run("load Level1", "pref controlmode 1", "frames 1", "touch began 135 200", "frames 1");
        foreach (var (x, y) in clockwise.Take(3)) Run($"touch moved {x} {y}", "frames 1");
        Assert.True(PlayerPrefs.GetFloat("steer") > 0.2f);
        // Touches clear after every frame, so 20 frames with no touch count as the finger lifted
        // and steer drops to 0.
        Run("frames 20");
        Assert.Equal(0, PlayerPrefs.GetFloat("steer"));
    }

    [Fact]
    public void HudButtonsWorkOnlyWhileThePauseMenuIsClosed()
    {
        // The Bike pref picks which bike model is shown; the HUD camera starts silent, and its
        // volume follows the volume pref on the next frame.
        Run("pref Bike 1", "load Level1", "frames 1");
        Assert.Equal(0, Get<AudioSource>("HudCamera").volume);
        Run("pref volume 1", "frames 1");
        Assert.True(Named("Vehicle1").activeSelf);
        Assert.Equal((false, true), (Named("Bike0").activeSelf, Named("Bike1").activeSelf));
        Assert.Equal("challangesAnimation", Get<Animation>("levelStrip").playedClip);
        Assert.Equal("challangesAnimation 1", Get<Animation>("Challenge").playedClip);
        Assert.Equal(1, Get<AudioSource>("HudCamera").volume);

        Run("mouse 736 96", "down", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetFloat("throttle"));
        Run("up", "frames 1", "mouse 640 96", "down", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetFloat("handbrake"));
        // Moving the held pointer onto the horn point releases the handbrake and plays the horn
        // clip once; the horn pref stays 1 only while held.
        Run("up", "frames 1", "mouse 736 240", "down", "frames 1");
        Assert.Equal((1, 0f), (PlayerPrefs.GetInt("horn"), PlayerPrefs.GetFloat("handbrake")));
        Assert.Equal("horn", Get<AudioSource>("HudCamera").lastOneShot.name);
        Run("up", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("horn"));

        Run("touch began 640 96", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetFloat("handbrake"));
        Run("touch ended 640 96", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetFloat("handbrake"));
        // A second finger that starts elsewhere and keeps moving must not release the handbrake
        // that the first finger holds; it lets go only when that finger ends.
        Run("touch began 400 300", "frames 1", "touch moved 400 300", "touch began 640 96", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetFloat("handbrake"));
        Run("touch moved 400 300", "touch ended 640 96", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetFloat("handbrake"));

        // With the pause menu pref on, pressing the handbrake point leaves the handbrake at 0.
        Run("pref pausemenu 1", "mouse 640 96", "down", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetFloat("handbrake"));
    }

    [Fact]
    public void PauseStopsTimeAndTheDialogResumesRestartsOrGoesToTheMenu()
    {
        Run("load Level1", "frames 5");
        // 760,432 is the pause button; the dialog opens and the player's z then stays put for 10
        // frames, until 496,240 resumes.
        Click(760, 432);
        Assert.True(Named("pausedialog").activeSelf);
        float z = At("player").z;
        Run("frames 10");
        Assert.Equal(z, At("player").z);
        Click(496, 240);
        Assert.False(Named("pausedialog").activeSelf);
        Run("frames 1");
        Assert.True(At("player").z > z);

        // 664,432 toggles the camera pref between 1 and 0 on each click.
        Click(664, 432);
        Assert.Equal(1, PlayerPrefs.GetInt("cam"));
        Click(664, 432);
        Assert.Equal(0, PlayerPrefs.GetInt("cam"));

        Click(760, 432);
        Click(400, 240);
        // Restarting from the dialog at 400,240 loads Level1 a second time, so its line appears
        // twice in the output, and time runs at scale 1 again.
        Assert.Equal(2, output.ToString().Split('\n').Count(l => l.Trim() == "scene: Level1"));
        Assert.Equal(1, Time.timeScale);
        Run("frames 1");
        Click(760, 432);
        Click(304, 240);
        Assert.Contains("scene: Main Menu", output.ToString());
    }

    [Fact]
    public void TheCameraFollowsTenBackFiveUpOrEightBackTwoUpAndACrashEndsTheRun()
    {
        // After 150 frames the camera sits 10 behind and 5 above the player, matched to x and z
        // exactly and to y within a tenth; camera pref 1 switches this to 8 behind and 2 above.
        Run("load Level1", "frames 150");
        Vector3 camera = At("MainCamera"), player = At("player");
        Assert.Equal((player.x, player.z - 10), (camera.x, camera.z));
        Assert.Equal(player.y + 5, camera.y, 1);
        Run("pref cam 1", "frames 150");
        camera = At("MainCamera");
        player = At("player");
        Assert.Equal(player.z - 8, camera.z, 3);
        Assert.Equal(player.y + 2, camera.y, 1);

        // A crash flagged through the carcol pref ends the run between 45 and 55 frames later,
        // that is after 0.9 to 1.1 s, and records Crash as the reason.
        Run("pref carcol 1", "frames 45");
        Assert.DoesNotContain("Game Over", output.ToString());
        Run("frames 10");
        Assert.Contains("scene: Game Over", output.ToString());
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
    }
}
