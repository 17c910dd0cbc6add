/*
 * Gets the cyclone bulletins in the user's preferred language through CycloneApi, with
 * BaseService's Execute wrapping the call. The result is marked successful only when an envelope
 * comes back and reports success.
 */
using System.Threading.Tasks;
using IO.Swagger.Api;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services.Shared;

namespace Mausam.Mobile.Services
{
    /// <summary>
    /// Cyclone bulletins.
    /// </summary>
    public interface ICycloneServices
    {
        Task<ServiceResult<BulletinData>> GetNationalBulletin();
    }

    /// <summary>
    /// Cyclone services: the bulletins in the preferred language.
    /// </summary>
    public class CycloneServices : BaseService, ICycloneServices
    {
        private readonly CycloneApi _cycloneApi = new CycloneApi();

        public async Task<ServiceResult<BulletinData>> GetNationalBulletin()
        {
            var response = await Execute<BulletinData, BulletinResponse>(
                action: () => _cycloneApi.CycloneGetBulletinsAsync(Singleton.Instanance.UserDetailsModel.PreferredLanguage), methodName: nameof(GetNationalBulletin));

            // If the envelope is null or unsuccessful, Item1 stays as Execute built it, and Result
            // is not set here.
            if (response.Item2 != null && response.Item2.IsSuccessful)
            {
                response.Item1.IsSuccess = true;
                response.Item1.Result = response.Item2.Data;
            }
            return response.Item1;
        }
    }
}
