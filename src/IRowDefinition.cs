using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// A single row in a table-form result view, grouped under a category. Name and CategoryName
    /// should be non-null so that display code can use them without checks.
    /// </summary>
    public interface IRowDefinition
    {
        /// <summary>
        /// Gets or sets the Parent Category (may be null).
        /// </summary>
        ICategory Parent { get; set; }

        /// <summary>
        /// The row name (can be blank). Should not be null.
        /// </summary>
        string Name { get; } 

        /// <summary>
        /// Allows the row to be turned off. 
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// The category name (can be blank). Should not be null.
        /// </summary>
        string CategoryName  { get; }


        /// <summary>
        /// The value to be displayed (can be blank or null).
        /// </summary>
        string Value { get; }
    }
}
