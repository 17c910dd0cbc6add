namespace Mausam.Mobile.Services
{
    /// <summary>
    /// Analytics hook handed to pages through <see cref="Views.BasePage"/>; no member is called
    /// yet, so none is declared.
    /// </summary>
    public interface IAnalyticsService
    {
    }
}
