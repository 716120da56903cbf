/*
 * Exception type whose constructors pass any message and inner exception unchanged to the base
 * Exception.
 */
using System;

namespace JalneBex.ServiceModel
{
    public class QcException : Exception
    {
        public QcException()
        {
        }

        public QcException(string message) : base(message)
        {
        }

        /// <summary>
        /// The wrapped exception stays reachable through InnerException.
        /// </summary>
        public QcException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
