/*
 * Drives Level1 by passing scripted command strings to Run, then reads object positions,
 * colliders, text and PlayerPrefs keys to check traffic behaviour: respawning cars, horn lane
 * changes, side lane flags, close calls, distance, timed runs and collision flags. Each test opens
 * with "load Level1" and "frames 1". Later asserts in a test rely on the state left by its earlier
 * Run calls.
 */
using System;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
    [Fact]
    public void ACarLeftBehindJumpsAheadAsATriggerForASecondAndHittingThePlayerIsACrash()
    {
        // With Move at 2, a van placed 40 behind reappears at x 112, 500 ahead of the player, and
        // stays a trigger until 50 frames pass; with Move at 1 the same placement gives x 91.
        Run("load Level1", "frames 1", "pref Move 2", "move van 107.79 0.5 -40", "frames 1");
        Assert.Equal(112, At("van").x);
        Assert.Equal(At("player").z + 500, At("van").z, 3);
        Assert.True(Get<MeshCollider>("van").isTrigger);
        Run("frames 50");
        Assert.False(Get<MeshCollider>("van").isTrigger);
        Run("pref Move 1", "move van 107.79 0.5 -40", "frames 1");
        Assert.Equal(91, At("van").x);

        // The bus is placed 4 ahead in the player's lane, so the next frame records a crash as
        // carcol 1. Invariant formatting keeps a dot in the float z whatever the culture.
        Run(FormattableString.Invariant($"move bus 96.617 0.5 {At("player").z + 4}"), "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("carcol"));
    }

    [Fact]
    public void TheOncomingCarRespawnsAheadInARandomLaneFacingByLaneAndMovesOnlyWhenNear()
    {
        Run("load Level1", "frames 1");
        // Twenty repeats sample the random respawn: x must be one of the four lane centres, z 500
        // to 799 ahead, and yaw 180 for the two lanes below x 100, otherwise 0.
        for (int i = 0; i < 20; i++)
        {
            Run("move oncoming 85.605 0.5 -40", "frames 1");
            Vector3 car = At("oncoming");
            Assert.Contains(car.x, new[] { 85.605f, 96.617f, 107.79f, 119.37f });
            Assert.InRange(car.z - At("player").z, 500, 799);
            Assert.Equal(car.x < 100 ? 180 : 0, Named("oncoming").transform.eulerAngles.y, 1);
        }
        // At z 300 the car holds still for a frame, while at z 200 it moves about 0.9 in one
        // frame, so it moves only when near.
        Run("move oncoming 96.617 0.5 300", "frames 1");
        Assert.Equal(300, At("oncoming").z);
        Run("move oncoming 107.79 0.5 200", "frames 1");
        Assert.Equal(0.9f, Math.Abs(At("oncoming").z - 200), 2);

        Run("move oncoming 96.617 0.5 4", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("carcol"));
    }

    [Fact]
    public void HoldingTheHornMovesTheCarAheadOneLaneOverWithItsIndicatorOn()
    {
        // A click held at screen point 736,240 sounds the horn; two frames later the bus is the
        // chosen car, doray is 1 and only its left indicator shows.
        Run("load Level1", "frames 1", "mouse 736 240", "down", "frames 2");
        Assert.Equal(("bus", 1), (PlayerPrefs.GetString("currentTrafficCar"), PlayerPrefs.GetInt("doray")));
        Assert.True(Named("bus indicator 0").activeSelf);
        Assert.Equal((true, false), (Named("bus indicator 0 left").activeSelf, Named("bus indicator 0 right").activeSelf));
        float x = At("bus").x;
        Run("frames 10");
        // Ten frames move the bus 0.5 left, which is 0.05 per frame; after 250 more it ends
        // between 84 and 85.605, and doray and the indicator are cleared.
        Assert.Equal(x - 0.5f, At("bus").x, 2);
        Run("frames 250");
        Assert.InRange(At("bus").x, 84, 85.605f);
        Assert.Equal(0, PlayerPrefs.GetInt("doray"));
        Assert.False(Named("bus indicator 0").activeSelf);
    }

    [Fact]
    public void SideTriggersAndSideRaysMarkTheLanesTaken()
    {
        Run("load Level1", "frames 1", "move van 107.79 0.5 6", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("left"));
        Run("move van 107.79 0.5 300", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("left"));
        // With doray set, a van 120 ahead at x 119.37 sets neither flag, but at 107.79 it sets
        // both left and right to 1.
        Run("move van 119.37 0.5 120", "pref doray 1", "frames 1");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("left"), PlayerPrefs.GetInt("right")));
        Run("move van 107.79 0.5 120", "frames 1");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("left"), PlayerPrefs.GetInt("right")));
    }

    [Fact]
    public void EachLaneBandChangesLaneWhereItIsFreeAndStopsInTheNextLane()
    {
        // The van and the oncoming car are moved 100000 away so they cannot take a lane or collide
        // during the cases.
        Run("load Level1", "frames 1", "move van 0 0.5 100000", "move oncoming 85.605 0.5 100000");
        // Each case gives a start x, preset left and right flags, and the range where the bus must
        // end. For example, from 96.617 with both flags 0 it ends near 85.605, but with left 1 it
        // ends near 107.79.
        var cases = new (float from, int left, int right, float low, float high)[]
        {
            (80, 0, 0, 96.617f, 96.67f),
            (96.617f, 0, 0, 85.55f, 85.605f),
            (96.617f, 1, 0, 107.79f, 107.84f),
            (107.79f, 0, 0, 119.37f, 119.42f),
            (107.79f, 0, 1, 96.56f, 96.617f),
            (119.37f, 0, 0, 107.74f, 107.79f),
            (119.37f, 1, 0, 119.37f, 119.37f),
        };
        foreach (var c in cases)
        {
            Run(FormattableString.Invariant($"move bus {c.from} 0.5 {At("player").z + 500}"),
                $"pref left {c.left}", $"pref right {c.right}", "pref doray 1", "pref currentTrafficCar bus", "frames 400");
            Assert.InRange(At("bus").x, c.low, c.high);
            // low equal to high marks a blocked change, where doray stays 1; a finished change
            // resets it to 0.
            Assert.Equal(c.low == c.high ? 1 : 0, PlayerPrefs.GetInt("doray"));
            Assert.False(Named("bus indicator 0").activeSelf);
        }
    }

    [Fact]
    public void PassingATrafficCarCountsCloseCalls()
    {
        Run("load Level1", "frames 1", "move van 101 0.5 3", "frames 40");
        Assert.True(PlayerPrefs.GetInt("counting") > 0);
        Assert.Equal(PlayerPrefs.GetInt("counting"), PlayerPrefs.GetInt("closecalls"));
    }

    [Fact]
    public void DistanceIsInKilometresAndATimedRunCountsDownThenEnds()
    {
        // Mode 2 is the timed run. With the marker at z -2345, distance is the player's offset
        // from it in kilometres, to one decimal: a player at z 155 gives 2.5.
        Run("load Level1", "frames 1", "pref mode 2", "move distance marker 96.617 0.5 -2345", "frames 49");
        Assert.Equal(Math.Round((At("player").z + 2345) / 1000, 1), PlayerPrefs.GetFloat("distance"), 3);
        Assert.Equal("99 sec", Get<TextMesh>("timer").text);
        Assert.True(Named("timer").activeSelf);
        // After 4949 frames there is still no Game Over; by 5049 that scene loads with reason
        // TimeUp.
        Run("frames 4900");
        Assert.DoesNotContain("Game Over", output.ToString());
        Run("frames 100");
        Assert.Contains("scene: Game Over", output.ToString());
        Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void AnyCollisionRaisesTheFlagWhichIsClearedTheNextFrame()
    {
        Run("load Level1", "frames 1");
        // With cameraControl inactive, the flag stays 1 after the crash; once it is active again,
        // one frame resets it to 0.
        Named("cameraControl").SetActive(false);
        Run("move bus 96.617 0.5 4", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("carcollidingis"));
        Named("cameraControl").SetActive(true);
        Run("frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("carcollidingis"));
    }
}
