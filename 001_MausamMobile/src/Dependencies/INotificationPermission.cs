namespace Mausam.Mobile.Dependencies
{
    /// <summary>
    /// Asks for the permission to post notifications, where the platform needs one.
    /// </summary>
    public interface INotificationPermission
    {
        void AskForPermission();
    }
}
