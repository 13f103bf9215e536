/*
 * Checks the game's calls to outside services as lines in the printed log. These are reminders
 * scheduled on pause and cancelled by the next load, pages opened from settings, analytics events
 * with a flush on quit, and each sound clip.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    [Fact]
    public void LeavingTheGameSchedulesTheRemindersWhichTheNextStartCancels()
    {
        Start();
        Play("wait 1", "pause");
        string printed = Printed();
        Assert.Contains("notification in 900 s: Your bank is full - Come back to spend your coins!", printed);
        var manager = UnityEngine.Object.FindObjectOfType<NotificationsManager>();
        // Reminder lines are those carrying the app identifier between " s: " and " - "; in
        // "notification in 900 s: ..." the third space-separated word, 900, is the delay in
        // seconds.
        string[] reminders = printed.Split(Environment.NewLine).Where(l => l.Contains(" s: " + Application.identifier + " - ")).ToArray();
        // The delays must equal hoursLst times 3600 in the same order, and each message must
        // appear in exactly one reminder.
        Assert.Equal(manager.hoursLst.Select(h => h * 3600), reminders.Select(l => int.Parse(l.Split(' ')[2])));
        foreach (string message in manager.messagesLst)
            Assert.Single(reminders, l => l.EndsWith(" - " + message));

        Play("quit");
        // Called only to drain the log, so the next check sees just what Host.Load prints.
        Printed();
        Host.Load();
        Assert.Contains("notifications: all cancelled", Printed());
    }

    [Fact]
    public void FeedbackAndMoreGamesOpenTheirPages()
    {
        Start();
        Play("tap SettingsButton", "tap FeedbackButton", "tap MoreGamesButton");
        string printed = Printed();
        Assert.Contains("open url: http://studio.example/pages/contact/", printed);
        Assert.Contains("open url: https://play.google.com/store/search?q=pub%3A%20Sample%20Studio&c=apps", printed);
    }

    [Fact]
    public void DropsAndDiscoveriesAreSentAndFlushedOnQuit()
    {
        Saved(0, 0, 0, 0);
        Start();
        Play("wait 1", "key B", "wait 1");
        Assert.Contains("analytics: Drop_Box", Printed());
        Discover();
        string printed = Printed();
        Assert.Contains("analytics: MinionDiscovered", printed);
        Assert.Contains("analytics: DiscoverWorld1_Minion1", printed);
        Play("tap SettingsButton");
        Assert.Contains("analytics: SettingsButton", Printed());
        Play("quit");
        // The flush must be the very last line printed on quit.
        Assert.EndsWith("analytics: flush", Printed().Trim());
    }

    [Fact]
    public void EverySoundPlaysItsOwnClipByValueOrName()
    {
        Start();
        Play("tap SettingsButton", "tap SettingsCloseButton");
        string printed = Printed();
        Assert.Contains("sound: OpenPanel", printed);
        Assert.Contains("sound: ClosePanel", printed);
        foreach (Sounds sound in Enum.GetValues<Sounds>())
        {
            SoundManager.Instance.PlaySound(sound);
            // Each Printed call returns only output since the previous one, so exactly one line is
            // expected per play.
            Assert.Equal("sound: " + sound + Environment.NewLine, Printed());
            // The lower case name plays the same clip as the enum value, so lookup by name ignores
            // case.
            SoundManager.Instance.PlaySound(sound.ToString().ToLowerInvariant());
            Assert.Equal("sound: " + sound + Environment.NewLine, Printed());
        }
    }
}
