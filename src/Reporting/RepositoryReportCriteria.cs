using System;
using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// The criteria of the reports to find in an <see cref="IReportRepository"/>.
    /// </summary>
    public sealed class RepositoryReportCriteria
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryReportCriteria"/> class.
        /// </summary>
        public RepositoryReportCriteria()
        {
            Ids = new Collection<Guid>();
        }

        /// <summary>
        /// Gets the ids of the reports to find; all reports when empty.
        /// </summary>
        public Collection<Guid> Ids { get; }

        /// <summary>
        /// Gets or sets the optional <see cref="Reporting.ParentReportCriteria"/> of the reports to find.
        /// </summary>
        public ParentReportCriteria ParentReportCriteria { get; set; }
    }
}
