namespace BriroDor.Measurements.Pulse
{
    using System;
    using System.IO;

    /// <summary>
    /// Represents a scan structure in an SDF file
    /// </summary>
    internal class SdfScanStruct : SdfRecord
    {
        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.ScanStruct; } }

        /// <summary>
        /// Gets or sets the number of rows or column 
        /// </summary>
        public short NumberOfScans { get; set; }

        /// <summary>
        /// Gets or sets the last scan that was updated 
        /// </summary>
        public short LastScanIndex { get; set; }

        /// <summary>
        /// Gets or sets the swept or burst sweep type 0 or 1 
        /// </summary>
        public short ScanType { get; set; }

        /// <summary>
        /// Gets or sets the variable type float or double
        /// </summary>
        public NumberType ScanVariableType { get; set; }

        /// <summary>
        /// Gets or sets the individual variable X data 
        /// </summary>
        public SdfUnit ScanUnit { get; set; }

        /// <summary>
        /// Gets or sets the indiivdual variable X data
        /// </summary>
        public Array Content { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // The fixed part of this record is read first. The number of values that follow
            // depends on RecordSize.
            this.NumberOfScans = ReadInt16(reader);
            this.LastScanIndex = ReadInt16(reader);
            this.ScanType = ReadInt16(reader);
            // ScanVariableType decides the element type that ReadArray produces for Content.
            this.ScanVariableType = ReadEnum<NumberType>(reader);
            // The unit is embedded as 22 bytes directly after the type.
            this.ScanUnit = SdfUnit.ReadUnit(reader);

            // Number of times to remove buggy SDF data
            var count = Math.Min(this.NumberOfScans, ((this.RecordSize - 36) / 4));

            // Only read up to the record size to ignore padding
            this.Content = ReadArray(reader, this.ScanVariableType, count);
        }

        /// <summary>
        /// Write the record to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            // Content is written in full. On a later read, only as many values as RecordSize
            // allows are taken back.
            base.WriteValues(writer);
            WriteValue(writer, this.NumberOfScans);
            WriteValue(writer, this.LastScanIndex);
            WriteValue(writer, this.ScanType);
            WriteValue(writer, this.ScanVariableType);
            this.ScanUnit.Write(writer);
            WriteArray(writer, this.Content);
        }
    }
}
