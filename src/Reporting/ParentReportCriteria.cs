using System;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// The criteria of the parent of the reports to find.
    /// </summary>
    public sealed class ParentReportCriteria
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParentReportCriteria"/> class.
        /// </summary>
        /// <param name="parentId"> The parent id of the reports to find; <see langword="null"/> for reports without parent. </param>
        public ParentReportCriteria(Guid? parentId)
        {
            ParentId = parentId;
        }

        /// <summary>
        /// Gets the parent id of the reports to find.
        /// </summary>
        public Guid? ParentId { get; }
    }
}
