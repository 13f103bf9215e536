/*
 * Switches music, sound and notifications off, restarts, and checks that all three stay off: zero
 * volumes, off sprites, no sound lines and no 900 second reminder on pause. Turning sound and
 * music back on brings back a click and a music volume of 0.6.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void MusicSoundAndNotificationsSwitchOffAndStayOff()
    {
        Start();
        Play("tap SettingsButton", "tap MusicButton", "tap SoundButton", "tap NotificationsButton");
        Assert.Null(Shown("NotificationCheck"));
        Restart();
        Printed();
        Assert.Equal(0f, Settings.Instance.MusicAudioSource.volume);
        Assert.Equal(0f, Settings.Instance.SoundAudioSource.volume);
        Assert.Same(Settings.Instance.MusicOffSpr, Settings.Instance.MusicImage.sprite);
        Assert.Same(Settings.Instance.SoundOffSpr, Settings.Instance.SoundImage.sprite);
        Play("tap SettingsButton");
        Assert.Null(Shown("NotificationCheck"));
        Play("key B", "pause");
        string printed = Printed();
        Assert.DoesNotContain("sound:", printed);
        Assert.DoesNotContain("notification in 900 s", printed);

        Play("resume", "tap SoundButton", "tap MusicButton");
        Assert.Contains("sound: ButtonClick", Printed());
        Assert.Equal(0.6f, Settings.Instance.MusicAudioSource.volume);
    }
}
