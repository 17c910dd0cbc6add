/*
 * Two shapes of a location setting: LocationsData, keyed by Id for storage, and LocationsModel,
 * which carries an IsUpdate flag instead of an id. Both keep coordinates as strings.
 */
using SQLite;
using System;

namespace Mausam.Mobile.Models
{
	public class LocationsData
	{
		[PrimaryKey]
		public Int64 Id { set; get; }

		public string Latitude { set; get; }

		public string Longitude { set; get; }

		public string Language { set; get; }
	}

	public class LocationsModel
	{
		public bool IsUpdate { set; get; }

		public string Language { set; get; }

		public string Latitude { set; get; }

		public string Longitude { set; get; }


	}
}
