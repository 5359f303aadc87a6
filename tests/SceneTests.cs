/*
 * Loads single scenes through the host and checks scene objects and menus: the stretcher that a
 * vehicle clears, a spinning windmill, sprites scaled to the screen, level selection with unlocked
 * levels and a reward, buying routes with coins, and the store link on the main menu. Clicks and
 * prefs go through the same commands as the driving tests, and the results are read back from
 * objects, PlayerPrefs and the host's output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void GameplayIsHiddenAtStartAndAVehicleHittingTheStretcherHidesIt()
    {
        Run("load Level1", "frames 1");
        Assert.False(Named("gameplay").activeSelf);
        Assert.True(Named("stretcher").activeSelf);
        // The vehicle is placed right on the stretcher, so one frame of overlap is enough to hide
        // it.
        Run("move Vehicle1 60 0.5 20", "frames 1");
        Assert.False(Named("stretcher").activeSelf);
    }

    [Fact]
    public void ASpinningObjectTurnsItsSpeedInDegreesASecondAboutItsAxis()
    {
        // 50 frames are one second, so a windmill turning 90 degrees a second reaches y = 90;
        // rounding absorbs the error from turning in small quaternion steps.
        Run("load Level1", "frames 50");
        Vector3 euler = Named("windmill").transform.eulerAngles;
        Assert.Equal((0f, 90f, 0f), (euler.x, (float)System.Math.Round(euler.y, 2), euler.z));
    }

    [Fact]
    public void ASpriteIsFittedToTheScreenAndDesignUnitsMapToPixels()
    {
        Screen.width = 1600;
        Screen.height = 900;
        Run("load Level1", "frames 1");
        // Design units are 800 by 480: on 1600 by 900 the factor is 0.6 times 1.778, about 1.067;
        // a second MultiScaleX multiplies x by it again, and getX and getY map 400 and 240 to the
        // screen's centre at 800 and 450.
        float factor = 480f / 800f * 1600f / 900f;
        Transform sprite = Named("sprite").transform;
        Assert.Equal(2 * factor, sprite.localScale.x, 3);
        Assert.Equal(3 * factor, sprite.localPosition.x, 3);
        MultiresolutionObject.MultiScaleX(sprite.gameObject);
        Assert.Equal(3 * factor * factor, sprite.localPosition.x, 3);
        Assert.Equal((800f, 450f), (Utils.getX(400), Utils.getY(240)));
        Assert.False(new Utils().isBackKeyPressed());
        Input.keysDown.Add(KeyCode.Escape);
        Assert.True(new Utils().isBackKeyPressed());
    }

    [Fact]
    public void UnlockedLevelsAreLitARewardUnlocksOneMoreOnceAndOnlyUnlockedLevelsLoad()
    {
        // With the reward pref set, two frames lift UnlockedLevel from 2 to 3, so Level3 is lit
        // and Level4 is not; the Sound pref of 1 mutes the listener.
        Run("pref UnlockedLevel 2", "pref unlockLevelAad 1", "pref Sound 1", "load Level Selection", "frames 2");
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new Color(1, 1, 1, 1), Get<Image>("Level3").color);
        Assert.NotEqual(new Color(1, 1, 1, 1), Get<Image>("Level4").color);
        Assert.Equal(0, AudioListener.volume);
        Run("call MainCamera ShowSkipDlg");
        Assert.True(Named("skip dialog").activeSelf);
        // Asking locked Level4 to load must not change the scene.
        Run("call Level4 GetName 4", "frames 1");
        Assert.DoesNotContain("scene: Level4", output.ToString());
        Run("call MainCamera BackButton", "frames 1");
        Assert.Contains("scene: Mode Selection", output.ToString());
    }

    [Fact]
    public void LevelNamesOfOneAndTwoDigitsLoadTheirLevel()
    {
        // Level12 checks that a two-digit name loads its own level.
        Run("pref UnlockedLevel 12", "load Level Selection", "frames 1", "call Level12 GetName 12", "frames 1");
        Assert.Equal("Level12", Engine.SceneName);
        Run("load Level Selection", "frames 1", "call Level3 GetName 3", "frames 1");
        Assert.Equal("Level3", Engine.SceneName);
    }

    [Fact]
    public void ALockedRouteIsBoughtForAThousandCoinsThenOpensTheModeSelection()
    {
        // With 1500 coins and the sea route owned, only the desert lock shows; the hills route
        // needs no purchase.
        Run("pref TotalEarning 1500", "pref seapath 1", "load Route Selection", "frames 1");
        Assert.Equal((false, true, false), (Named("hills lock").activeSelf, Named("desert lock").activeSelf, Named("sea lock").activeSelf));
        Click(256, 360);
        Run("frames 50");
        // The lock dialog slides in to y = 0 within 50 frames, and after OK at 400,240 it slides
        // back out to y = -6, taking 1000 coins: 1500 becomes 500.
        Assert.Equal(0, At("lock dialog").y, 3);
        Click(400, 240);
        Assert.Equal((1, 500), (PlayerPrefs.GetInt("desertpath"), PlayerPrefs.GetInt("TotalEarning")));
        Assert.False(Named("desert lock").activeSelf);
        Run("frames 50");
        Assert.Equal(-6, At("lock dialog").y, 3);
        // The desert route is now open, so the same click loads mode selection and sets desert as
        // the only chosen route.
        Click(256, 360);
        Assert.Contains("scene: mode Selection", output.ToString());
        Assert.Equal((1, 0, 0, 0, 0), (PlayerPrefs.GetInt("desert"), PlayerPrefs.GetInt("hill"), PlayerPrefs.GetInt("snow"),
            PlayerPrefs.GetInt("sea"), PlayerPrefs.GetInt("random")));
        Run("frames 1", "load Route Selection", "frames 1");
        // 64,48 is the back button, which leads to vehicle selection.
        Click(64, 48);
        Assert.Contains("scene: Vehicle Selection", output.ToString());
    }

    [Fact]
    public void UnderAThousandCoinsNothingOpensAndOneOkCostsOnce()
    {
        // With 999 coins the snow lock's dialog never appears and stays at -6.
        Run("pref TotalEarning 999", "load Route Selection", "frames 1");
        Click(400, 360);
        Run("frames 50");
        Assert.Equal(-6, At("lock dialog").y);
        Run("pref TotalEarning 2500");
        Click(400, 360);
        Run("frames 50");
        // A second OK must not charge again: 2500 less one purchase gives 1500, and the scene
        // stays on route selection.
        Click(400, 240);
        Click(400, 240);
        Assert.Equal((1, 1500), (PlayerPrefs.GetInt("snowpath"), PlayerPrefs.GetInt("TotalEarning")));
        Assert.Equal("Route Selection", Engine.SceneName);
    }

    [Fact]
    public void TappingMoreGamesOpensTheStoreSearch()
    {
        // A press at 100,100 opens nothing; the one at the screen centre opens the store search,
        // which the host prints after "open:".
        Run("load Main Menu", "frames 1", "mouse 100 100", "down", "frames 1");
        Assert.DoesNotContain("open:", output.ToString());
        Run("mouse 400 240", "down", "frames 1");
        Assert.Contains("open: market://search?q=pub:", output.ToString());
    }
}
