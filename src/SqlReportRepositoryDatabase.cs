using System.Data.Common;
using FendaVia.Em2s.Data.Sql;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides static methods to manipulate report definitions in an SQL database.
    /// </summary>
    internal static class SqlReportRepositoryDatabase
    {
        /// <summary>
        /// Application name attached to report repository database connections.
        /// </summary>
        private const string SqlReportRepositoryApplicationName = "Em2sSqlReportRepository";

        /// <summary>
        /// Throws if the database bound to the provided <paramref name="connectionString"/> is unsupported.
        /// </summary>
        /// <param name="provider"> The provider to the database. </param>
        /// <param name="connectionString"> The connection string to the database. </param>
        /// <param name="component"> The component checking the database. Used as application name in the database connection info. </param>
        public static void CheckRequiredDatabaseVersion(DbProviderFactory provider, string connectionString, object component)
        {
            // Argument validation
            ValidationHelper.IsNotNull(provider, nameof(provider));
            // A connection string that is only whitespace is rejected here, before any connection
            // is attempted.
            ValidationHelper.IsNotNullOrWhiteSpace(connectionString, nameof(connectionString));
            ValidationHelper.IsNotNull(component, nameof(component));
            // The fixed repository application name is passed together with the caller's
            // component. The version check itself, and what it throws on an unsupported database,
            // belong to SqlDatabase.
            SqlDatabase.CheckRequiredDatabaseVersion(provider, connectionString, component, SqlReportRepositoryApplicationName);
        }
    }
}
