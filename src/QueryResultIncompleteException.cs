using System;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Represents an exception that is thrown when querying failed due to a missing result on one or
    /// more system segments.
    /// </summary>
    public class QueryResultIncompleteException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultIncompleteException"/> class.
        /// </summary>
        public QueryResultIncompleteException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultIncompleteException"/> class with a
        /// specified error message that describes the reason for the exception.
        /// </summary>
        /// <param name="message">Message containing the information about the reason for the exception.</param>
        public QueryResultIncompleteException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultIncompleteException"/> class with
        /// a specified inner exception.
        /// </summary>
        /// <param name="message">Message containing the information about the reason for the exception.</param>
        /// <param name="ex">Inner exception describing the reason for the exception.</param>
        public QueryResultIncompleteException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}
