using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Stores report details.
    /// </summary>
    public interface IReportRepository
    {
        /// <summary>Removes a report's details from the repository.</summary>
        /// <param name="id">The report's ID.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken" />.</param>
        Task DeleteAsync(Guid id, CancellationToken cancellationToken);

        /// <summary>Finds the details of the reports that meet the <paramref name="criteria" />.</summary>
        /// <param name="criteria">The criteria the reports meet.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken" />.</param>
        /// <returns>The details of the reports found.</returns>
        Task<IReadOnlyCollection<IReportPersistence>> FindAsync(RepositoryReportCriteria criteria, CancellationToken cancellationToken);

        /// <summary>Creates a report's details when its ID is <see cref="Guid.Empty" />, else updates them.</summary>
        /// <param name="report">The report's details.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken" />.</param>
        /// <returns>The report's ID.</returns>
        Task<Guid> SaveAsync(IReportPersistence report, CancellationToken cancellationToken);
    }
}
