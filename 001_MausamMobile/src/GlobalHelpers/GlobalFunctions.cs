using Newtonsoft.Json;
using System;

namespace Mausam.Mobile.GlobalHelpers
{
    public class GlobalFunctions
    {
        /// <summary>
        /// Returns the deep copy of the object passes as parameter
        /// </summary>
        /// <typeparam name="T">Object Type to be copied</typeparam>
        /// <param name="object2Copy">object to copy </param>
        /// <param name="objectCopy">object where copy to be made</param>
        public static void DeepCopy<T>(T object2Copy, ref T objectCopy)
        {
            try
            {
                var jsonString = JsonConvert.SerializeObject(
                                     object2Copy, Formatting.None);

                objectCopy = JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
