/*
 * Loads a GSM channel plan from a line-oriented CSV file into static state and turns the per-band
 * entries into GsmBandParamTable.BandParams. ReadFromCsv(string) opens the file and hands it to
 * ReadFromCsv(TextReader), which fills the header strings and the array of StandardDefinition
 * objects and only then marks the plan initialized. GetBandParams, GetChannelBandwidth and
 * GetCarrierSpacing all look a band up through GetStandardDefinition, which maps the band enum to
 * a fixed standard name. Before a successful read, or when no standard matches, these lookups
 * return null or NaN. Read failures are written to the trace output and never thrown to the
 * caller.
 */
using System;
using BriroDor.Types;
using System.IO;
using System.Globalization;

namespace BriroDor.Measurements
{
    internal class GsmChannelTuningPlan
    {
        #region Static Variables
        /// <summary>
        /// The first four lines of the file, stored as read and exposed unparsed through Name,
        /// Type, Version and Date.
        /// </summary>
        private static string m_planName;
        private static string m_planType;
        private static string m_planVersion;
        private static string m_planDate;
        private static int m_numStandards;
        /// <summary>
        /// One entry per standard in file order; searched linearly by name in
        /// GetStandardDefinition.
        /// </summary>
        private static StandardDefinition[] m_standardDefinitions;
        /// <summary>
        /// Set true only after the whole file has parsed; every lookup returns null or NaN while it
        /// is false.
        /// </summary>
        private static bool m_initialized = false;
        #endregion

        #region internal methods
        /// <summary>
        /// Read from csv file
        /// </summary>
        /// <param name="csvPath">csv file full path</param>
        internal static void ReadFromCsv(string csvPath)
        {
            StreamReader streamReader = null;
            try
            {
                // check file existence
                if (false == File.Exists(csvPath))
                {
                    // A missing file is not an error here: the plan stays uninitialized and
                    // GsmBandParamTable uses its built-in values.
                    System.Diagnostics.Trace.WriteLine("GsmChannelTuningPlan.ReadFromCsv(string): CSV file does not exist: " + csvPath);
                    return;
                }

                // open file stream
                streamReader = new StreamReader(csvPath);

                // read from csv
                ReadFromCsv(streamReader);
                // Close is also called in finally; closing a StreamReader a second time has no
                // further effect, so the reader is released on both paths.
                streamReader.Close();
            }
            catch (Exception)
            {
                // Any failure to open or read is logged and swallowed, so the caller only sees it
                // through IsInitialized.
                System.Diagnostics.Trace.WriteLine("GsmChannelTuningPlan.ReadFromCsv(string): Failed to open csv file.");
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
            }
        }

        /// <summary>
        /// Read from textual string
        /// </summary>
        /// <param name="textReader">The text reader that is attached to the string.</param>
        internal static void ReadFromCsv(TextReader textReader)
        {
            // Expected layout: four header lines, a standard count, then per standard a name line,
            // six number lines (bandwidth, carrier spacing, Tx start and stop, Rx start and stop),
            // a range count, five ignored lines and one comma-separated line per range.
            try
            {
                // get header
                m_planName = textReader.ReadLine();
                m_planType = textReader.ReadLine();
                m_planVersion = textReader.ReadLine();
                m_planDate = textReader.ReadLine();

                // read standard data
                m_numStandards = Int32.Parse(textReader.ReadLine());
                // The count read from the file sizes the array, so the file must contain at least
                // that many complete standard blocks.
                m_standardDefinitions = new StandardDefinition[m_numStandards];
                for (Int32 i = 0; i < m_numStandards; i++)
                {
                    m_standardDefinitions[i] = new StandardDefinition();
                    m_standardDefinitions[i].Name = textReader.ReadLine();
                    // Doubles are parsed with the invariant culture, so a dot is the decimal
                    // separator whatever the machine's locale.
                    m_standardDefinitions[i].ChannelBw = Double.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                    m_standardDefinitions[i].CarrierSpacing = Double.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                    m_standardDefinitions[i].TxBandStart = Double.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                    m_standardDefinitions[i].TxBandStop = Double.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                    m_standardDefinitions[i].RxBandStart = Double.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                    m_standardDefinitions[i].RxBandStop = Double.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                    // The five lines after the range count are read and discarded before the range
                    // lines.
                    m_standardDefinitions[i].NumArfcnRanges = Int32.Parse(textReader.ReadLine());

                    // skip header
                    textReader.ReadLine();
                    textReader.ReadLine();
                    textReader.ReadLine();
                    textReader.ReadLine();
                    textReader.ReadLine();

                    // read arfcn range
                    m_standardDefinitions[i].ArfcnRanges = new ArfcnRange[m_standardDefinitions[i].NumArfcnRanges];
                    for (Int32 j = 0; j < m_standardDefinitions[i].NumArfcnRanges; ++j)
                    {
                        m_standardDefinitions[i].ArfcnRanges[j] = new ArfcnRange();
                        // Each range takes exactly one line; Parse leaves the range's fields at
                        // zero when the line has too few comma fields.
                        m_standardDefinitions[i].ArfcnRanges[j].Parse(textReader.ReadLine());
                    }
                }

                // A file that ends early makes ReadLine return null and the next number Parse
                // throws into the catch below, so this flag stays unset.
                m_initialized = true;
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLine("GsmChannelTuningPlan.ReadFromCsv(TextReader): Failed to read csv file.");
            }
        }

        /// <summary>
        /// 获取GSM BandParams
        /// </summary>
        internal static GsmBandParamTable.BandParams GetBandParams(GsmRadioBand radioBand)
        {
            // Null means the plan is not loaded or lacks this band; GsmBandParamTable treats that
            // as a cue to use its constants.
            StandardDefinition standard = GetStandardDefinition(radioBand);
            if (null == standard)
            {
                return null;
            }

            GsmBandParamTable.BandParams bandParam = new GsmBandParamTable.BandParams();

            // only one arfcn range, means no extended band
            if (standard.ArfcnRanges.Length == 1)
            {
                // Single range: bottom is the first ARFCN, middle adds half the channel count with
                // integer division, top is the last ARFCN, and both offsets equal the first ARFCN;
                // e.g. 124 channels from 1 give 1, 63, 124.
                bandParam.BmtArfcnArray[0] = standard.ArfcnRanges[0].FirstChannelNum;
                bandParam.BmtArfcnArray[1] = bandParam.BmtArfcnArray[0] + standard.ArfcnRanges[0].NumChannels / 2;
                bandParam.BmtArfcnArray[2] = bandParam.BmtArfcnArray[0] + standard.ArfcnRanges[0].NumChannels - 1;
                bandParam.ArfcnOffsetArray[0] = bandParam.BmtArfcnArray[0];
                bandParam.ArfcnOffsetArray[1] = bandParam.BmtArfcnArray[0];
                // The first centre plus the duplex offset; with a hypothetical centre of 935.2e6
                // and offset -45e6 this yields 890.2e6.
                bandParam.UplinkRefFrequency = standard.ArfcnRanges[0].FirstChannelCf + standard.ArfcnRanges[0].DuplexOffset;
            }
            // two arfcn range, it supports two sub band
            else
            {
                // This branch relies on at least two ranges, since it later reads sorted row 1 and
                // the second sorted centre; NumArfcnRanges equals ArfcnRanges.Length because the
                // array was sized from it.
                double[] firstChannelCfArray = new double[standard.NumArfcnRanges];
                int[,] channelInfo = new int[standard.NumArfcnRanges,2]; // 1-D: arfcn range; 2-D: number of channels, first channel num
                int totalchannelCount = 0;

                for (int i = 0; i < standard.NumArfcnRanges; ++i)
                {
                    firstChannelCfArray[i] = standard.ArfcnRanges[i].FirstChannelCf;
                }
                // sort firstChannelCfArray in ascending order
                Array.Sort(firstChannelCfArray);
                // Rows of channelInfo are put in ascending order of first-channel centre by
                // matching each sorted centre back to its range, and all channel counts are
                // summed.
                for (int i = 0; i < standard.NumArfcnRanges; ++i)
                {
                    foreach (ArfcnRange arfcnRange in standard.ArfcnRanges)
                    {
                        if (arfcnRange.FirstChannelCf == firstChannelCfArray[i])
                        {
                            channelInfo[i, 0] = arfcnRange.NumChannels;
                            channelInfo[i, 1] = arfcnRange.FirstChannelNum;

                            totalchannelCount += channelInfo[i,0];
                            break;
                        }
                    }
                }

                // Initialize bounds Array, the arfcn of 
                // the first channel in the first arfcn range
                bandParam.BmtArfcnArray[0] = channelInfo[0,1]; 
                // the arfcn of the last channel in the last arfcn range
                bandParam.BmtArfcnArray[2] = channelInfo[standard.NumArfcnRanges - 1, 1] 
                    + channelInfo[standard.NumArfcnRanges - 1, 0] - 1; 
                // count to rf center channel
                for (int i = 0; i < standard.NumArfcnRanges; ++i)
                {
                    // Finds the range holding the middle channel: half the remaining total is
                    // compared with each range's count, and subtracting twice a count lowers that
                    // half by one count. With 49 channels from 975 and 125 from 0, 87 is not below
                    // 49, the total drops to 76, and 38 < 125 gives middle ARFCN 0 + 38 = 38.
                    if (totalchannelCount / 2 < channelInfo[i,0])
                    {
                        // first channel number + distance to rf center channel
                        bandParam.BmtArfcnArray[1] = channelInfo[i,1] + totalchannelCount / 2; 
                        break;
                    }

                    totalchannelCount -= (channelInfo[i,0] * 2);
                }

                // The first offset is the first ARFCN of the higher range; the second is the lower
                // range's first ARFCN plus how many carrier spacings separate the two first
                // centres, truncated toward zero, e.g. 975 + 49 = 1024.
                bandParam.ArfcnOffsetArray[0] = channelInfo[1,1];  
                bandParam.ArfcnOffsetArray[1] = channelInfo[0, 1] + (int)((firstChannelCfArray[1] - firstChannelCfArray[0]) / standard.CarrierSpacing);

                // The reference uses the higher range's first centre but the duplex offset of the
                // range listed first in the file.
                bandParam.UplinkRefFrequency = firstChannelCfArray[1] + standard.ArfcnRanges[0].DuplexOffset;
            }

            // The spacing is the negated duplex offset of the range listed first, e.g. an offset
            // of -45e6 gives 45e6.
            bandParam.TxRxSpacing = -1.0 * standard.ArfcnRanges[0].DuplexOffset;
            bandParam.TxBand[0] = standard.TxBandStart;
            bandParam.TxBand[1] = standard.TxBandStop;
            bandParam.RxBand[0] = standard.RxBandStart;
            bandParam.RxBand[1] = standard.RxBandStop;

            return bandParam;
        }

        /// <summary>
        /// 获取信道带宽
        /// </summary>
        internal static double GetChannelBandwidth(GsmRadioBand radioBand)
        {
            StandardDefinition standard = GetStandardDefinition(radioBand);
            if (null == standard)
            {
                // NaN rather than zero, so a missing value carries into any arithmetic instead of
                // giving a plausible number; callers need double.IsNaN to detect it.
                return Double.NaN;
            }
            return standard.ChannelBw;
        }

        /// <summary>
        /// 获取载波间隔
        /// </summary>
        internal static double GetCarrierSpacing(GsmRadioBand radioBand)
        {
            StandardDefinition standard = GetStandardDefinition(radioBand);
            if (null == standard)
            {
                return Double.NaN;
            }
            return standard.CarrierSpacing;
        }

        /// <summary>
        /// 根据制式得到制式对应的信道频带定义
        /// </summary>
        /// <param name="radioBand">制式标准</param>
        /// <returns>标准对应信道频带定义</returns>
        private static StandardDefinition GetStandardDefinition(GsmRadioBand radioBand)
        {
            // Checked first because m_standardDefinitions is only filled by a successful read.
            if (false == m_initialized)
            {
                return null;
            }

            String standardName;

            switch (radioBand)
            {
                case GsmRadioBand.PGSM:
                    standardName = "P_GSM_900";
                    break;
                case GsmRadioBand.EGSM:
                    standardName = "E_GSM_900";
                    break;
                case GsmRadioBand.RGSM:
                    standardName = "R_GSM_900";
                    break;
                case GsmRadioBand.ERGSM:
                    standardName = "ER_GSM_900";
                    break;
                case GsmRadioBand.DCS1800:
                    standardName = "DCS_1800";
                    break;
                case GsmRadioBand.PCS1900:
                    standardName = "PCS_1900";
                    break;
                case GsmRadioBand.GSM450:
                    standardName = "GSM450";
                    break;
                case GsmRadioBand.GSM480:
                    standardName = "GSM480";
                    break;
                case GsmRadioBand.GSM700:
                    standardName = "GSM700";
                    break;
                case GsmRadioBand.GSM850:
                    standardName = "GSM850";
                    break;
                case GsmRadioBand.TGSM810:
                    standardName = "TGSM810";
                    break;
                default:
                    standardName = "P_GSM_900";
                    break;
            }

            // The name must match the file's name line exactly, including case; the first match is
            // returned.
            foreach (StandardDefinition standard in m_standardDefinitions)
            {
                if (standard.Name == standardName)
                {
                    return standard;
                }
            }

            return null;
        }
        #endregion

        #region internal properties
        /// <summary>
        /// Header strings are null until a read has reached them.
        /// </summary>
        internal static string Name
        {
            get { return m_planName; }
        }

        internal static string Type
        {
            get { return m_planType; }
        }

        internal static string Version
        {
            get { return m_planVersion; }
        }

        internal static string Date
        {
            get { return m_planDate; }
        }

        internal static bool IsInitialized
        {
            get { return m_initialized; }
        }
        #endregion

        #region internal classes
        internal class StandardDefinition
        {
            public string Name;

            public Double ChannelBw;

            public Double CarrierSpacing;

            public Double TxBandStart;

            public Double TxBandStop;

            public Double RxBandStart;

            public Double RxBandStop;

            public Int32 NumArfcnRanges;

            public ArfcnRange[] ArfcnRanges;
        }

        internal class ArfcnRange
        {
            public string ID;

            public Double StartFreq;

            public Double StopFreq;

            public Int32 NumChannels;

            public Int32 FirstChannelNum;

            public Double FirstChannelCf;

            public Double ChannleSpacing;

            public Double DuplexOffset;

            internal void Parse(string parseString)
            {
                char[] seperator = new char[] { ',' };
                string[] splitString = parseString.Split(seperator);

                // Columns in order: ID, start and stop frequency, channel count, first ARFCN,
                // first-channel centre, channel spacing and duplex offset.
                if (splitString.Length > 6)
                {
                    ID = splitString[0];
                    StartFreq = Double.Parse(splitString[1], CultureInfo.InvariantCulture);
                    StopFreq = Double.Parse(splitString[2], CultureInfo.InvariantCulture);
                    NumChannels = Int32.Parse(splitString[3]);
                    FirstChannelNum = Int32.Parse(splitString[4]);
                    FirstChannelCf = Double.Parse(splitString[5], CultureInfo.InvariantCulture);
                    ChannleSpacing = Double.Parse(splitString[6], CultureInfo.InvariantCulture);
                    DuplexOffset = Double.Parse(splitString[7], CultureInfo.InvariantCulture);
                }
            }
        }
        #endregion
    }
}
