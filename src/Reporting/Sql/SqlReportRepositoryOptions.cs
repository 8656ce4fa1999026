namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>The options for <see cref="SqlReportRepository" />.</summary>
    public sealed class SqlReportRepositoryOptions
    {
        /// <summary>Initializes a new instance of the <see cref="SqlReportRepositoryOptions"/> class.</summary>
        public SqlReportRepositoryOptions()
        {
        }

        /// <summary>Gets or sets the database's connection string.</summary>
        public string ConnectionString { get; set; }
    }
}
