using System;

namespace FendaVia.Em2s.Data
{
    /// <summary>
    /// Represents a persisted item.
    /// </summary>
    public interface IPersistence
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        Guid Id { get; }
    }
}
