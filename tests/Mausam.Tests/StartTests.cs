/*
 * Boots the app at Delhi's location and checks that the rendered screen text names New Delhi.
 */
using AndroidLauncher;
using Xamarin.Essentials;
using Xunit;

namespace Mausam.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void StartShowsTheWeatherOfTheNearestStation()
        {
            DeviceState.Location = ParseLocation(Delhi);
            Boot();
            string screen = Phone.Screen();
            Assert.Contains("New Delhi", screen);
        }
    }
}
