/*
 * Generic reply envelope: success and error text, a success flag, and a payload of type Data in
 * the lowercase data property.
 */
using System;
using Newtonsoft.Json;

namespace Mausam.Mobile.Models
{
    /// <summary>
    /// Service response.
    /// </summary>
    public class ServiceResponse<Data>
    {
		public string SuccessMessage { set; get; }

		public string ErrorMessage { set; get; }

		public Boolean IsSuccessful { set; get; }

		public Data data { set; get; }

	}
}
