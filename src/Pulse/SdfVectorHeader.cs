using System.IO;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Represents a vector header in an SDF file
    /// </summary>
    internal class SdfVectorHeader : SdfRecord
    {
        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType
        {
            // The size is fixed rather than taken from the file, and the setter discards any
            // assigned value.
            get { return RecordType.VectorHeader; }
        }

        /// <summary>
        /// Gets or sets the record size
        /// </summary>
        public override int RecordSize
        {
            // The fields in ReadValues take 12 bytes: one 4-byte int and four 2-byte shorts. The
            // remaining 6 bytes of the 18-byte size fall outside them.
            get { return 18; }
            set { }
        }

        /// <summary>
        /// Gets or sets the index of this record
        /// </summary>
        public int UniqueRecordPointer { get; set; }

        /// <summary>
        /// Gets or sets the row input channel  
        /// </summary>
        public short RowChannelRecord { get; set; }

        /// <summary>
        /// Gets or sets the column input channel  
        /// </summary>
        public short ColumnChannelRecord { get; set; }

        /// <summary>
        /// Gets or sets the row input channel power level 
        /// </summary>
        public short RowChannelPower { get; set; }

        /// <summary>
        /// Gets or sets the column input channel power level 
        /// </summary>
        public short ColumnChannelPower { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // The read order is the same as the write order below, apart from the base header.
            this.UniqueRecordPointer = ReadInt32(reader);
            this.RowChannelRecord = ReadInt16(reader);
            this.ColumnChannelRecord = ReadInt16(reader);
            this.RowChannelPower = ReadInt16(reader);
            this.ColumnChannelPower = ReadInt16(reader);
        }

        /// <summary>
        /// Write the record to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            // The base header is written first, so the record starts with the generic header
            // followed by these fields.
            base.WriteValues(writer);
            WriteValue(writer, this.UniqueRecordPointer);
            WriteValue(writer, this.RowChannelRecord);
            WriteValue(writer, this.ColumnChannelRecord);
            WriteValue(writer, this.RowChannelPower);
            WriteValue(writer, this.ColumnChannelPower);
        }
    }
}
