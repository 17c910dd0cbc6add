/*
 * Plain data for one selectable language: id, display name, code and a selection flag.
 */
using IO.Swagger.Model;

namespace Mausam.Mobile.Models
{
	public class Languages
	{
		public int Id { get; set; }

		public string Language { get; set; }

		public string LanguageCode { get; set; }
		public bool IsSelected { get; set; }
	}

}
