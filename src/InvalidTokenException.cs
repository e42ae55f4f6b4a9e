/*
 * Subtype of WebServiceException whose parameterless constructor uses a fixed invalid-token
 * message, while the other constructor takes a custom message.
 */
using System;

namespace Retail.Util
{
    [Serializable]
    public class InvalidTokenException : WebServiceException
    {
        public InvalidTokenException() : base("Connection Fail! Invalid Token!")
        {
        }

        public InvalidTokenException(string exception) : base(exception)
        {
        }
    }
}
