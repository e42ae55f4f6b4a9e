/*
 * Subtype of WebServiceException whose parameterless constructor uses a fixed not-subscribed
 * message, while the other constructor takes a custom message.
 */
using System;

namespace Retail.Util
{
    [Serializable]
    public class NotSubscribedException : WebServiceException
    {
        public NotSubscribedException() : base("You are not subscribed in Web Service")
        {
        }

        public NotSubscribedException(string exception) : base(exception)
        {
        }
    }
}
