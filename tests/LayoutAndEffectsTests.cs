/*
 * Checks the layout chosen at load and the short-lived effects: a merge's fusion and level
 * particles, the level-up panel's animations, and a helper finger shown after idle time. Setting
 * GAME_SCREEN_DPI to 160 before a restart gives the tablet layout; finally clears it again so
 * later tests start on the phone layout.
 */
using UnityEngine;
using Xunit;

public class LayoutAndEffectsTests : GameTest
{
    [Fact]
    public void APhoneGetsThePhoneLayoutAndABigScreenTheTabletOne()
    {
        Start();
        Play("show");
        Assert.Contains("layout: Phone, cells 300x300", Printed());
        System.Environment.SetEnvironmentVariable("GAME_SCREEN_DPI", "160");
        try
        {
            Restart();
            Play("show");
            Assert.Contains("layout: Tablet, cells 450x450", Printed());
            Assert.Equal(30, Map.Instance.grid.padding.left);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_SCREEN_DPI", null);
        }
    }

    [Fact]
    public void MergesPanelsAndIdleTimeShowTheirEffects()
    {
        Saved(3, 0, 0, 0);
        Start();
        Play("wait 1", "drag 1 2");
        Assert.NotNull(Shown("Cell_2/Fusion"));
        Assert.True(Playing("Cell_2/Fusion", "Start"));
        Assert.NotNull(Shown("LevelParticle/Particles"));
        Play("wait 0.5");
        Assert.Null(Shown("Cell_2/Fusion"));
        Assert.Null(Shown("LevelParticle/Particles"));

        Play("key L", "wait 2");
        Assert.True(Playing("LevelUpPanel/Title", "Start"));
        Assert.True(Playing("LevelUpPanel/TapToContinue", "Start"));

        // After the tap on ClickerButton, 4 idle seconds show no helper finger but 5.5 do; the
        // next tap hides it.
        Play("tap LevelUpPanel", "wait 1", "tap ClickerButton", "wait 4");
        Assert.Null(Shown("HelperFinger"));
        Play("wait 1.5");
        Assert.NotNull(Shown("HelperFinger"));
        Play("tap ClickerButton");
        Assert.Null(Shown("HelperFinger"));
    }
}
