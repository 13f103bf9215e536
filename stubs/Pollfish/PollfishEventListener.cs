// Stand-in for the Pollfish survey service: the survey's completed status, as the game polls it.
public static class PollfishEventListener
{
    private static bool _surveyCompleted;

    public static void surveyCompleted()
    {
        _surveyCompleted = true;
    }

    public static bool isSurveyCompleted()
    {
        return _surveyCompleted;
    }

    public static void resetStatus()
    {
        _surveyCompleted = false;
    }
}
