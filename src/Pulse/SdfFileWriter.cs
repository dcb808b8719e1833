/*
 * Writes an SDF-style measurement file: a 2-byte leading value, a fixed chain of header records,
 * and a Y data record whose values the caller streams afterwards. Set NumberOfSamples,
 * NumberOfSegments, CenterFrequency, SampleInterval and Timestamp first, then call Open, then
 * WriteHeaders, and only then the data writers. WriteHeaders builds every record from those
 * properties and creates the Y data record that the writers use. Samples are grouped into scans of
 * BlockSize points, and sizes, offsets and comment text all follow from the scan count and the
 * segment count. The records carry what SdfFileReader looks for: a "Capture Time" data header, a
 * scan count and SegCount comment lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BriroDor.Measurements.Pulse
{
    internal class SdfFileWriter : IDisposable
    {
        /// <summary>
        /// Divisor that turns the sample rate into the usable frequency span written into the
        /// comment as FreqValidMin1 and FreqValidMax1.
        /// </summary>
        private const double SampleRateToSpanRatio = 1.28;

        private BinaryWriter _writer;
        private SdfYData _yData;
        /// <summary>
        /// Counts only the bytes written through WriteIQData. WriteIQDataPadding uses it to fill
        /// the rest of the capture-time block.
        /// </summary>
        private long _yDataSize;

        public long NumberOfSamples { get; set; }
        public int NumberOfSegments { get; set; }
        public double CenterFrequency { get; set; }
        public double SampleInterval { get; set; }
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Any positive segment count adds three segment data headers, their data space and the
        /// SegCapture and SegCount comment lines. Zero or a negative count writes an unsegmented
        /// file.
        /// </summary>
        private bool IsSegmentedCapture
        {
            get { return NumberOfSegments > 0; }
        }

        private int BlockSize
        {
            get { return 4096; }
        }

        /// <summary>
        /// Rounds up, so a partial last scan still counts: 9192 samples give ceil(9192/4096) = 3
        /// scans, and 0 samples give 0.
        /// </summary>
        private int NumberOfScans
        {
            get { return ((int) Math.Ceiling(((double) NumberOfSamples)/BlockSize)); }
        }

        public void Dispose()
        {
            Close();
        }

        public void Open(string filename)
        {
            // FileMode.Create overwrites any existing file.
            _writer = new BinaryWriter(new FileStream(filename, FileMode.Create));
        }

        public void Close()
        {
            if (_writer != null)
            {
                _writer.Dispose();
                _writer = null;
            }
        }

        /// <summary>
        /// Every record is built and put in the list before any is written. This lets the file
        /// header, created first, receive offsets as the later records are added.
        /// </summary>
        public void WriteHeaders()
        {
            // SdfFileReader skips exactly these 2 bytes, and GetTotalSize adds them to every
            // offset.
            _writer.Write((short) 0x42);

            var records = new List<SdfRecord>();

            var fileHeader = CreateFileHeader();
            records.Add(fileHeader);

            records.Add(CreateMeasurementHeader());

            // Each offset is taken just before its record is added, so it equals the byte position
            // where that record starts. Data headers are 160 bytes each, so VectorHeaderOffset is
            // DataHeaderOffset + 640 when segmented and DataHeaderOffset + 160 otherwise.
            fileHeader.DataHeaderOffset = GetTotalSize(records);
            records.Add(CreateCaptureTimeDataHeader());

            if (IsSegmentedCapture)
            {
                records.Add(CreateSegmentStartTimesDataHeader());
                records.Add(CreateSegmentTriggerCorrectionsDataHeader());
                records.Add(CreateSegmentZoomCorrectionsDataHeader());
            }

            fileHeader.VectorHeaderOffset = GetTotalSize(records);
            // The capture-time header refers to vector record 0 and the segment headers to vector
            // record 1, which is why there are two vector headers.
            records.Add(CreateVectorHeader(48, 0));
            records.Add(CreateVectorHeader(0, -1));

            fileHeader.ChannelHeaderOffset = GetTotalSize(records);
            records.Add(CreateChannelHeader());

            fileHeader.ScanStructOffset = GetTotalSize(records);
            records.Add(CreateScanStruct());

            fileHeader.ScanBigRecordOffset = GetTotalSize(records);
            records.Add(CreateScanBig());

            // The scan variable follows the scan big record directly and gets no offset field of
            // its own.
            records.Add(CreateScanVariable());

            fileHeader.CommentOffset = GetTotalSize(records);
            records.Add(CreateComment());

            fileHeader.YDataOffset = GetTotalSize(records);
            // Kept in _yData because WriteIQData and WriteData write through it after the headers.
            records.Add(_yData = CreateYData());

            foreach (var record in records)
            {
                record.Write(_writer);
            }
        }

        /// <summary>
        /// Each offset is the 2 leading bytes plus the declared RecordSize of every record so far.
        /// If a record's RecordSize differs from what it writes, every later offset moves.
        /// </summary>
        private static int GetTotalSize(IEnumerable<SdfRecord> records)
        {
            return 2 + records.Sum(record => record.RecordSize);
        }

        private SdfFileHeader CreateFileHeader()
        {
            // These counts must agree with the records WriteHeaders adds: one or four data headers
            // depending on segmentation, and two vector headers. The time stamps pack fields in
            // decimal, so 14:07 gives HourMinStamp 1407, and 5 s 250 ms give SecondsStamp 5.25.
            var header = new SdfFileHeader
            {
                Application = -99,
                ApplicationVersion = "1.00",
                HourMinStamp = (short) (Timestamp.Hour*100 + Timestamp.Minute),
                MonthDayStamp = (short) (Timestamp.Month*100 + Timestamp.Day),
                NextSdfFileOffset = -1,
                NumberOfChannelHeaders = 1,
                NumberOfComments = 1,
                NumberOfDataHeaders = (short) (IsSegmentedCapture ? 4 : 1),
                NumberOfMeasurementHeaders = 1,
                NumberOfScanBigRecords = 2,
                NumberOfScanStructs = 1,
                NumberOfUniqueRecords = 0,
                NumberOfVectorHeaders = 2,
                NumberOfXDataRecords = 0,
                RevisionNumber = 5,
                SecondsStamp = Timestamp.Second + Timestamp.Millisecond*0.001,
                TriggerTimeEpochNumber = 0,
                TriggerTimeNanoSeconds = 0,
                TriggerTimeSeconds = 0,
                TriggerTimeUncertainty = 0,
                UniqueRecordOffset = -1,
                XDataOffset = -1,
                YDataSize = GetYDataSize(),
                YearStamp = (short) Timestamp.Year
            };
            return header;
        }

        private SdfMeasurementHeader CreateMeasurementHeader()
        {
            // Fraction of the block left out at each end of the frequency index range. For 4096
            // points it truncates to 448, giving a start index of 448 and a stop index of 4096 -
            // 448 = 3648.
            var overlapBins = (int) (0.10937500000000001*BlockSize);
            // Span, SpanOld and UserSpan hold the sample rate 1/SampleInterval, so 1e-6 s gives
            // 1,000,000. SdfFileReader inverts Span back into SampleInterval.
            var header = new SdfMeasurementHeader
            {
                AverageNumber = 1,
                AverageType = 0,
                BlockSize = BlockSize,
                CenterFrequency = CenterFrequency,
                Detection = -99,
                ExponentialAverageNummber = 1,
                IsRealTime = true,
                IsZoomModeEnabled = true,
                MeasurementTitle = "",
                MeasurementType = 6,
                OverlapPercentage = 0,
                ResolutionBandwidth = 0,
                Span = 1.0/SampleInterval,
                SpanOld = (float) (1.0/SampleInterval),
                StartFrequencyIndex = overlapBins,
                StopFrequencyIndex = BlockSize - overlapBins,
                SweepFrequency = 0,
                SweepTime = 0,
                UniqueRecordPointer = -1,
                UserSpan = 1.0/SampleInterval,
                VideoBandwidth = 0
            };
            // These are set after the initializer because they copy values it has just assigned,
            // narrowed to float and short.
            header.CenterFrequencyOld = (float) header.CenterFrequency;
            header.StartFrequencyIndexOld = (short) header.StartFrequencyIndex;
            header.StopFrequencyIndexOld = (short) header.StopFrequencyIndex;
            return header;
        }

        private SdfDataHeader CreateCaptureTimeDataHeader()
        {
            // SdfFileReader matches the title "Capture Time" to find the sample count. Each scan
            // holds BlockSize complex Single points, so one point is two 4-byte values, or 8
            // bytes, the factor GetYDataSize uses.
            var header = new SdfDataHeader
            {
                AbscissaDeltaX = SampleInterval,
                AbscissaFirstX = 0,
                DataTitle = "Capture Time",
                DataType = 0,
                Domain = 1,
                FirstVectorRecordNumber = 0,
                IsScanData = true,
                IsWindowApplied = true,
                LastValidIndex = BlockSize - 1,
                MeasurementRecordNumber = 0,
                MultiPassMode = 0,
                NumberOfColumns = 1,
                NumberOfMultiPassDecimations = 0,
                NumberOfPoints = BlockSize,
                NumberOfPointsLastScan = GetNumberOfPointsLastScan(),
                NumberOfRows = 1,
                NumberOfSettlePoints = 0,
                OverSampleFactor = 1,
                RelatedDataRecordNumber = -1,
                UniqueRecordPointer = -1,
                XDataType = NumberType.Single,
                XPerPoint = 1,
                XResolutionType = 0,
                XUnit = SdfUnit.TimeUnit,
                YDataType = NumberType.Single,
                YIsComplex = true,
                YIsNormalized = false,
                YIsPowerData = false,
                YIsValid = true,
                YPerPoint = 1,
                YUnit = SdfUnit.InvalidUnit,
                YUnitIsValid = false,
            };
            // Has to come after the initializer so the narrowed copies see the final wide values.
            SetBwcProperties(header);
            return header;
        }

        /// <summary>
        /// Points used in the final, partial scan. For 9192 samples over 3 scans, 12288 - 9192 =
        /// 3096 are unused, which leaves 1000. When the samples fill the scans exactly there is no
        /// excess, and -1 is returned.
        /// </summary>
        private int GetNumberOfPointsLastScan()
        {
            long extraBytes = BlockSize*NumberOfScans - NumberOfSamples;
            if (extraBytes > 0)
            {
                return (BlockSize - (int) extraBytes);
            }

            return -1;
        }

        private SdfDataHeader CreateSegmentStartTimesDataHeader()
        {
            // One Double per segment, not repeated per scan. It refers to vector record 1, as the
            // other two segment headers do.
            var header = new SdfDataHeader
            {
                AbscissaDeltaX = 1,
                AbscissaFirstX = 0,
                DataTitle = "Seg Start Times",
                DataType = -99,
                Domain = -99,
                FirstVectorRecordNumber = 1,
                IsScanData = false,
                IsWindowApplied = false,
                LastValidIndex = NumberOfSegments - 1,
                MeasurementRecordNumber = 0,
                MultiPassMode = 0,
                NumberOfColumns = 1,
                NumberOfMultiPassDecimations = 0,
                NumberOfPoints = NumberOfSegments,
                NumberOfPointsLastScan = -1,
                NumberOfRows = 1,
                NumberOfSettlePoints = 0,
                OverSampleFactor = 1,
                RelatedDataRecordNumber = -1,
                UniqueRecordPointer = -1,
                XDataType = NumberType.Single,
                XPerPoint = 1,
                XResolutionType = 0,
                XUnit = SdfUnit.SegmentUnit,
                YDataType = NumberType.Double,
                YIsComplex = false,
                YIsNormalized = false,
                YIsPowerData = false,
                YIsValid = true,
                YPerPoint = 1,
                YUnit = SdfUnit.TimeUnit,
                YUnitIsValid = true
            };
            SetBwcProperties(header);
            return header;
        }

        private SdfDataHeader CreateSegmentTriggerCorrectionsDataHeader()
        {
            // Same layout as the start-times header, but with one Single, 4 bytes, per segment.
            var header = new SdfDataHeader
            {
                AbscissaDeltaX = 1,
                AbscissaFirstX = 0,
                DataTitle = "Seg Trig Crtns",
                DataType = -99,
                Domain = -99,
                FirstVectorRecordNumber = 1,
                IsScanData = false,
                IsWindowApplied = false,
                LastValidIndex = NumberOfSegments - 1,
                MeasurementRecordNumber = 0,
                MultiPassMode = 0,
                NumberOfColumns = 1,
                NumberOfMultiPassDecimations = 0,
                NumberOfPoints = NumberOfSegments,
                NumberOfPointsLastScan = -1,
                NumberOfRows = 1,
                NumberOfSettlePoints = 0,
                OverSampleFactor = 1,
                RelatedDataRecordNumber = -1,
                UniqueRecordPointer = -1,
                XDataType = NumberType.Single,
                XPerPoint = 1,
                XResolutionType = 0,
                XUnit = SdfUnit.SegmentUnit,
                YDataType = NumberType.Single,
                YIsComplex = false,
                YIsNormalized = false,
                YIsPowerData = false,
                YIsValid = true,
                YPerPoint = 1,
                YUnit = SdfUnit.TimeUnit,
                YUnitIsValid = true
            };
            SetBwcProperties(header);
            return header;
        }

        private SdfDataHeader CreateSegmentZoomCorrectionsDataHeader()
        {
            // One Single per segment, with a radian unit built inline. The three segment blocks
            // together take 8 + 4 + 4 = 16 bytes per segment, the amount GetYDataSize reserves.
            var header = new SdfDataHeader
            {
                AbscissaDeltaX = 1,
                AbscissaFirstX = 0,
                DataTitle = "Seg ZoomCrtns",
                DataType = -99,
                Domain = -99,
                FirstVectorRecordNumber = 1,
                IsScanData = false,
                IsWindowApplied = false,
                LastValidIndex = NumberOfSegments - 1,
                MeasurementRecordNumber = 0,
                MultiPassMode = 0,
                NumberOfColumns = 1,
                NumberOfMultiPassDecimations = 0,
                NumberOfPoints = NumberOfSegments,
                NumberOfPointsLastScan = -1,
                NumberOfRows = 1,
                NumberOfSettlePoints = 0,
                OverSampleFactor = 1,
                RelatedDataRecordNumber = -1,
                UniqueRecordPointer = -1,
                XDataType = NumberType.Single,
                XPerPoint = 1,
                XResolutionType = 0,
                XUnit = SdfUnit.SegmentUnit,
                YDataType = NumberType.Single,
                YIsComplex = false,
                YIsNormalized = false,
                YIsPowerData = false,
                YIsValid = true,
                YPerPoint = 1,
                YUnit = new SdfUnit
                {
                    Current = 0,
                    Factor = 1,
                    Label = "rad",
                    Length = 0,
                    LuminalIntensity = 0,
                    Mass = 0,
                    Mole = 0,
                    PlaneAngle = 2,
                    Temperature = 0,
                    Time = 0
                },
                YUnitIsValid = true
            };
            SetBwcProperties(header);
            return header;
        }

        /// <summary>
        /// Copies the wide fields into their narrow counterparts, so call it only after those
        /// fields hold their final values.
        /// </summary>
        private static void SetBwcProperties(SdfDataHeader header)
        {
            header.AbscissaDeltaXOld = (float) header.AbscissaDeltaX;
            header.AbscissaFirstXOld = (float) header.AbscissaFirstX;
            header.LastValidIndexOld = (short) header.LastValidIndex;
            header.NumberOfPointsOld = (short) header.NumberOfPoints;
        }

        private SdfVectorHeader CreateVectorHeader(short rowChannelPower, short rowChannelRecord)
        {
            var header = new SdfVectorHeader
            {
                ColumnChannelPower = 0,
                ColumnChannelRecord = -1,
                RowChannelPower = rowChannelPower,
                RowChannelRecord = rowChannelRecord,
                UniqueRecordPointer = -1
            };
            return header;
        }

        private SdfChannelHeader CreateChannelHeader()
        {
            // A fixed single-channel description; none of its values depend on the writer's
            // properties.
            var header = new SdfChannelHeader
            {
                CarrierFrequency = 0,
                ChannelAttribute = 0,
                ChannelMainframe = 0,
                ChannelModule = 0,
                ChannelNumber = 1,
                ChannelOffset = 0,
                ChannelScale = 1.0,
                Coupling = 0,
                Delay = 0,
                DelayOld = 0f,
                Direction = 0,
                EngineeringUnit = new SdfUnit
                {
                    Current = -2,
                    Factor = 1f,
                    Label = "V",
                    Length = 4,
                    LuminalIntensity = 0,
                    Mass = 2,
                    Mole = 0,
                    PlaneAngle = 0,
                    Temperature = 0,
                    Time = -6
                },
                GateBegin = 0,
                GateEnd = 0,
                InputImpedance = 50f,
                InternalEngineeringUnit = 1f,
                InternalUnitLabel = "V",
                IsAliasProtected = true,
                IsDigital = false,
                Label = " ",
                MainframeId = " ",
                ModuleId = " ",
                Overloaded = 0,
                PointNumer = 1,
                Range = -10f,
                RangeOffset = 0.0,
                SerialNumber = " ",
                UniqueRecordPointer = -1,
                UserDelay = 0,
                UserPhase = 0,
                Weight = 0,
                Window = new SdfWindow
                {
                    Bandwidth = 1f,
                    CorrectionMode = 0,
                    NarrowBandCorrectionFactor = 1,
                    TimeConstant = 1,
                    Truncation = 1,
                    Type = 3,
                    WideBandCorrectionFactor = 1
                }
            };
            return header;
        }

        private SdfScanStruct CreateScanStruct()
        {
            // Content numbers the scans 1 to N as floats. RecordSize is set here because it grows
            // with N: 3 scans give 3*4 + 36 = 48 bytes, which then feed the offsets that follow.
            var header = new SdfScanStruct
            {
                Content = Enumerable.Range(1, NumberOfScans).Select(number => (float) number).ToArray(),
                LastScanIndex = (short) (NumberOfScans - 1),
                NumberOfScans = (short) NumberOfScans,
                RecordSize = NumberOfScans*4 + 36,
                ScanType = 1,
                ScanUnit = SdfUnit.CountUnit,
                ScanVariableType = NumberType.Single
            };
            return header;
        }

        private SdfScanBig CreateScanBig()
        {
            // SdfFileReader reads this scan count back to size scan data and to count valid
            // samples.
            var header = new SdfScanBig
            {
                LastScanIndex = NumberOfScans - 1,
                NumberOfScans = NumberOfScans,
                ScanType = 1,
                UniqueRecordPointer = -1
            };
            return header;
        }

        private SdfScanVariable CreateScanVariable()
        {
            // The same 1 to N scan list behind a 54-byte header, so 3 scans give 3*4 + 54 = 66
            // bytes.
            var header = new SdfScanVariable
            {
                Content = Enumerable.Range(1, NumberOfScans).Select(number => (float) number).ToArray(),
                DataRecordNumber = -1,
                HeaderSize = 54,
                RecordSize = NumberOfScans*4 + 54,
                ScanBaseType = 1,
                ScanId = " ",
                ScanOrderType = 1,
                ScanUnit = SdfUnit.CountUnit,
                ScanVariableType = NumberType.Single,
                UniqueRecordPointer = -1
            };
            return header;
        }

        private SdfComment CreateComment()
        {
            // The usable span is the sample rate divided by 1.28. With SampleInterval 1e-6 that is
            // 781,250, so with CenterFrequency 1e9 the limits are 1000390625.0 and 999609375.0.
            var span = 1/(SampleRateToSpanRatio*SampleInterval);
            var content = new StringBuilder();
            content.AppendLine("IQ=FALSE");
            content.Append("FreqValidMax1=");
            content.Append((CenterFrequency + span/2).ToString("F1"));
            content.AppendLine();
            content.Append("FreqValidMin1=");
            content.Append((CenterFrequency - span/2).ToString("F1"));
            content.AppendLine();
            content.AppendLine("MirrorSpectrum1=FALSE");
            // SegCapture=TRUE comes before SegCount, and SdfFileReader parses SegCount=N from
            // these lines to work out the segment length.
            if (IsSegmentedCapture)
            {
                content.AppendLine("SegCapture=TRUE");
                content.Append("SegCount=");
                content.AppendLine(NumberOfSegments.ToString());
                content.AppendLine("TrigCrtnMax=12.0");
            }

            var commentString = content.ToString();
            // CommentSize follows the length of the text, while RecordSize stays 1048 whatever the
            // text length.
            var header = new SdfComment
            {
                CommentSize = commentString.Length,
                CommentType = 1,
                Content = commentString,
                HeaderSize = 24,
                RecordSize = 1048,
                ScopeInfo = 0,
                ScopeType = 1,
                UniqueRecordPointer = -1
            };
            return header;
        }

        private SdfYData CreateYData()
        {
            var header = new SdfYData
            {
                RecordSize = GetYDataSize() + 6
            };
            return header;
        }

        private int GetYDataSize()
        {
            // The capture-time space is 8 bytes for every point of every scan, including the
            // unused points at the end of the last scan, so 3 scans give 4096*3*8 = 98304 bytes.
            // Because of checked, it throws OverflowException instead of wrapping once the product
            // passes the int range, which happens from 65,536 scans on.
            var yDataSize = checked(BlockSize*NumberOfScans*8);

            // Reserves 16 bytes per segment for the three segment blocks, so 4 segments add 64,
            // for 98368 bytes in all.
            var scanStructSize = IsSegmentedCapture ? checked(NumberOfSegments*16) : 0;

            return checked(yDataSize + scanStructSize);
        }

        public void WriteIQData(float value)
        {
            // Each call writes one 4-byte float and adds it to the running byte count.
            _yData.WriteData(_writer, value);
            _yDataSize += 4;
        }

        public void WriteIQDataPadding()
        {
            // Number of zero floats needed to reach the end of the capture-time block: with 73,536
            // of 98,304 bytes written, it writes 6,192. Call it after the last WriteIQData and
            // before any segment data, because SdfFileReader finds later blocks by skipping the
            // full capture-time size.
            var extraCount = (int) ((BlockSize*NumberOfScans*8 - _yDataSize)/4);
            for (var i = 0; i < extraCount; i++)
            {
                _yData.WriteData(_writer, 0f);
            }
        }

        /// <summary>
        /// Writes through the Y data record without changing _yDataSize. Segment blocks must follow
        /// in data-header order: start times as doubles, then trigger and zoom corrections as
        /// floats.
        /// </summary>
        public void WriteData(IEnumerable<double> data)
        {
            _yData.WriteData(_writer, data);
        }

        public void WriteData(IEnumerable<float> data)
        {
            _yData.WriteData(_writer, data);
        }
    }
}
