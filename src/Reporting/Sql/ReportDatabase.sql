-- The report repository's schema (SQL Server), at the database version that SqlDatabase requires.

CREATE TABLE [DatabaseVersion] (
    [Version] int NOT NULL
);

INSERT INTO [DatabaseVersion] ([Version]) VALUES (1);

CREATE TABLE [TimeSeriesReportGenerator] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataBufferAfter] int NOT NULL,
    [DataBufferBefore] int NOT NULL,
    [SpreadsheetTemplate] varbinary(max) NULL,
    [SpreadsheetDefaultOutputFormat] int NOT NULL
);

CREATE TABLE [MailReportPublicationProvider] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DefaultRecurringPeriod] varchar(1000) NULL
);

CREATE TABLE [Report] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] varchar(200) NOT NULL,
    [Description] varchar(200) NOT NULL,
    [ParentId] uniqueidentifier NULL,
    [RecurringPeriod] nvarchar(max) NULL,
    [TimeSeriesReportGeneratorId] int NOT NULL REFERENCES [TimeSeriesReportGenerator] ([Id]),
    [MailReportPublicationProviderId] int NULL REFERENCES [MailReportPublicationProvider] ([Id])
);

CREATE TABLE [ReportTimeSeries] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupId] int NOT NULL,
    [Order] int NOT NULL,
    [TimeSeriesId] uniqueidentifier NOT NULL,
    [DisplayMode] nvarchar(max) NULL,
    [DisplayUnitId] uniqueidentifier NULL,
    [TimeSeriesReportGeneratorId] int NOT NULL REFERENCES [TimeSeriesReportGenerator] ([Id]) ON DELETE CASCADE
);

CREATE UNIQUE INDEX [IX_ReportTimeSeries_GroupTimeSeriesGenerator]
    ON [ReportTimeSeries] ([GroupId], [TimeSeriesId], [TimeSeriesReportGeneratorId]);

CREATE TABLE [MailReportPublicationProviderUser] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MailReportPublicationProviderId] int NOT NULL REFERENCES [MailReportPublicationProvider] ([Id]) ON DELETE CASCADE,
    [Email] varchar(250) NOT NULL,
    [Name] varchar(200) NOT NULL,
    [RecurringPeriod] nvarchar(max) NULL
);
