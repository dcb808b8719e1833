namespace BriroDor.Measurements.Pulse
{
    using System.IO;

    /// <summary>
    /// Represents a scan big header record in an SDF file
    /// </summary>
    internal class SdfScanBig : SdfRecord
    {
        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.ScanBig; } }

        /// <summary>
        /// Gets or sets the record size
        /// </summary>
        public override int RecordSize
        {
            // The size is fixed at 20 bytes, and assignments are ignored.
            get { return 20; }
            set { }
        }

        /// <summary>
        /// Gets or sets the index of this record
        /// </summary>
        public int UniqueRecordPointer { get; set; }

        /// <summary>
        /// Gets or sets the number of rows or column 
        /// </summary>
        public int NumberOfScans { get; set; }

        /// <summary>
        /// Gets or sets the last scan that was updated 
        /// </summary>
        public int LastScanIndex { get; set; }

        /// <summary>
        /// Gets or sets the swept or burst sweep type 
        /// </summary>
        public short ScanType { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // The base header is read first, then three 4-byte ints and one 2-byte short, which
            // take 14 bytes.
            base.ReadValues(reader);
            this.UniqueRecordPointer = ReadInt32(reader);
            // NumberOfScans and LastScanIndex are 4-byte ints here, whereas SdfScanStruct stores
            // them as 2-byte shorts.
            this.NumberOfScans = ReadInt32(reader);
            this.LastScanIndex = ReadInt32(reader);
            this.ScanType = ReadInt16(reader);
        }

        /// <summary>
        /// Write the record to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            base.WriteValues(writer);
            WriteValue(writer, this.UniqueRecordPointer);
            WriteValue(writer, this.NumberOfScans);
            WriteValue(writer, this.LastScanIndex);
            WriteValue(writer, this.ScanType);
        }
    }
}
