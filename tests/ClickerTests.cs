/*
 * Checks the clicker: taps shorten a countdown that ends in a crate drop, a full board stops it,
 * and the FasterCrates and GoldenFinger flags speed it up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClickerTests : GameTest
{
    [Fact]
    public void TapsTakeSecondsOffUntilACrateDropsAndAFullBoardStopsTheTimer()
    {
        Start();
        Play("tap ClickerButton");
        Assert.Equal("8", Clicker.Instance.SecondsText.text);
        for (int taps = 1; taps < 10 && Crates() == 0; taps++)
            Play("tap ClickerButton");
        Assert.Equal(1, Crates());
        Assert.Contains("sound: DropBox", Printed());

        // Five more crates by key B fill the six-cell board, so FullText shows and taps play no
        // clicker sound.
        Play("key B", "key B", "key B", "key B", "key B", "wait 10");
        Assert.Equal(6, Crates());
        Assert.NotNull(Shown("FullText"));
        Assert.Null(Shown("Seconds"));
        Printed();
        Play("tap ClickerButton");
        Assert.DoesNotContain("sound: Clicker", Printed());
    }

    [Fact]
    public void FasterCratesAndAHeldGoldenFingerSpeedTheClickerUp()
    {
        PlayerPrefs.SetInt("FasterCrates", 1);
        PlayerPrefs.SetInt("GoldenFinger", 1);
        Start();
        Play("hold ClickerButton 1");
        Assert.Equal(1, Crates());
        Assert.True(int.Parse(Clicker.Instance.SecondsText.text) < 5);
    }
}
