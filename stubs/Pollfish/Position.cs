// Stand-in for the Pollfish survey service: where the survey indicator sits on screen.
public enum Position
{
    TOP_LEFT,
    BOTTOM_LEFT,
    TOP_RIGHT,
    BOTTOM_RIGHT,
    MIDDLE_LEFT,
    MIDDLE_RIGHT
}
