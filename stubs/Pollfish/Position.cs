// Stand-in for the Pollfish survey service: where the survey indicator sits on screen.
public enum Position
{
    MIDDLE_LEFT
}
