// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): the small icons a notification may show.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Heart
    }
}
