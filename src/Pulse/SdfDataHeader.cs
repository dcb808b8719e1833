/*
 * Holds one data-header record, which describes a single block of Y data: its title, the X and Y
 * number types and units, where the abscissa starts and how far it steps, point counts and scan
 * layout. ReadValues fills the properties from a BinaryReader and WriteValues emits them. Both use
 * the SdfRecord helpers and one fixed field order, so the two lists must stay in step field for
 * field. Fields ending in Old are narrower copies of the wide point count, last index and abscissa
 * values, and they are stored beside those values.
 */
using System.IO;

namespace BriroDor.Measurements.Pulse
{
    internal class SdfDataHeader : SdfRecord
    {
        public override RecordType RecordType
        {
            get { return RecordType.DataHeader; }
        }

        /// <summary>
        /// The size is fixed at 160 bytes and the setter throws away any value assigned to it.
        /// SdfFileWriter adds this size into the offsets it stores in the file header, so it must
        /// match the bytes the record really takes on disk.
        /// </summary>
        public override int RecordSize
        {
            get { return 160;}
            set { }
        }

        public int UniqueRecordPointer { get; set; }
        /// <summary>
        /// Reading and writing both pass this width for the title, so the title field keeps one
        /// span whatever the text is.
        /// </summary>
        private const int DataTitleLength = 16;
        public string DataTitle { get; set; }
        public short Domain { get; set; }
        public short DataType { get; set; }
        /// <summary>
        /// NumberOfPointsOld through AbscissaDeltaXOld are the 16-bit and single-precision
        /// counterparts of NumberOfPoints, LastValidIndex, AbscissaFirstX and AbscissaDeltaX
        /// further down. SdfFileWriter fills them by narrowing the wide values.
        /// </summary>
        public short NumberOfPointsOld { get; set; }
        public short LastValidIndexOld { get; set; }
        public float AbscissaFirstXOld { get; set; }
        public float AbscissaDeltaXOld { get; set; }
        public short XResolutionType { get; set; }
        public NumberType XDataType { get; set; }
        public short XPerPoint { get; set; }
        public NumberType YDataType { get; set; }
        public short YPerPoint { get; set; }
        /// <summary>
        /// When YIsComplex is set, each point holds two values, and SdfFileReader doubles the value
        /// count when it sizes data blocks.
        /// </summary>
        public bool YIsComplex { get; set; }
        public bool YIsNormalized { get; set; }
        public bool YIsPowerData { get; set; }
        public bool YIsValid { get; set; }
        public int FirstVectorRecordNumber { get; set; }
        public short NumberOfRows { get; set; }
        public short NumberOfColumns { get; set; }
        /// <summary>
        /// XUnit and YUnit are whole SdfUnit structures, read with SdfUnit.ReadUnit and written
        /// with Write, and YUnitIsValid sits between them in the stream.
        /// </summary>
        public SdfUnit XUnit { get; set; }
        public bool YUnitIsValid { get; set; }
        public SdfUnit YUnit { get; set; }
        public double AbscissaFirstX { get; set; }
        public double AbscissaDeltaX { get; set; }
        /// <summary>
        /// When IsScanData is set, the block repeats once per scan: NumberOfPoints is then the
        /// count per scan, and NumberOfPointsLastScan is the count used in the final scan.
        /// </summary>
        public bool IsScanData { get; set; }
        public bool IsWindowApplied { get; set; }
        public int NumberOfPoints { get; set; }
        public int LastValidIndex { get; set; }
        public short OverSampleFactor { get; set; }
        public short MultiPassMode { get; set; }
        public short NumberOfMultiPassDecimations { get; set; }
        public short MeasurementRecordNumber { get; set; }
        public short RelatedDataRecordNumber { get; set; }
        public int NumberOfPointsLastScan { get; set; }
        public int NumberOfSettlePoints { get; set; }

        /// <summary>
        /// Reads the fields in the exact order WriteValues writes them. Adding, removing or moving
        /// a field in one method but not the other shifts every later field.
        /// </summary>
        protected override void ReadValues(BinaryReader reader)
        {
            UniqueRecordPointer = ReadInt32(reader);
            DataTitle = ReadString(reader, DataTitleLength);
            Domain = ReadInt16(reader);
            DataType = ReadInt16(reader);
            NumberOfPointsOld = ReadInt16(reader);
            LastValidIndexOld = ReadInt16(reader);
            AbscissaFirstXOld = ReadSingle(reader);
            AbscissaDeltaXOld = ReadSingle(reader);
            XResolutionType = ReadInt16(reader);
            XDataType = ReadEnum<NumberType>(reader);
            XPerPoint = ReadInt16(reader);
            YDataType = ReadEnum<NumberType>(reader);
            YPerPoint = ReadInt16(reader);
            YIsComplex = ReadBoolean(reader);
            YIsNormalized = ReadBoolean(reader);
            YIsPowerData = ReadBoolean(reader);
            YIsValid = ReadBoolean(reader);
            FirstVectorRecordNumber = ReadInt32(reader);
            NumberOfRows = ReadInt16(reader);
            NumberOfColumns = ReadInt16(reader);
            XUnit = SdfUnit.ReadUnit(reader);
            YUnitIsValid = ReadBoolean(reader);
            YUnit = SdfUnit.ReadUnit(reader);
            AbscissaFirstX = ReadDouble(reader);
            AbscissaDeltaX = ReadDouble(reader);
            IsScanData = ReadBoolean(reader);
            IsWindowApplied = ReadBoolean(reader);
            NumberOfPoints = ReadInt32(reader);
            LastValidIndex = ReadInt32(reader);
            OverSampleFactor = ReadInt16(reader);
            MultiPassMode = ReadInt16(reader);
            NumberOfMultiPassDecimations = ReadInt16(reader);
            MeasurementRecordNumber = ReadInt16(reader);
            RelatedDataRecordNumber = ReadInt16(reader);
            NumberOfPointsLastScan = ReadInt32(reader);
            NumberOfSettlePoints = ReadInt32(reader);
        }

        /// <summary>
        /// The base part is written first, then this record's fields in the same order ReadValues
        /// reads them.
        /// </summary>
        protected override void WriteValues(BinaryWriter writer)
        {
            base.WriteValues(writer);

            WriteValue(writer, UniqueRecordPointer);
            WriteValue(writer, DataTitle, DataTitleLength);
            WriteValue(writer, Domain);
            WriteValue(writer, DataType);
            WriteValue(writer, NumberOfPointsOld);
            WriteValue(writer, LastValidIndexOld);
            WriteValue(writer, AbscissaFirstXOld);
            WriteValue(writer, AbscissaDeltaXOld);
            WriteValue(writer, XResolutionType);
            WriteValue(writer, XDataType);
            WriteValue(writer, XPerPoint);
            WriteValue(writer, YDataType);
            WriteValue(writer, YPerPoint);
            WriteValue(writer, YIsComplex);
            WriteValue(writer, YIsNormalized);
            WriteValue(writer, YIsPowerData);
            WriteValue(writer, YIsValid);
            WriteValue(writer, FirstVectorRecordNumber);
            WriteValue(writer, NumberOfRows);
            WriteValue(writer, NumberOfColumns);
            // XUnit and YUnit must not be null here, because Write is called on them directly.
            // Every data header SdfFileWriter builds assigns both.
            XUnit.Write(writer);
            WriteValue(writer, YUnitIsValid);
            YUnit.Write(writer);
            WriteValue(writer, AbscissaFirstX);
            WriteValue(writer, AbscissaDeltaX);
            WriteValue(writer, IsScanData);
            WriteValue(writer, IsWindowApplied);
            WriteValue(writer, NumberOfPoints);
            WriteValue(writer, LastValidIndex);
            WriteValue(writer, OverSampleFactor);
            WriteValue(writer, MultiPassMode);
            WriteValue(writer, NumberOfMultiPassDecimations);
            WriteValue(writer, MeasurementRecordNumber);
            WriteValue(writer, RelatedDataRecordNumber);
            WriteValue(writer, NumberOfPointsLastScan);
            WriteValue(writer, NumberOfSettlePoints);
        }
    }
}
