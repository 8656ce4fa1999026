// A stand-in for SQL Server: SqlClientFactory.Instance hands on to Npgsql's factory.
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    /// <summary>
    /// Gives the provider factory of the SQL Server stand-in.
    /// </summary>
    public static class SqlClientFactory
    {
        /// <summary>
        /// Gets the provider factory.
        /// </summary>
        public static DbProviderFactory Instance => NpgsqlFactory.Instance;
    }
}
