using Microsoft.EntityFrameworkCore;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Represents a <see cref="DbContext"/> for the reports data model.
    /// </summary>
    internal sealed class ReportDatabaseContext : DbContext
    {
        /// <summary>
        /// The database connection.
        /// </summary>
        private readonly string connection;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDatabaseContext"/> class using the provided <paramref name="connection"/>.
        /// </summary>
        /// <param name="connection"> The <see cref="DbContext"/> connection. </param>
        public ReportDatabaseContext(string connection)
        {
            // Argument validation
            ValidationHelper.IsNotNull(connection, nameof(connection));

            // Only null is rejected here. An empty or malformed connection string is stored as
            // given and first reaches the provider in OnConfiguring.
            this.connection = connection;
        }

        /// <summary>
        /// Gets the <see cref="ReportDatabase"/> set.
        /// </summary>
        public DbSet<ReportDatabase> Reports => Set<ReportDatabase>();

        /// <summary>
        /// Gets the <see cref="TimeSeriesReportGeneratorDatabase"/> set.
        /// </summary>
        public DbSet<TimeSeriesReportGeneratorDatabase> TimeSeriesReportGenerators => Set<TimeSeriesReportGeneratorDatabase>();

        /// <summary>
        /// Gets the <see cref="MailReportPublicationProviderDatabase"/> set.
        /// </summary>
        public DbSet<MailReportPublicationProviderDatabase> MailReportPublicationProvider => Set<MailReportPublicationProviderDatabase>();

        /// <summary>
        /// Configures the database context.
        /// </summary>
        /// <param name="optionsBuilder"> The options builder. </param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Each context instance connects with the string it was built with, instead of taking
            // options from outside.
            optionsBuilder.UseSqlServer(connection);
        }

        /// <summary>
        /// Builds the database model.
        /// </summary>
        /// <param name="modelBuilder"> The model builder. </param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Column length for serialized recurring periods. The column is non-Unicode, so JSON
            // text longer than 1000 characters does not fit in it.
            const int MaxReportSerialization = 1000;

            // Map report data model
            modelBuilder.Entity<ReportDatabase>().ToTable("Report");
            {
                // Name
                modelBuilder
                    .Entity<ReportDatabase>()
                    .Property(e => e.Name)
                    .HasMaxLength(200)
                    .IsUnicode(false)
                    .IsRequired(true);

                // Description
                modelBuilder
                    .Entity<ReportDatabase>()
                    .Property(e => e.Description)
                    .HasMaxLength(200)
                    .IsUnicode(false)
                    .IsRequired(true);
            }

            // Map report generator data model
            modelBuilder.Entity<TimeSeriesReportGeneratorDatabase>().ToTable("TimeSeriesReportGenerator");
            // DefaultRecurringPeriod holds a JSON representation, capped by
            // MaxReportSerialization. Unlike the other string columns, it is not marked required
            // here.
            modelBuilder.Entity<MailReportPublicationProviderDatabase>().ToTable("MailReportPublicationProvider");
            {
                // DefaultRecurringPeriod
                modelBuilder
                    .Entity<MailReportPublicationProviderDatabase>()
                    .Property(e => e.DefaultRecurringPeriod)
                    .HasMaxLength(MaxReportSerialization)
                    .IsUnicode(false);
            }

            // Email may be up to 250 characters and Name up to 200. Both are non-Unicode and
            // required, so a user row needs both values.
            modelBuilder.Entity<MailReportPublicationProviderUserDatabase>().ToTable("MailReportPublicationProviderUser");
            {
                // Email
                modelBuilder
                    .Entity<MailReportPublicationProviderUserDatabase>()
                    .Property(e => e.Email)
                    .HasMaxLength(250)
                    .IsUnicode(false)
                    .IsRequired(true);

                // Name
                modelBuilder
                    .Entity<MailReportPublicationProviderUserDatabase>()
                    .Property(e => e.Name)
                    .HasMaxLength(200)
                    .IsUnicode(false)
                    .IsRequired(true);

                // MailReportPublicationProviderId
                modelBuilder
                    .Entity<MailReportPublicationProviderUserDatabase>()
                    .Property(e => e.MailReportPublicationProviderId)
                    .IsUnicode(false)
                    .IsRequired(true);
            }

            // The unique index allows a time series to appear only once per group within one
            // generator. The same series can still appear in other groups or in other generators.
            modelBuilder.Entity<ReportTimeSeriesDatabase>().ToTable("ReportTimeSeries");
            {
                // GroupId
                modelBuilder
                    .Entity<ReportTimeSeriesDatabase>()
                    .Property(e => e.GroupId)
                    .IsRequired(true);

                // TimeSeriesId
                modelBuilder
                    .Entity<ReportTimeSeriesDatabase>()
                    .Property(e => e.TimeSeriesId)
                    .IsRequired(true);

                // TimeSeriesReportGeneratorId
                modelBuilder
                    .Entity<ReportTimeSeriesDatabase>()
                    .Property(e => e.TimeSeriesReportGeneratorId)
                    .IsRequired(true);

                // Unique index added for <GroupId,TimeSeriesId,TimeSeriesReportGeneratorId>
                modelBuilder
                    .Entity<ReportTimeSeriesDatabase>()
                    .HasIndex(e => new { e.GroupId, e.TimeSeriesId, e.TimeSeriesReportGeneratorId })
                    .IsUnique();

                // Order
                modelBuilder
                    .Entity<ReportTimeSeriesDatabase>()
                    .Property(e => e.Order)
                    .IsRequired(true);
            }

            // Invoke base implementation
            base.OnModelCreating(modelBuilder);
        }
    }
}
