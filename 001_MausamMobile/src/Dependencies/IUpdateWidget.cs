using System.Threading.Tasks;

namespace Mausam.Mobile.Dependencies
{
    /// <summary>
    /// Rebuilds the home-screen widget from the saved location.
    /// </summary>
    public interface IUpdateWidget
    {
        Task UpdateData(string token = null);
    }
}
