/*
 * Opens an SDF-style file, such as those SdfFileWriter produces, loads its header records and
 * works out capture parameters from them. It then streams the values of a named data block to a
 * callback. Call Open and then ReadHeaders before ReadDoubleData or ReadSingleData, because
 * ReadHeaders fills the records list, the cached Y data record, the scan count and the parameters.
 * SeekToData finds a block by walking the data headers in file order and skipping the byte size of
 * each block ahead of the wanted one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BriroDor.Measurements.Pulse
{
    internal class SdfFileReader : IDisposable
    {
        private readonly List<SdfRecord> _records = new List<SdfRecord>();

        private BinaryReader _reader;

        private SdfYData _yData;

        private int _numberOfScans;

        public int NumberOfSegments { get; set; }

        public double CenterFrequency { get; set; }
        public double SampleInterval { get; set; }
        public long SegmentLength { get; set; }
        public int NumberOfValidSamples { get; set; }
        public string CaptureTimeDataTitle { get; private set; }

        public void Dispose()
        {
            Close();
        }

        public void Open(string filename)
        {
            _reader = new BinaryReader(new FileStream(filename, FileMode.Open, FileAccess.Read));
        }

        public void ReadHeaders()
        {
            ReadRecords();
            ReadParameters();
        }

        private void ReadRecords()
        {
            // Skips the 2-byte value that SdfFileWriter writes before the first record.
            _reader.BaseStream.Seek(2, SeekOrigin.Begin);

            while (_reader.BaseStream.Position != _reader.BaseStream.Length)
            {
                // A null from SdfRecord.Read ends the loop. The null is still added to the list,
                // but the OfType lookups leave nulls out.
                _records.Add(SdfRecord.Read(_reader));

                if (_records.Last() == null)
                {
                    break;
                }
            }
        }

        private void ReadParameters()
        {
            var measurementHeader = _records.OfType<SdfMeasurementHeader>().FirstOrDefault();
            if (measurementHeader != null)
            {
                CenterFrequency = measurementHeader.CenterFrequency;
                // Span is stored as a rate, so its inverse is the time between samples: a span of
                // 1,000,000 gives 1e-6.
                SampleInterval = 1.0 / measurementHeader.Span;
            }

            _yData = _records.OfType<SdfYData>().FirstOrDefault();

            var scanBig = _records.OfType<SdfScanBig>().FirstOrDefault();
            if (scanBig != null)
            {
                _numberOfScans = scanBig.NumberOfScans;
            }

            // Only the first header titled "Capture Time" or "Time" sets the sample count.
            var dataHeader = _records.OfType<SdfDataHeader>()
                .Where(header => header.DataTitle == "Capture Time" || header.DataTitle == "Time").FirstOrDefault();
            if (dataHeader != null)
            {
                if (dataHeader.IsScanData)
                {
                    // Every scan but the last is full. With 4096 points, 3 scans and 1000 points
                    // in the last scan, this gives 4096*2 + 1000 = 9192.
                    NumberOfValidSamples = dataHeader.NumberOfPoints*(_numberOfScans - 1) +
                                           dataHeader.NumberOfPointsLastScan;
                }
                else
                {
                    NumberOfValidSamples = dataHeader.NumberOfPoints;
                }

                // This is integer division. With no segment count, ReadNumberOfSegments returns
                // -1, so the quotient is negative and Math.Max holds it at -1. For 9192 samples
                // and 4 segments the length is 2298. A parsed count of 0 throws
                // DivideByZeroException.
                SegmentLength = Math.Max(NumberOfValidSamples/ReadNumberOfSegments(), -1);
                CaptureTimeDataTitle = dataHeader.DataTitle;
            }
        }

        /// <summary>
        /// Reads the first comment record line by line for segment settings and returns -1 for not
        /// segmented or unknown. A SegCapture=FALSE line stops the search at once. A SegCount line
        /// whose value after '=' is not a single integer is ignored, and the search goes on.
        /// </summary>
        private int ReadNumberOfSegments()
        {
            var comment = _records.OfType<SdfComment>().FirstOrDefault();
            if (comment == null || comment.Content == null)
            {
                return -1;
            }

            using (var commentReader = new StringReader(comment.Content))
            {
                string line;
                while ((line = commentReader.ReadLine()) != null)
                {
                    if (line == "SegCapture=FALSE")
                    {
                        return -1;
                    }

                    if (line.StartsWith("SegCount"))
                    {
                        var keyValue = line.Split('=');
                        int numberOfSegments;
                        if (keyValue.Length == 2 && int.TryParse(keyValue[1], out numberOfSegments))
                        {
                            return numberOfSegments;
                        }
                    }
                }
            }

            return -1;
        }

        public void ReadDoubleData(string title, Action<double> readAction)
        {
            SdfDataHeader dataHeader = SeekToData(title);
            if (dataHeader == null || dataHeader.YDataType != NumberType.Double)
            {
                return;
            }

            _yData.ReadDoubleData(_reader, GetNumberOfPoints(dataHeader), readAction);
        }

        public void ReadSingleData(string title, Action<float> readAction)
        {
            SdfDataHeader dataHeader = SeekToData(title);
            if (dataHeader == null || dataHeader.YDataType != NumberType.Single)
            {
                return;
            }

            _yData.ReadSingleData(_reader, GetNumberOfPoints(dataHeader), readAction);
        }

        private SdfDataHeader SeekToData(string title)
        {
            if (_yData == null)
            {
                return null;
            }

            // Each lookup starts from the position ResetPosition sets, so it does not depend on
            // where an earlier read stopped.
            _yData.ResetPosition(_reader);

            foreach (var dataHeader in _records.OfType<SdfDataHeader>())
            {
                if (dataHeader.DataTitle == title)
                {
                    return dataHeader;
                }

                // Blocks lie back to back in data-header order, so each block that doesn't match
                // is skipped by its byte size. For example, 4096 complex Single points over 3
                // scans take 4096*3*2*4 = 98304 bytes. If no title matches, the reader is left
                // past the last block.
                int dataSize = GetNumberOfPoints(dataHeader)*GetElementSize(dataHeader.YDataType);
                _reader.BaseStream.Seek(dataSize, SeekOrigin.Current);
            }

            return null;
        }

        /// <summary>
        /// Counts stored values rather than points: scan data repeats once per scan, and complex
        /// data stores two values per point. So 4096 complex points over 3 scans give 24576 values.
        /// </summary>
        private int GetNumberOfPoints(SdfDataHeader dataHeader)
        {
            return dataHeader.NumberOfPoints*(dataHeader.IsScanData ? _numberOfScans : 1)*
                   (dataHeader.YIsComplex ? 2 : 1);
        }

        /// <summary>
        /// Byte width of one value. Int32, Single and any type not listed count as 4.
        /// </summary>
        private static int GetElementSize(NumberType numberType)
        {
            switch (numberType)
            {
                case NumberType.Int16:
                    return 2;
                case NumberType.Int32:
                case NumberType.Single:
                default:
                    return 4;
                case NumberType.Double:
                    return 8;
            }
        }

        /// <summary>
        /// After the first call the reader is null, so later calls do nothing. Dispose calls this
        /// too.
        /// </summary>
        public void Close()
        {
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
            }
        }
    }
}
