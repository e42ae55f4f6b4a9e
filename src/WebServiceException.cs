/*
 * Base exception for web service failures, carrying a message and optionally the inner exception
 * that caused it. The expired, invalid-token and not-subscribed exceptions derive from it.
 */
using System;

namespace Retail.Util
{
    [Serializable]
    public class WebServiceException : Exception
    {
        public WebServiceException(string exception) : base(exception)
        {
        }

        public WebServiceException(string exception, Exception ex) : base(exception, ex)
        {
        }
    }
}
