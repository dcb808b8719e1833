using System;
using System.IO;
using System.Linq;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Represents a file header in an SDF file
    /// </summary>
    internal class SdfFileHeader : SdfRecord
    {
        /// <summary>
        /// The fixed length of the of the application version string
        /// </summary>
        private const int ApplicationVersionLength = 8;

        /// <summary>
        /// Gets the type of the record
        /// </summary>
        public override RecordType RecordType { get { return RecordType.FileHeader; } }

        /// <summary>
        /// Gets or sets the record size
        /// </summary>
        public override int RecordSize
        {
            // The header size is fixed at 116 bytes, and assignments are ignored.
            get { return 116; }
            set { }
        }

        /// <summary>
        /// Gets or sets the SDF file revision number. 
        /// Probably not needed, 200 for our version.
        /// </summary>
        public short RevisionNumber { get; set; }

        /// <summary>
        /// Gets or sets an index indicating which application wrote the file  
        /// </summary>
        public short Application { get; set; }

        /// <summary>
        /// Gets or sets the year that the file was written
        /// </summary>
        public short YearStamp { get; set; }

        /// <summary>
        /// Gets or sets the month/tenth day that the file was written
        /// </summary>
        public short MonthDayStamp { get; set; }

        /// <summary>
        /// Gets or sets the hour and minute the file was written
        /// </summary>
        public short HourMinStamp { get; set; }

        /// <summary>
        /// Gets or sets the host application version
        /// </summary>
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Gets or sets the number of data headers in the file
        /// </summary>
        public short NumberOfDataHeaders { get; set; }

        /// <summary>
        /// Gets or sets the number of vector headers in the file
        /// </summary>
        public short NumberOfVectorHeaders { get; set; }

        /// <summary>
        /// Gets or sets the number of channel headers in the file
        /// </summary>
        public short NumberOfChannelHeaders { get; set; }

        /// <summary>
        /// Gets or sets the number of unique records in the file
        /// </summary>
        public short NumberOfUniqueRecords { get; set; }

        /// <summary>
        /// Gets or sets the number of scan structures in the file
        /// </summary>
        public short NumberOfScanStructs { get; set; }

        /// <summary>
        /// Gets or sets the number of X data records in the file
        /// </summary>
        public short NumberOfXDataRecords { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first data header
        /// </summary>
        public int DataHeaderOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first vector header
        /// </summary>
        public int VectorHeaderOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first channel header
        /// </summary>
        public int ChannelHeaderOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first unique record
        /// </summary>
        public int UniqueRecordOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the scan structure record
        /// </summary>
        public int ScanStructOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first x data record
        /// </summary>
        public int XDataOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first y data record
        /// </summary>
        public int YDataOffset { get; set; }

        /// <summary>
        /// Gets or sets the number of scan big records in the file
        /// </summary>
        public short NumberOfScanBigRecords { get; set; }

        /// <summary>
        /// Gets or sets the number of comments in the file
        /// </summary>
        public short NumberOfComments { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first scan big record
        /// </summary>
        public int ScanBigRecordOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the first comment record
        /// </summary>
        public int CommentOffset { get; set; }

        /// <summary>
        /// Gets or sets the absolute bye offset to the next file record
        /// </summary>
        public int NextSdfFileOffset { get; set; }

        /// <summary>
        /// Gets or sets the number of measurement headers in the file
        /// </summary>
        public short NumberOfMeasurementHeaders { get; set; }

        /// <summary>
        /// Gets or sets the time the file was written in seconds from 1/1/1600, 0 = 0hr 0min, 24 = 12hr 24min
        /// </summary>
        public double SecondsStamp { get; set; }

        /// <summary>
        /// Gets or sets the total size of Y data in 16 bit words
        /// </summary>
        public long YDataSize { get; set; }

        /// <summary>
        /// Gets or sets the seconds since 1/1/1950
        /// </summary>
        public short TriggerTimeEpochNumber { get; set; }

        /// <summary>
        /// Gets or sets the fixed point seconds of the trigger time
        /// </summary>
        public int TriggerTimeSeconds { get; set; }

        /// <summary>
        /// Gets or sets the GPS nanoseconds of the trigger time
        /// </summary>
        public int TriggerTimeNanoSeconds { get; set; }

        /// <summary>
        /// Gets or sets the time uncertainty in seconds beween one module and the first module of that batch
        /// </summary>
        public double TriggerTimeUncertainty { get; set; }

        /// <summary>
        /// Reads the record from a file stream
        /// </summary>
        /// <param name="reader">The open reader</param>
        protected override void ReadValues(BinaryReader reader)
        {
            // The field order here defines the header layout. WriteValues writes the same fields
            // in the same order.
            this.RevisionNumber = ReadInt16(reader);
            this.Application = ReadInt16(reader);
            this.YearStamp = ReadInt16(reader);
            this.MonthDayStamp = ReadInt16(reader);
            this.HourMinStamp = ReadInt16(reader);
            this.ApplicationVersion = ReadString(reader, ApplicationVersionLength);
            this.NumberOfDataHeaders = ReadInt16(reader);
            this.NumberOfVectorHeaders = ReadInt16(reader);
            this.NumberOfChannelHeaders = ReadInt16(reader);
            this.NumberOfUniqueRecords = ReadInt16(reader);
            this.NumberOfScanStructs = ReadInt16(reader);
            this.NumberOfXDataRecords = ReadInt16(reader);
            this.DataHeaderOffset = ReadInt32(reader);
            this.VectorHeaderOffset = ReadInt32(reader);
            this.ChannelHeaderOffset = ReadInt32(reader);
            this.UniqueRecordOffset = ReadInt32(reader);
            this.ScanStructOffset = ReadInt32(reader);
            this.XDataOffset = ReadInt32(reader);
            this.YDataOffset = ReadInt32(reader);
            this.NumberOfScanBigRecords = ReadInt16(reader);
            this.NumberOfComments = ReadInt16(reader);
            this.ScanBigRecordOffset = ReadInt32(reader);
            this.CommentOffset = ReadInt32(reader);
            this.NextSdfFileOffset = ReadInt32(reader);
            this.NumberOfMeasurementHeaders = ReadInt16(reader);
            this.SecondsStamp = ReadDouble(reader);

            // The last 26 bytes hold YDataSize (8), the epoch number (2), seconds (4), nanoseconds
            // (4) and the uncertainty (8). They are read raw so their byte order can be checked
            // before decoding.
            var x = reader.ReadBytes(26);
            byte[] dataBytes;

            // Fix an issue where on reading the bytes are in reverse order
            // this will be true if reading bytes in this order gives you a value that is unrealistic
            // need to swap the order of these in the bytes if necessary
            var test = BitConverter.ToDouble(x.Reverse().ToArray(), 0);
            // If that decoded value has a magnitude greater than 1, the block is treated as
            // misordered and rearranged. Otherwise it is used as is.
            if (Math.Abs(test) > 1)
            {
                // swap the bytes into the correct order
                dataBytes = new byte[26] 
                {
                    x[7],
                    x[5],
                    x[6],
                    x[1],
                    x[2],
                    x[3], 
                    x[4],
                    x[10],
                    x[9],
                    x[8],
                    x[0],
                    x[18],
                    x[17],
                    x[16],
                    x[15],
                    x[14],
                    x[13],
                    x[12],
                    x[11],
                    x[19], 
                    x[20], 
                    x[21], 
                    x[22], 
                    x[23], 
                    x[24], 
                    x[25]
                };
            }
            else
            {
                dataBytes = x;
            }

            // The possibly rearranged bytes are decoded through a separate reader, so the main
            // stream position has already moved past all 26 bytes.
            using (var dataReader = new BinaryReader(new MemoryStream(dataBytes)))
            {
                this.YDataSize = ReadInt64(dataReader);
                this.TriggerTimeEpochNumber = ReadInt16(dataReader);
                this.TriggerTimeSeconds = ReadInt32(dataReader);
                this.TriggerTimeNanoSeconds = ReadInt32(dataReader);
                this.TriggerTimeUncertainty = ReadDouble(dataReader);
            }
        }

        /// <summary>
        /// Write the file header to a stream
        /// </summary>
        /// <param name="writer">The stream to write to</param>
        protected override void WriteValues(BinaryWriter writer)
        {
            // The writer always emits these fields in normal order. The byte rearrangement is
            // applied only when reading.
            base.WriteValues(writer);
            WriteValue(writer, this.RevisionNumber);
            WriteValue(writer, this.Application);
            WriteValue(writer, this.YearStamp);
            WriteValue(writer, this.MonthDayStamp);
            WriteValue(writer, this.HourMinStamp);
            WriteValue(writer, this.ApplicationVersion, ApplicationVersionLength);
            WriteValue(writer, this.NumberOfDataHeaders);
            WriteValue(writer, this.NumberOfVectorHeaders);
            WriteValue(writer, this.NumberOfChannelHeaders);
            WriteValue(writer, this.NumberOfUniqueRecords);
            WriteValue(writer, this.NumberOfScanStructs);
            WriteValue(writer, this.NumberOfXDataRecords);
            WriteValue(writer, this.DataHeaderOffset);
            WriteValue(writer, this.VectorHeaderOffset);
            WriteValue(writer, this.ChannelHeaderOffset);
            WriteValue(writer, this.UniqueRecordOffset);
            WriteValue(writer, this.ScanStructOffset);
            WriteValue(writer, this.XDataOffset);
            WriteValue(writer, this.YDataOffset);
            WriteValue(writer, this.NumberOfScanBigRecords);
            WriteValue(writer, this.NumberOfComments);
            WriteValue(writer, this.ScanBigRecordOffset);
            WriteValue(writer, this.CommentOffset);
            WriteValue(writer, this.NextSdfFileOffset);
            WriteValue(writer, this.NumberOfMeasurementHeaders);
            WriteValue(writer, this.SecondsStamp);

            // These five fields make the same 26-byte block that ReadValues checks for misordered
            // bytes.
            WriteValue(writer, this.YDataSize);
            WriteValue(writer, this.TriggerTimeEpochNumber);
            WriteValue(writer, this.TriggerTimeSeconds);
            WriteValue(writer, this.TriggerTimeNanoSeconds);
            WriteValue(writer, this.TriggerTimeUncertainty);
        }
    }
}
