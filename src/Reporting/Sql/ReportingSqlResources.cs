namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// The messages of the SQL report repository.
    /// </summary>
    internal static class ReportingSqlResources
    {
        /// <summary>
        /// Gets the message for a missing connection string; {0} is the repository's type name.
        /// </summary>
        internal static string NoConnectionString => "The {0} has no connection string.";

        /// <summary>
        /// Gets the message for an item that isn't in the repository; {0} is the id, {1} the repository's type name.
        /// </summary>
        internal static string ItemNotFound => "The item {0} isn't in the {1}.";

        /// <summary>
        /// Gets the message for a report that isn't in the repository; {0} is the id.
        /// </summary>
        internal static string ReportNotFound => "The report {0} isn't in the repository.";

        /// <summary>
        /// Gets the message for a database older than required; {0} is the component, {1} the database's version, {2} the required version.
        /// </summary>
        internal static string UnsupportedDatabaseVersion => "The {0} requires database version {2} or later, but the database is at version {1}.";
    }
}
