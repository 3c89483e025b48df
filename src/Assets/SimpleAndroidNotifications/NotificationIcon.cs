/*
 * Enumerates seven named icon choices for the notification namespace.
 */
namespace Assets.SimpleAndroidNotifications {
    public enum NotificationIcon {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star,
        Troll
    }
}
