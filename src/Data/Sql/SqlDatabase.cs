using System;
using System.Data.Common;
using System.Globalization;
using FendaVia.Em2s.Reporting.Sql;

namespace FendaVia.Em2s.Data.Sql
{
    /// <summary>
    /// Provides static methods to check SQL databases.
    /// </summary>
    internal static class SqlDatabase
    {
        /// <summary>
        /// The lowest database version this code works with, as written by the schema in its version table.
        /// </summary>
        private const int RequiredDatabaseVersion = 1;

        /// <summary>
        /// Throws if the database bound to the provided <paramref name="connectionString"/> is older than the <see cref="RequiredDatabaseVersion"/>.
        /// </summary>
        /// <param name="provider"> The provider to the database. </param>
        /// <param name="connectionString"> The connection string to the database. </param>
        /// <param name="component"> The component checking the database. Used in the application name of the database connection info. </param>
        /// <param name="applicationName"> The application name attached to the database connection. </param>
        public static void CheckRequiredDatabaseVersion(DbProviderFactory provider, string connectionString, object component, string applicationName)
        {
            var builder = provider.CreateConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            builder["Application Name"] = applicationName + "." + component.GetType().Name;

            using (var connection = provider.CreateConnection())
            {
                connection.ConnectionString = builder.ConnectionString;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT \"Version\" FROM \"DatabaseVersion\"";
                    var version = Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                    if (version < RequiredDatabaseVersion)
                    {
                        throw new NotSupportedException(ReportingSqlResources.UnsupportedDatabaseVersion.FormatCurrentCulture(component.GetType().Name, version, RequiredDatabaseVersion));
                    }
                }
            }
        }
    }
}
