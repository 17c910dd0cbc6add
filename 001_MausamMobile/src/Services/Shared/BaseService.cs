using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Mausam.Mobile.GlobalHelpers;
using static Mausam.Mobile.GlobalHelpers.EnumHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Translations;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System.Collections.Generic;
using IO.Swagger.Model;
using AppHelper = Mausam.Mobile.GlobalHelpers.Singleton;
using System.Runtime.CompilerServices;

namespace Mausam.Mobile.Services.Shared
{
    /// <summary>
    /// Base service.
    /// </summary>
    public class BaseService
    {
        public static Func<ServiceResult<string>, Task<bool>> OnCommonError;

        /// <summary>
        /// Runs a service call and returns both the wrapped result and the raw response. IsSuccess
        /// is never set to true here; the caller sets it after checking the response. With no
        /// network the action is not run and the response is default (null for reference types).
        /// </summary>
        public async Task<(ServiceResult<TResult> result, TResponse responseData)> Execute<TResult, TResponse>(Func<Task<TResponse>> action, bool isToHandleCommonScenarios = true, [CallerMemberName] string methodName = "")
        {
            var result = new ServiceResult<TResult>();
            TResponse responseData = default(TResponse);

            if (IsNetworkConnected(result))
            {
                try
                {
                    Stopwatch timer = new Stopwatch();
                    timer.Start();

                    responseData = await action();

                    timer.Stop();
                    // Integer division truncates, so 4999 ms counts as 4 seconds and is below the
                    // threshold.
                    long seconds = timer.ElapsedMilliseconds / 1000;
                    if (seconds >= 5)
                    {
                        var data = new Dictionary<string, string> { { methodName, string.Format("{0}", seconds) } };
                    }

                    // The response type is read by reflection so any generated response with an
                    // ErrorMessage string property can report a server error. A null response
                    // throws here and is caught below as a failure.
                    var propInfo = responseData.GetType().GetProperty("ErrorMessage");

                    if (propInfo != null)
                    {
                        var errorMessage = propInfo.GetValue(responseData) as string;
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            result.ErrorMessage = errorMessage;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the call or the reflection above becomes a failed result
                    // carrying the exception message.
                    result.ErrorMessage = ex.Message;
                    result.IsSuccess = false;
                }
            }
            return (result, responseData);
        }

        /// <summary>
        /// Sets the no-network error on the given result and returns false when offline, so callers
        /// can skip the request.
        /// </summary>
        public bool IsNetworkConnected<T>(ServiceResult<T> serviceResult)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                serviceResult.IsSuccess = false;
                serviceResult.ErrorMessage = AppResources.Label_NoNetwork;
                serviceResult.ErrorCodes = ErrorCodes.NoNetwork;
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Service result.
    /// </summary>
    public class ServiceResult<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceResult{T}"/> class.
        /// </summary>
        public ServiceResult()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceResult{T}"/> class.
        /// </summary>
        /// <param name="isSucess">If set to <c>true</c> is sucess.</param>
        /// <param name="errorMessages">Error messages.</param>
        public ServiceResult(bool isSucess, string errorMessages, ErrorCodes errorCodes)
        {
            IsSuccess = isSucess;
            ErrorMessage = errorMessages;
            ErrorCodes = errorCodes;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ServiceResult{T}"/> is success.
        /// </summary>
        /// <value><c>true</c> if is success; otherwise, <c>false</c>.</value>
        public bool IsSuccess
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage
        {
            get;
            set;
        }

        public ErrorCodes ErrorCodes
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public T Result
        {
            get;
            set;
        }
    }
}
