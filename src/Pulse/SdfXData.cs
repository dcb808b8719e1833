namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Represents an X data record in an SDF file
    /// </summary>
    internal class SdfXData : SdfRecord
    {
        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.XData; } }
    }
}
