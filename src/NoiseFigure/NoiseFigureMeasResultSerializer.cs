/*
 * Writes noise-figure measurement setup and results to a CSV file, or the selected dictionary
 * parameters to XML, and refuses import. A CSV export writes, in a fixed order, a header block,
 * the DUT setup, external LO and measurement parameter sections, and then the corrected and
 * uncorrected result tables. Parameter sections go through ConstructNoiseFigureCSVResults, which
 * renames dictionary keys to display names and sorts the rows by those names. Result tables are
 * SortedLists of column arrays keyed by integer index. The uncorrected table reuses the frequency
 * columns of the corrected one, so the corrected table must be built first. When the LO frequency
 * mode is On, both tables gain an LO frequency column and switch to the matching header set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Serialize;

using NameStrings = BriroDor.Measurements.NoiseFigure.NoiseFigureStrings;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureMeasResultSerializer : DataExportSerializerBase
    {
        /// <summary>
        /// Source of the calibration Tcold and of every corrected and uncorrected result array.
        /// </summary>
        private NoiseFigureMeasurement m_Meas = null;

        // save some pointers.
        private IEnumParameter m_LOMode = null;

        #region ......::::::: VARIABLE DECLARATION :::::::......
        private string m_Application = string.Empty;
        private string m_Measurement = string.Empty;

        /// <summary>
        /// Key is the column index starting at 0 and value is one column array. Integer keys keep
        /// the columns in index order, which must match the header order. Both lists are reused
        /// between exports and cleared when they are rebuilt.
        /// </summary>
        SortedList m_CorrectedMeasResultList;
        SortedList m_UncorrectedMeasResultList;

        /// <summary>
        /// Each header count must equal the number of columns built: 8 without LO (RF, IF and six
        /// results) and 9 with LO. The corrected and uncorrected sets differ only in "Gain (dB)"
        /// versus "Y Factor (dB)".
        /// </summary>
        private string[] m_CorrResultHeaders;
        private string[] m_UncorrResultHeaders;
        private string[] m_CorrResultHeadersLO;
        private string[] m_UncorrResultHeadersLO;

        private const string NEWLINE = "\n";
        #endregion

        #region ......::::::: OBJECT CONSTRUCTION :::::::......
        public NoiseFigureMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, NoiseFigureMeasurement meas, String appName, String measName)
            : base(measSyncObject, keys, dic)
        {
            m_Meas = meas;
            m_Application = appName;
            m_Measurement = measName;
            m_LOMode = _dataDictionary.SafeGet<IEnumParameter>("LOFreqMode");
            this.FileExtension = "csv";
            this.FileNameFilter = "Meas Result(*.csv)|*.csv";
            this.FilePrefix = "MeasR";
            this.InitialDirectory = appName + "\\data\\" + measName + "\\results";
            _importable = false;

            m_CorrectedMeasResultList = new SortedList();
            m_UncorrectedMeasResultList = new SortedList();
            
            // Maps dictionary keys to the labels shown in the CSV and used for sorting. The three
            // fixed-LO keys share one label, so only one of them may appear in a single section,
            // or renaming would add a duplicate key to the table.
            NameConversionTable.Add("DUT", "DUT Type");
            NameConversionTable.Add("SysDownConv", "System Downconverter Status");
            NameConversionTable.Add("LOControlOnOff", "Ext LO Control State");
            NameConversionTable.Add("LOFreqMode", "LO Frequency Mode");
            NameConversionTable.Add("LOFreqStart", "Ext LO Start Frequency");
            NameConversionTable.Add("LOFreqStop", "Ext LO Stop Frequency");
            NameConversionTable.Add(NameStrings.LOPower, "Ext LO Power");
            NameConversionTable.Add("LOFixedFreqSystDownConv", "Ext LO Fixed Frequency");
            NameConversionTable.Add("LOFixedFreqDownConv", "Ext LO Fixed Frequency");
            NameConversionTable.Add("LOFixedFreqUpConv", "Ext LO Fixed Frequency");
            NameConversionTable.Add("Sweep Average State", "Average State");
            NameConversionTable.Add("Internal Preamp", "Internal Preamp State");
            NameConversionTable.Add("Resolution Band Width", "Resolution Bandwidth");
            NameConversionTable.Add(NameStrings.ENRMode, "ENR Mode");
            NameConversionTable.Add(NameStrings.SpotENRMode, "Spot State");
            NameConversionTable.Add(NameStrings.SpotENR, "Spot ENR");
            NameConversionTable.Add(NameStrings.SpotTHot, "Spot Thot");
            NameConversionTable.Add(NameStrings.TCold, "Meas Tcold");
            NameConversionTable.Add("Context", "Frequency Context");
            NameConversionTable.Add(NameStrings.FrequencyMode, "Frequency Mode");
            NameConversionTable.Add("RFFreqStart", "RF Start Frequency");
            NameConversionTable.Add("IFFreqStart", "IF Start Frequency");
            NameConversionTable.Add("RFFreqStop", "RF Stop Frequency");
            NameConversionTable.Add("IFFreqStop", "IF Stop Frequency");

            m_CorrResultHeaders = new string[] { "RF Frequency (Hz)", "IF Frequency (Hz)", "Noise Figure (dB)", "Noise Factor (lin)", "Gain (dB)", "Effective Temperature (K)", "Phot (dB)", "Pcold (dB)" };
            m_CorrResultHeadersLO = new string[] { "RF Frequency (Hz)", "IF Frequency (Hz)", "LO Frequency (Hz)", "Noise Figure (dB)", "Noise Factor (lin)", "Gain (dB)", "Effective Temperature (K)", "Phot (dB)", "Pcold (dB)" };
            m_UncorrResultHeaders = new string[] { "RF Frequency (Hz)", "IF Frequency (Hz)", "Noise Figure (dB)", "Noise Factor (lin)", "Y Factor (dB)", "Effective Temperature (K)", "Phot (dB)", "Pcold (dB)" };
            m_UncorrResultHeadersLO = new string[] { "RF Frequency (Hz)", "IF Frequency (Hz)", "LO Frequency (Hz)", "Noise Figure (dB)", "Noise Factor (lin)", "Y Factor (dB)", "Effective Temperature (K)", "Phot (dB)", "Pcold (dB)" };

        }
        #endregion

        #region DataSerializerBase

        protected override bool DoExport(string path, int index)
        {
            lock (_measSyncRoot)
            {

                // The extension comparison is case-sensitive, so a ".CSV" or ".XML" path falls
                // through and returns false without writing anything.
                if (Path.GetExtension(path) == ".xml")
                {
                    // The XML branch writes only the dictionary entries named by _keys; no result
                    // arrays are included.
                    Hashtable collection = DataDictionary.GetDataCollection(_dataDictionary, _keys) as Hashtable;

                    // this only serialize the parameters and observable
                    SerializeService.Save(collection, path, FileType.Xml2005);
                    return true;
                }
                else if (Path.GetExtension(path) == ".csv")
                {
                    // The false argument overwrites an existing file rather than appending. The
                    // section order below sets the file layout, and the corrected table must be
                    // built before the uncorrected one reads its frequency columns.
                    using (StreamWriter sw = new StreamWriter(path, false))
                    {
                        // Construct file headers
                        this.WriteFileHeaders(sw);

                        // Construct DUT Setup Parameters
                        this.ConstructDUTSetupCSVResults(sw);

                        // Consturct External LO Parameters
                        this.ConstructExternalLOCSVResults(sw);

                        // Consturct Measurement Parameters
                        this.ConstructMeasParamCSVResults(sw);

                        //Consturct Corrected Measurement Results
                        this.ConstructCorrectedMeasCSVResults(sw);

                        //Consturct Uncorrected Measurement Results
                        this.ConstructUncorrectedMeasCSVResults(sw);
                    }
                    return true;
                }
                else
                    return false;
            }
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {

            // Always false; the constructor also marks this serializer as not importable.
            return false;
        }

        protected override void WriteFileHeaders(TextWriter tw)
        {
            // "D" and "T" are the current culture's long date and long time patterns; where the
            // long date pattern contains commas, the date spreads over several CSV cells.
            DateTime currentDateTime = DateTime.Now;
            String strCurDate = currentDateTime.ToString("D");
            String strCurTime = currentDateTime.ToString("T");

            tw.Write("Application");
            tw.Write(",");
            tw.WriteLine(m_Application);

            tw.Write("Measurement");
            tw.Write(",");
            tw.WriteLine(m_Measurement);
            tw.Write("Date");
            tw.Write(",");
            tw.WriteLine(strCurDate);

            tw.Write("Time");
            tw.Write(",");
            tw.WriteLine(strCurTime);
            // This adds an empty line that ends the header block, as each parameter section also
            // ends.
            tw.Write(NEWLINE);
        }

        /// <summary>
        /// A null writer yields no output. Works on a clone of the unconverted values, so the
        /// collection returned by the dictionary is not renamed. Each key found in
        /// NameConversionTable is swapped for its display label, and keys not in the table keep
        /// their raw names. Sorting is by the final string key. Example: keys "DUT" and
        /// "SysDownConv" become the rows "DUT Type" and "System Downconverter Status", in that
        /// order.
        /// </summary>
        protected void ConstructNoiseFigureCSVResults(TextWriter tw, ICollection setupParamKeys)
        {
            if (tw == null)
                return;

            Hashtable tmpSetupTable = DataDictionary.GetDataCollectionWithNoConversion(_dataDictionary, setupParamKeys, null).Clone() as Hashtable;

            // use display name as key to sort hashtable
            if (NameConversionTable.Count != 0)
            {
                foreach (DictionaryEntry entry in NameConversionTable)
                {
                    if (tmpSetupTable.Contains(entry.Key))
                    {
                        object value = tmpSetupTable[entry.Key];
                        tmpSetupTable.Remove(entry.Key);
                        tmpSetupTable.Add(entry.Value, value);
                    }
                }
            }

            //Sort the collection
            SortedList sortedList = new SortedList(tmpSetupTable);
            ConvertCollectionToString(tw, sortedList, "");
        }

        private void ConstructDUTSetupCSVResults(TextWriter tw)
        {

            tw.WriteLine("DUT Setup Parameters");

            ICollection keys;
            // The sideband key "off" (case-sensitive) means no sideband parameter is listed; a
            // fixed "Side Band,Off" row is written after the sorted rows instead.
            if (NoiseFigureFunctions.GetCurrentSidebandKey(_dataDictionary).Equals("off"))
                keys = new string[] { "DUT", "SysDownConv" };
            else
                keys = new string[] { "DUT", "SysDownConv", NoiseFigureFunctions.GetCurrentSidebandKey(_dataDictionary) };

            ConstructNoiseFigureCSVResults(tw, keys);

            if (NoiseFigureFunctions.GetCurrentSidebandKey(_dataDictionary).Equals("off"))
            {
                tw.Write("Side Band");
                tw.Write(",");
                tw.WriteLine("Off");
            }
            tw.Write(NEWLINE);
        }

        private void ConstructExternalLOCSVResults(TextWriter tw)
        {
            tw.WriteLine("External LO Parameters");
            // The fixed-frequency key depends on the current conversion setup, so only one of the
            // three fixed-LO keys is requested per export.
            ICollection keys = new string[] { "LOControlOnOff", "LOFreqMode", "LOFreqStart", "LOFreqStop", NoiseFigureFunctions.GetCurrentLOFixedFreqKey(_dataDictionary), NameStrings.LOPower, NameStrings.SourceAddress, NameStrings.LOSettlingTime, NameStrings.MultiplierNumerator, NameStrings.MultiplierDenominator };

            ConstructNoiseFigureCSVResults(tw, keys);
            tw.Write(NEWLINE);
        }

        private void ConstructMeasParamCSVResults(TextWriter tw)
        {
            tw.WriteLine("Measurement Parameters");
            ICollection keys = new string[] { "Sweep Average State" };

            ConstructNoiseFigureCSVResults(tw, keys);

            // Force the Cal Tcold always to be non-split for backward compatibility.
            double tCold = m_Meas.GetCalTCold();
            tw.Write("Cal Tcold");
            tw.Write(",");
            tw.Write(tCold.ToString());
            tw.Write(NEWLINE);

            tw.Write("Meas Tcold");
            tw.Write(",");
            double uncalTCold = NoiseFigureFunctions.GetTColdValue(_dataDictionary);
            tw.Write(uncalTCold.ToString());
            tw.Write(NEWLINE);

            // The start and stop keys come from the current frequency context, so only that
            // context's pair of frequencies is written.
            ICollection keys2 = new string[] { "Sweep Average Number", "Resolution Band Width", "Internal Preamp", NameStrings.ENRMode, NameStrings.SpotENRMode, NameStrings.SpotENR, NameStrings.SpotTHot, "Context", NameStrings.FrequencyMode, NoiseFigureFunctions.GetCurrentStartFrequencyKey(_dataDictionary), NoiseFigureFunctions.GetCurrentStopFrequencyKey(_dataDictionary), "Sweep Points" };
            ConstructNoiseFigureCSVResults(tw, keys2);

            tw.Write(NEWLINE);
        }

        private void ConstructCorrectedMeasCSVResults(TextWriter tw)
        {
            tw.WriteLine("Corrected Measurement Results");
            // Builds the columns before the headers are chosen; both depend on the LO mode read at
            // this point.
            ConstructCorrectedMeasResults();
            int resultHeaderLen;
            string[] resultHeaders;
            if ((ExtLOMode)m_LOMode.Value == ExtLOMode.On)
            {
                resultHeaderLen = m_CorrResultHeadersLO.Length;
                resultHeaders = new string[resultHeaderLen];
                for (int i = 0; i < resultHeaderLen; i++)
                    resultHeaders[i] = m_CorrResultHeadersLO[i];
            }
            else
            {
                resultHeaderLen = m_CorrResultHeaders.Length;
                resultHeaders = new string[resultHeaderLen];
                for (int i = 0; i < resultHeaderLen; i++)
                    resultHeaders[i] = m_CorrResultHeaders[i];
            }

            // The header array length must equal the number of columns just built.
            ConvertCollectionToStringRaw(tw, m_CorrectedMeasResultList, resultHeaders);
        }

        private void ConstructCorrectedMeasResults()
        {
            int idx = 0;
            int sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points").Value;
            IListParameter listParam;
            IEnumParameter freqModeParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            IFrequencyParameter RFFixedFreqParam = _dataDictionary.SafeGet<IFrequencyParameter>("RFFixedFreq");

            m_CorrectedMeasResultList.Clear();

            // The RF column is chosen by frequency mode. List mode uses the stored RF list, Fixed
            // mode uses a one-element array, and any other mode spreads the sweep points evenly
            // from start to stop. Example: start 10 MHz, stop 20 MHz and 11 points give a 1 MHz
            // step and 10, 11, ... 20 MHz. The column objects therefore differ in type from mode
            // to mode.
            if ((NoiseFigureEnums.FreqMode)freqModeParam.Value == NoiseFigureEnums.FreqMode.List)
            {
                listParam = _dataDictionary.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
                m_CorrectedMeasResultList[idx] = listParam.Value;
            }
            else if ((NoiseFigureEnums.FreqMode)freqModeParam.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                m_CorrectedMeasResultList[idx] = new double[] { RFFixedFreqParam.Value };
            }
            else
            {
                double startFreq = _dataDictionary.SafeGet<IFrequencyParameter>("RFFreqStart").Value;
                double stopFreq = _dataDictionary.SafeGet<IFrequencyParameter>("RFFreqStop").Value;
                double totalFreq = stopFreq - startFreq;
                double freqStep = totalFreq / (sweepPoints - 1);
                double[] rfFrequencyArray = new double[sweepPoints];

                for (int i = 0; i < sweepPoints; i++)
                {
                    rfFrequencyArray[i] = startFreq + freqStep * i;
                }
                m_CorrectedMeasResultList[idx] = new ListValue(rfFrequencyArray);
            }
            idx++;
            // Column 1 is the measured IF frequency list.
            listParam = _dataDictionary.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            m_CorrectedMeasResultList[idx] = listParam.Value;
            idx++;
            // The optional LO column moves every result column one place right, to indices 3
            // through 8 instead of 2 through 7.
            if ((ExtLOMode)m_LOMode.Value == ExtLOMode.On)
            {
                listParam = _dataDictionary.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
                m_CorrectedMeasResultList[idx] = listParam.Value;
                idx++;
            }

            m_CorrectedMeasResultList[idx] = m_Meas.Results.GetCorrectedNFIGArray();
            idx++;
            m_CorrectedMeasResultList[idx] = m_Meas.Results.GetCorrectedNFACArray();
            idx++;
            m_CorrectedMeasResultList[idx] = m_Meas.Results.GetCorrectedGAINArray();
            idx++;
            m_CorrectedMeasResultList[idx] = m_Meas.Results.GetCorrectedTEFFArray();
            idx++;
            m_CorrectedMeasResultList[idx] = m_Meas.Results.GetCorrectedPHOTArray();
            idx++;
            m_CorrectedMeasResultList[idx] = m_Meas.Results.GetCorrectedPCOLArray();

        }

        private void ConstructUncorrectedMeasCSVResults(TextWriter tw)
        {
            // The corrected table ends without a blank line, so this line separates the two
            // tables.
            tw.Write(NEWLINE);
            tw.WriteLine("Uncorrected Measurement Results");
            ConstructUncorrectedMeasResults();

            int resultHeaderLen; string[] resultHeaders;
            if ((ExtLOMode)m_LOMode.Value == ExtLOMode.On)
            {
                resultHeaderLen = m_UncorrResultHeadersLO.Length;
                resultHeaders = new string[resultHeaderLen];
                for (int i = 0; i < resultHeaderLen; i++)
                    resultHeaders[i] = m_UncorrResultHeadersLO[i];
            }
            else
            {
                resultHeaderLen = m_UncorrResultHeaders.Length;
                resultHeaders = new string[resultHeaderLen];
                for (int i = 0; i < resultHeaderLen; i++)
                    resultHeaders[i] = m_UncorrResultHeaders[i];
            }
            ConvertCollectionToStringRaw(tw, m_UncorrectedMeasResultList, resultHeaders);
        }

        private void ConstructUncorrectedMeasResults()
        {
            int idx = 0;
            m_UncorrectedMeasResultList.Clear();

            // Copies the same column objects from the corrected table, so
            // ConstructCorrectedMeasResults must run first in the same export, as DoExport
            // ensures. Otherwise these entries are missing or left over from an earlier export.
            m_UncorrectedMeasResultList[idx] = m_CorrectedMeasResultList[idx];
            idx++;
            m_UncorrectedMeasResultList[idx] = m_CorrectedMeasResultList[idx];
            idx++;
            if ((ExtLOMode)m_LOMode.Value == ExtLOMode.On)
            {
                m_UncorrectedMeasResultList[idx] = m_CorrectedMeasResultList[idx];
                idx++;
            }

            // Result columns follow the same index scheme as the corrected table, with the Y
            // factor in the position where the corrected table has gain.
            m_UncorrectedMeasResultList[idx] = m_Meas.Results.GetUncorrectedNFIGArray();
            idx++;
            m_UncorrectedMeasResultList[idx] = m_Meas.Results.GetUncorrectedNFACArray();
            idx++;
            m_UncorrectedMeasResultList[idx] = m_Meas.Results.GetUncorrectedYFACArray();
            idx++;
            m_UncorrectedMeasResultList[idx] = m_Meas.Results.GetUncorrectedTEFFArray();
            idx++;
            m_UncorrectedMeasResultList[idx] = m_Meas.Results.GetUncorrectedPHOTArray();
            idx++;
            m_UncorrectedMeasResultList[idx] = m_Meas.Results.GetUncorrectedPCOLArray();
        }
        #endregion
    }
}
