/*
 * Flattens a StationViewModel into a search-list entry, copying its id, names and coordinates and
 * recording whether the regional name should show.
 */
using IO.Swagger.Model;

namespace Mausam.Mobile.Models
{
	public class LocationModel
	{
		public LocationModel(StationViewModel stationViewModel, bool isRegionalVisible)
		{
			StationId = stationViewModel.StationId;
			Station = stationViewModel.Station;
			StationName_Regional =stationViewModel.StationRegional;
			Longitude = stationViewModel.Longitude;
			Lattitude = stationViewModel.Lattitude;
			IsRegionalVisible = isRegionalVisible;
		}

		public int? StationId { get; set; }
		public string Station { get; set; }
		public string StationName_Regional { get; set; }
		/// <summary>
		/// Coordinates are strings here, unlike the float values in FavouriteLocationsUI.
		/// </summary>
		public string Longitude { get; set; }
		public string Lattitude { get; set; }
		public bool IsRegionalVisible { get; set; }
	}
}
