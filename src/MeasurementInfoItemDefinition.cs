using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Measurement setting item which is controlled by command
    /// </summary>
    public class MeasurementInfoItemDefinition : IRowDefinition
    {
        /// <summary>
        /// Null string
        /// </summary>
        public const string NullString = "";

        /// <summary>
        /// Construct instance of measurement setting
        /// </summary>
        /// <param name="categoryName">Belongs to which measurement results category</param>
        /// <param name="measName">Measurement item name</param>
        public MeasurementInfoItemDefinition(string categoryName, string measName)
        {
            // Parent is not set here and must be assigned by whoever places the item in a
            // category.
            CategoryName = categoryName;
            Name = measName;
        }

        /// <summary>
        /// Parent node
        /// </summary>
        public ICategory Parent { get; set; }

        //item name
        public string Name { get; set; }

        // which category the item belongs to
        public string CategoryName { get; set; }

        //Method update the measurement results item
        public UpdateMeasItemTextHandler UpdateResultHandler { get; set; }

        // boolean parameter to indicate is item enabled
        public IBooleanParameter EnableData { get; set; }

        //special content of this item
        public object Appendix { get; set; }


        /// <summary>
        /// Enable state
        /// </summary>
        public bool Enabled
        {
            // An item with no EnableData is always disabled.
            get { return EnableData != null && EnableData.Value; }
        }

        /// <summary>
        /// Calculated string content of item
        /// </summary>
        public string Value
        {
            // Recomputed on every read by calling the handler with this item; without a handler it
            // is NullString.
            get { return UpdateResultHandler != null ? UpdateResultHandler(this) : NullString; }
        }

        /// <summary>
        /// Make string representation of this item
        /// </summary>
        public override string ToString()
        {
            // Returns null when Name is unset.
            return Name;
        }
    }
}
