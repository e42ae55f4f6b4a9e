/*
 * Subtype of WebServiceException whose parameterless constructor uses a fixed expired-subscription
 * message, while the other constructor takes a custom message.
 */
using System;

namespace Retail.Util
{
    [Serializable]
    public class ExpiredWebServiceException : WebServiceException
    {
        public ExpiredWebServiceException() : base("Your Web Service Subscription is Expired")
        {
        }

        public ExpiredWebServiceException(string exception) : base(exception)
        {
        }
    }
}
