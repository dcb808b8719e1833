namespace BriroDor.Measurements.Pulse
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Represents a Y data record in an SDF file
    /// </summary>
    internal class SdfYData : SdfRecord
    {
        /// <summary>
        /// Used to remember the data position
        /// </summary>
        private long _dataPosition;

        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.YData; } }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // we just remember where the data is in the file
            base.ReadValues(reader);
            // Only the position just past the header is recorded. The sample values are read later
            // through ReadSingleData or ReadDoubleData.
            this._dataPosition = reader.BaseStream.Position;
        }

        /// <summary>
        /// Resets the position so it can be re-read
        /// </summary>
        /// <param name="reader">The open reader</param>
        public void ResetPosition(BinaryReader reader)
        {
            // This returns the stream to the first sample, so the data can be read again from the
            // start.
            reader.BaseStream.Seek(this._dataPosition, SeekOrigin.Begin);
        }

        /// <summary>
        /// Reads the data from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        /// <param name="count">The number of points to read</param>
        /// <param name="readAction">The action to invoke when reading the data</param>
        public void ReadSingleData(
            BinaryReader reader,
            int count, 
            Action<float> readAction)
        {
            // Reading stops early at end of stream, so a short file yields fewer than count
            // callbacks instead of throwing.
            for (int i = 0; i < count; i++)
            {
                // The stream must support Length and Position for this check to work.
                if (reader.BaseStream.Position == reader.BaseStream.Length)
                {
                    break;
                }

                readAction(ReadSingle(reader));
            }
        }

        /// <summary>
        /// Reads the data from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        /// <param name="count">The number of points to read</param>
        /// <param name="readAction">The action to invoke when reading the data</param>
        public void ReadDoubleData(
            BinaryReader reader,
            int count,
            Action<double> readAction)
        {
            // This has the same end-of-stream behaviour as ReadSingleData, but for 8-byte values.
            for (int i = 0; i < count; i++)
            {
                if (reader.BaseStream.Position == reader.BaseStream.Length)
                {
                    break;
                }

                readAction(ReadDouble(reader));
            }
        }

        /// <summary>
        /// Writes the data to the specified writer
        /// </summary>
        /// <param name="writer">The writer</param>
        /// <param name="data">The data to write</param>
        public void WriteData(BinaryWriter writer, IEnumerable<float> data)
        {
            // Values are written in enumeration order with no count or header, so the reader must
            // know the count and the element type.
            foreach (var value in data)
            {
                WriteValue(writer, value);
            }
        }

        /// <summary>
        /// Writes the data to the specified writer
        /// </summary>
        /// <param name="writer">The writer</param>
        /// <param name="data">The data to write</param>
        public void WriteData(BinaryWriter writer, IEnumerable<double> data)
        {
            foreach (var value in data)
            {
                WriteValue(writer, value);
            }
        }

        /// <summary>
        /// Writes the data to the specified writer
        /// </summary>
        /// <param name="writer">The writer</param>
        /// <param name="value">The point to write</param>
        public void WriteData(BinaryWriter writer, float value)
        {
             // A single point is written as one 4-byte float with no framing, so callers can
             // stream samples one at a time.
             WriteValue(writer, value);
        }

        /// <summary>
        /// Writes the data to the specified writer
        /// </summary>
        /// <param name="writer">The writer</param>
        /// <param name="value">The point to write</param>
        public void WriteData(BinaryWriter writer, double value)
        {
            // A single point is written as one 8-byte double with no framing.
            WriteValue(writer, value);
        }
    }
}
