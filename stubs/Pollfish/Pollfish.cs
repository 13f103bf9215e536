// Stand-in for the Pollfish survey service: a survey is present once initialised, and showing it completes it.
using System;

public static class Pollfish
{
    private static bool _present;

    public static void PollfishInitFunction(int position, int padding, string apiKey, bool debugMode, bool customMode)
    {
        _present = true;
    }

    public static bool IsPollfishPresent()
    {
        return _present;
    }

    public static void ShowPollfish()
    {
        if (!_present)
            return;

        // The player answers at once; the survey is used up until the next initialisation.
        _present = false;
        Console.WriteLine("survey: completed");
        PollfishEventListener.surveyCompleted();
    }

    public static void HidePollfish()
    {
    }

    /// <summary>The back key; a survey is answered as soon as it is shown, so none is left to close.</summary>
    public static void ShouldQuit()
    {
    }
}
