using System;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// The exception thrown when a report isn't in a repository.
    /// </summary>
    public sealed class ReportNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportNotFoundException"/> class.
        /// </summary>
        /// <param name="message"> The message that describes the error. </param>
        public ReportNotFoundException(string message)
            : base(message)
        {
        }
    }
}
