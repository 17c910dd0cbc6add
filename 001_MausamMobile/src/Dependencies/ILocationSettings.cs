using System.Threading.Tasks;

namespace Mausam.Mobile.Dependencies
{
    /// <summary>
    /// Asks the user to switch location on; true when it is on.
    /// </summary>
    public interface ILocationSettings
    {
        Task<bool> TurnOnGPS();
    }
}
