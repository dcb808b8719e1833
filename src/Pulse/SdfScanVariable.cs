namespace BriroDor.Measurements.Pulse
{
    using System;
    using System.IO;

    /// <summary>
    /// Represents a scan variable in an SDF file
    /// </summary>
    internal class SdfScanVariable : SdfRecord
    {
        /// <summary>
        /// The fixed length of the scan identifier string
        /// </summary>
        private const int ScanIdLength = 10;

        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.ScanVariable; } }

        /// <summary>
        /// Gets or sets the index of this record
        /// </summary>
        public int UniqueRecordPointer { get; set; }

        /// <summary>
        /// Gets or sets the size of this record
        /// </summary>
        public int HeaderSize { get; set; }

        /// <summary>
        /// Gets or sets the scan base type
        /// </summary>
        public short ScanBaseType { get; set; }

        /// <summary>
        /// Gets or sets the scan order type
        /// </summary>
        public short ScanOrderType { get; set; }

        /// <summary>
        /// Gets or sets the data record number
        /// </summary>
        public short DataRecordNumber { get; set; }

        /// <summary>
        /// Gets or sets the scan identifier
        /// </summary>
        public string ScanId { get; set; }

        /// <summary>
        /// Gets or sets the scan variable type
        /// </summary>
        public NumberType ScanVariableType { get; set; }

        /// <summary>
        /// Gets or sets the scan variable units
        /// </summary>
        public SdfUnit ScanUnit { get; set; }
        
        /// <summary>
        /// Gets or sets the scan variable content
        /// </summary>
        public Array Content { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // The fixed fields come first. HeaderSize marks where the value array begins within
            // the record.
            this.UniqueRecordPointer = ReadInt32(reader);
            this.HeaderSize = ReadInt32(reader);
            this.ScanBaseType = ReadInt16(reader);
            this.ScanOrderType = ReadInt16(reader);
            this.DataRecordNumber = ReadInt16(reader);
            this.ScanId = ReadString(reader, ScanIdLength);
            this.ScanVariableType = ReadEnum<NumberType>(reader);
            this.ScanUnit = SdfUnit.ReadUnit(reader);
            // The values fill the space from HeaderSize to RecordSize at 4 bytes each. For
            // example, RecordSize 120 with HeaderSize 56 gives (120 - 56) / 4 = 16 values.
            var count = (this.RecordSize - this.HeaderSize) / 4;
            // The element type comes from ScanVariableType, while the count always assumes 4 bytes
            // per value.
            this.Content = ReadArray(reader, this.ScanVariableType, count);
        }

        /// <summary>
        /// Write the record to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            base.WriteValues(writer);
            WriteValue(writer, this.UniqueRecordPointer);
            WriteValue(writer, this.HeaderSize);
            WriteValue(writer, this.ScanBaseType);
            WriteValue(writer, this.ScanOrderType);
            WriteValue(writer, this.DataRecordNumber);
            WriteValue(writer, this.ScanId, ScanIdLength);
            WriteValue(writer, this.ScanVariableType);
            this.ScanUnit.Write(writer);
            // Content is written as it is, so it must match the RecordSize and HeaderSize used
            // when the record is read back.
            WriteArray(writer, this.Content);
        }
    }
}
