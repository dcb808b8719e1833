/*
 * Exports a real-time spectrum analyzer density histogram as a CSV file. Write puts out a
 * result-type line first. WritePreData then adds the base trace metadata plus the reference level,
 * scale per division and FFT count. WriteData then writes one frequency header row followed by one
 * row per amplitude bin. All values are read from the engine's sweep parameters and RTSA results
 * when Write runs, so the file reflects the engine state at that moment rather than at
 * construction.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using System.Globalization;
using BriroDor.Measurements;
using Keysight.SA.Hooks;
using Agilent.Common.MemoryManager;

namespace BriroDor.GPSA
{
    public class DensityDataFile : TraceDataFile
    {
        /// <summary>
        /// Source of the sweep parameters and RTSA histogram; it is read only when the file is
        /// written.
        /// </summary>
        private GpsaEngine m_engine;

        const string m_resultTypeLabel = "Result Type";

        public DensityDataFile(DataFileType dft, string desc, string stLabel, GpsaEngine engine) : base(dft, desc, stLabel)
        {
            m_engine = engine;
        }

        protected override void WritePreData(StreamWriter sw)
        {
            base.WritePreData(sw);

            // also add fft count and density type
            sw.WriteLine("Reference Level" + "," + m_engine.SweepParms.RefLevel.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("ScalePerDiv" + "," + m_engine.SweepParms.ScalePerDiv.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("Number of FFTs" + "," + m_engine.Sweep.RtsaResults.FftCount.ToString());
        }

        /// <summary>
        /// Writes the whole file in one pass using trace 0 and no timestamp, so the data header is
        /// a bare DATA. It returns true once the stream is closed; a bad path or I/O failure
        /// surfaces as an exception from StreamWriter.
        /// </summary>
        public override bool Write(string filename)
        {
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine(m_resultTypeLabel + "," + "Density");

            // write all the density preceding data
            WritePreData(sw);

            WriteData(sw, 0, false);

            sw.Close();

            return true;
        }


        protected override void WriteData(StreamWriter sw, int historicalTraceNum, bool includeTimeOfData)
        {
            StringBuilder headerStr = new StringBuilder("DATA");
            // Trace 0 gives a bare DATA header and trace 3 gives DATA3; with a start time appended
            // the header becomes DATA3,<time>.
            if (historicalTraceNum > 0)
            {
                headerStr.Append(historicalTraceNum.ToString());
            }
            if (includeTimeOfData)
            {
                headerStr.Append("," + _dataStartTimes[historicalTraceNum].ToString(CultureInfo.InvariantCulture));
            }

            sw.WriteLine(headerStr.ToString());

            RtsaHistogram hist = m_engine.Sweep.RtsaResults.Histogram;
            ArraySegmentEx <float> densityMap = hist.DensityMap;
            int width = hist.Width;
            int height = hist.Height;
            double refLevel = m_engine.SweepParms.RefLevel;
            double scalePerDiv = m_engine.SweepParms.ScalePerDiv;
            // The histogram spans ten divisions below the reference level. With RefLevel 0 and
            // ScalePerDiv 10, bottomLevel is -100; with height 100, amplStep is 1 dB.
            double bottomLevel = refLevel - scalePerDiv * 10.0;
            double amplStep = scalePerDiv * 10.0 / height;

            // write column headers
            StringBuilder sb = new StringBuilder();
            sb.Append("Freq/Ampl");
            sb.Append(",");
            // Each frequency cell ends with a comma, so the header line ends with one. _xData must
            // hold at least width points.
            for (int col = 0; col < width; col++)
            {
                sb.Append(_xData[col].ToString(CultureInfo.InvariantCulture));
                sb.Append(" Hz,");
            }

            string line = sb.ToString();
            sb.Clear();

            // write the header line
            sw.WriteLine(line);


            int index = 0;
            // Writing the 2D density map to csv buffer
            for (int row = 0; row < height; row++)
            {
                // Row labels start at bottomLevel and climb by amplStep. In the example above, row
                // 0 is -100 dBm and the last row is -1 dBm, one step below the reference level.
                float ampl = (float)(bottomLevel + row * amplStep);
                sb.Append(BriroDor.Application.DataExportSerializerBase.ConvertFloatToScpiEquivalent(ampl));
                sb.Append(" ");
                sb.Append("dBm");
                for (int col = 0; col < width; col++)
                {
                    sb.Append(",");
                    // The density map is read row-major: index advances width cells per amplitude
                    // row, so cell (row, col) is densityMap[row * width + col].
                    sb.Append(densityMap[index].ToString(CultureInfo.InvariantCulture));
                    ++index;
                }
                line = sb.ToString();
                sb.Clear();
                sw.WriteLine(line);
            }
        }
    }
}
