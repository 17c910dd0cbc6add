namespace Mausam.Mobile.Dependencies
{
    /// <summary>
    /// The device's id, sent with favourites and push tokens.
    /// </summary>
    public interface IDeviceId
    {
        string GetDeviceId();
    }
}
