/*
 * Sends exceptions to App Center crash reporting along with call-site details, and wraps an
 * exception as a failed service response.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;
using Mausam.Mobile.Models;
using System.Runtime.CompilerServices;

namespace Mausam.Mobile.GlobalHelpers
{
    public static class ErrorHelper
    {
        /// <summary>
        /// Extension method. The caller-info attributes fill in file, member and line at each call
        /// site, and these go with the tracked error as string properties.
        /// </summary>
        public static void Write(this Exception ex, [CallerFilePath] string filePath = "",
            [CallerMemberName] string methodName = "",
                [CallerLineNumber] int lineNumber = 0, string customMessage = "")
        {
            var values = new Dictionary<string, string>
            {
                { "filepath", filePath },
                { "methodName", methodName },
                { "lineNumber", lineNumber.ToString() },
            };
            Crashes.TrackError(ex, values);
        }

        /// <summary>
        /// Builds a failure response that holds the exception's message and the default value of T
        /// as data.
        /// </summary>
        public static ServiceResponse<T> GetServiceErrorObject<T>(Exception ex)
        {
            return new ServiceResponse<T>()
            {
                IsSuccessful = false,
                data = default,
                ErrorMessage = ex.Message
            };
        }
    }
}
