namespace BriroDor.Measurements.Pulse
{
    using System.IO;

    /// <summary>
    /// Represents a comment header record in an SDF file
    /// </summary>
    internal class SdfComment : SdfRecord
    {
        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.Comment; } }

        /// <summary>
        /// Gets or sets the index of this record
        /// </summary>
        public int UniqueRecordPointer { get; set; }

        /// <summary>
        /// Gets or sets the header size of this comment
        /// </summary>
        public int HeaderSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the comment
        /// </summary>
        public int CommentSize { get; set; }

        /// <summary>
        /// Gets or sets the comment type
        /// </summary>
        public short CommentType { get; set; }

        /// <summary>
        /// Gets or sets the scope of the comment
        /// </summary>
        public short ScopeType { get; set; }

        /// <summary>
        /// Gets or sets the object's index number of the comment
        /// </summary>
        public short ScopeInfo { get; set; }

        /// <summary>
        /// Gets or sets the content of the comment
        /// </summary>
        public string Content { get; set; }
        
        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // Three ints and three shorts make up the fixed part before the comment text.
            this.UniqueRecordPointer = ReadInt32(reader);
            this.HeaderSize = ReadInt32(reader);
            this.CommentSize = ReadInt32(reader);
            this.CommentType = ReadInt16(reader);
            this.ScopeType = ReadInt16(reader);
            this.ScopeInfo = ReadInt16(reader);

            // CommentSize can be wrong for older records
            var commentSize = this.CommentSize < 0 ? this.RecordSize - this.HeaderSize : this.CommentSize;
            this.Content = ReadString(reader, commentSize);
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
            WriteValue(writer, this.CommentSize);
            WriteValue(writer, this.CommentType);
            WriteValue(writer, this.ScopeType);
            WriteValue(writer, this.ScopeInfo);
            // Record size may be larger than the string if padding is needed.
            WriteValue(writer, this.Content, RecordSize - HeaderSize);
        }
    }
}
