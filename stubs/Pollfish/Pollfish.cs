// Stand-in for the Pollfish survey service: a survey is present once initialised, and showing it completes it.
using System;

public static class Pollfish
{
    private static bool _present;
    private static bool _shown;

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
        _shown = true;
        _present = false;
        Console.WriteLine("survey: completed");
        PollfishEventListener.surveyCompleted();
    }

    public static void HidePollfish()
    {
        _shown = false;
    }

    /// <summary>
    /// The back key: closes a shown survey first; true when none was shown, so the app may quit.
    /// </summary>
    public static bool ShouldQuit()
    {
        bool quit = !_shown;
        _shown = false;
        return quit;
    }
}
