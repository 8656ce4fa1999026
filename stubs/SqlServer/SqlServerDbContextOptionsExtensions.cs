// A stand-in for SQL Server: UseSqlServer hands on to PostgreSQL through Npgsql's EF Core provider.
namespace Microsoft.EntityFrameworkCore
{
    /// <summary>
    /// Configures a context for the SQL Server stand-in.
    /// </summary>
    public static class SqlServerDbContextOptionsExtensions
    {
        /// <summary>
        /// Configures the context to connect to the database of the provided <paramref name="connectionString"/>.
        /// </summary>
        /// <param name="optionsBuilder"> The options builder. </param>
        /// <param name="connectionString"> The connection string to the database. </param>
        /// <returns> The options builder. </returns>
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            return optionsBuilder.UseNpgsql(connectionString);
        }
    }
}
