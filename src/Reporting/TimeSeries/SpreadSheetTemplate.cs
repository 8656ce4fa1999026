using System.IO;

namespace FendaVia.Em2s.Reporting.TimeSeries
{
    /// <summary>
    /// Represents the template of a time series report's spreadsheet.
    /// </summary>
    public sealed class SpreadSheetTemplate
    {
        /// <summary>
        /// The content of the template.
        /// </summary>
        private readonly byte[] content;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadSheetTemplate"/> class.
        /// </summary>
        /// <param name="content"> The content of the template. </param>
        public SpreadSheetTemplate(byte[] content)
        {
            this.content = content;
        }

        /// <summary>
        /// Opens a read-only stream over the content of the template.
        /// </summary>
        /// <returns> The read-only stream. </returns>
        public Stream Open()
        {
            return new MemoryStream(content, false);
        }
    }
}
