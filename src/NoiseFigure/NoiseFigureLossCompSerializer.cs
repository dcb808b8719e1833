/*
 * Exports and imports one loss-compensation table as CSV text, choosing between the before-DUT and
 * after-DUT frequency/value list pairs. The four list parameters and two selector enums are looked
 * up in the data dictionary once, in the constructor. Export writes two bracketed header lines,
 * then one "frequency,value" line per point from the pair picked by the export selector. Import
 * skips header and comment lines, parses every other comma line and stores the columns into the
 * pair picked by the import selector. Both directions hold the SyncRoot lock while the file is
 * open.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.Types;

using NameStrings = BriroDor.Measurements.NoiseFigure.NoiseFigureStrings;

namespace BriroDor.Measurements.NoiseFigure
{
    [Serializable]
    public class NoiseFigureLossCompSerializer : DataSerializerBase
    {
        #region --- Member ---

        /// <summary>
        /// Loaded once in the constructor and supplies the text of the Filetype and Version header
        /// lines written on export.
        /// </summary>
        DataFileHeader m_header = null;

        private const string COMMA = ",";
        private const string NEWLINE = "\n";

        /// <summary>
        /// Export and import each have their own selector, so a table can be exported from one pair
        /// and imported into the other.
        /// </summary>
        private IEnumParameter m_exportLossDataType = null;
        private IEnumParameter m_importLossDataType = null;

        /// <summary>
        /// Frequencies and values are paired by index: export walks the frequency array and reads
        /// the value at the same index, so the value list must be at least as long as the frequency
        /// list, and any extra values are not written.
        /// </summary>
        private IListParameter m_LossBeforeDUTFrequencies = null;
        private IListParameter m_LossBeforeDUTValues = null;
        private IListParameter m_LossAfterDUTFrequencies = null;
        private IListParameter m_LossAfterDUTValues = null;

        /// <summary>
        /// Replacing it through SyncRoot lets this serializer share a lock with other code; only
        /// calls that read SyncRoot after the change use the new object.
        /// </summary>
        private object m_LockValue = new object();
        #endregion

        #region ......::::::: OBJECT CONTRUCTION :::::::......
        public NoiseFigureLossCompSerializer(DataDictionary dic, string appName, string measName)
        {
            m_header = new DataFileHeader(DataFileType.S1P_DATA);
            m_header.LoadData();

            m_header.FileDescription = appName + ":" + measName;

            _fileHeader.FileType = "LossCompensation";
            _fileExtension = "csv";
            _fileNameFilter = "LossComp(*.csv)|*.csv";
            _filePrefix = "LossComp";
            _importable = true;
            // Example: appName "NFA" and measName "Noise Figure" give "NFA\data\Noise
            // Figure\LossComp".
            _initialDirectory = appName + "\\data\\" + measName + "\\LossComp";

            m_exportLossDataType = dic.SafeGet<IEnumParameter>("ExportLossDataType");
            m_importLossDataType = dic.SafeGet<IEnumParameter>("ImportLossDataType");

            m_LossBeforeDUTFrequencies = dic.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies);
            m_LossBeforeDUTValues = dic.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues);
            m_LossAfterDUTFrequencies = dic.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies);
            m_LossAfterDUTValues = dic.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues);
            
        }
        #endregion

        #region ......::::::: OBJECT PROPERTIES :::::::......

        public object SyncRoot
        {
            get { return m_LockValue; }
            set { m_LockValue = value; }
        }
        #endregion

        #region DataSerializerBase

        protected override bool DoExport(string path, int index)
        {
            lock (SyncRoot)
            {
                // The false argument overwrites an existing file instead of appending to it.
                using (StreamWriter sw = new StreamWriter(path, false))
                {
                    // Construct file headers
                    WriteFileHeaders(sw);

                    // Construct File Data
                    ExportData(sw);
                }
            }

            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {

            lock (SyncRoot)
            {
                using (StreamReader sr = new StreamReader(path, false))
                {
                    ImportData(sr);
                }
            }

            return true;
        }

        // Output the Loss Comp file
        private void ExportData(TextWriter tw)
        {
            double[] freqs;
            double[] values;
            NoiseFigureEnums.ImportExportDataType dataType;

            // output result to file
            dataType = (NoiseFigureEnums.ImportExportDataType)m_exportLossDataType.Value;
            if (dataType == NoiseFigureEnums.ImportExportDataType.LossCompBeforeDUT)
            {
                // The casts require ToArray to return a double array; any other array type throws
                // InvalidCastException here.
                freqs = (double[])m_LossBeforeDUTFrequencies.Value.ToArray();
                values = (double[])m_LossBeforeDUTValues.Value.ToArray();
            }
            else
            {
                freqs = (double[])m_LossAfterDUTFrequencies.Value.ToArray();
                values = (double[])m_LossAfterDUTValues.Value.ToArray();
            }

            int dataLen = freqs.Length;
            // Example: frequencies {1e9, 2e9} with values {0.5, 0.7} produce "1000000000,0.5" and
            // "2000000000,0.7", each ended by a bare "\n".
            for (int i = 0; i < dataLen; i++)
            {
                // Numbers are written with the invariant culture, matching how import parses
                // them and keeping the decimal separator apart from the field separator.
                tw.Write(freqs[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(COMMA);
                tw.Write(values[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(NEWLINE);
            }
        }

        // Read in the Loss Comp file
        private void ImportData(TextReader tr)
        {
            ArrayList freqList = new ArrayList();
            ArrayList valList = new ArrayList();

            String line;
            String[] lineData;

            while ((line = tr.ReadLine()) != null)
            {
                // Header lines from WriteFileHeaders start with "[" and are skipped here, as are
                // "#" and "!" lines and any line without a comma, such as blank lines.
                if ((!line.StartsWith("#"))
                    && (!line.StartsWith("["))
                    && (!line.StartsWith("!"))
                    && line.Contains(COMMA))
                {
                    lineData = line.Split(',');
                    freqList.Add(Convert.ToDouble(lineData[0], CultureInfo.InvariantCulture));
                    valList.Add(Convert.ToDouble(lineData[1], CultureInfo.InvariantCulture));
                }
            }
            NoiseFigureEnums.ImportExportDataType dataType;
            // The target is chosen only after parsing; a file with no data lines assigns empty
            // lists and so clears the selected table.
            dataType = (NoiseFigureEnums.ImportExportDataType)m_importLossDataType.Value;
            if (dataType == NoiseFigureEnums.ImportExportDataType.LossCompBeforeDUT)
            {
                // ToArray(typeof(double)) builds the same double array type that export casts back
                // to.
                m_LossBeforeDUTFrequencies.Value = new ListValue(freqList.ToArray(typeof(double)));
                m_LossBeforeDUTValues.Value = new ListValue(valList.ToArray(typeof(double)));
            }
            else
            {
                m_LossAfterDUTFrequencies.Value = new ListValue(freqList.ToArray(typeof(double)));
                m_LossAfterDUTValues.Value = new ListValue(valList.ToArray(typeof(double)));
            }
        }

        /// <summary>
        /// Both lines start with "[", so ImportData skips them when the file is read back.
        /// </summary>
        protected virtual void WriteFileHeaders(TextWriter tw)
        {
            tw.WriteLine("[Filetype " + m_header.DataHeaderLine1 + "]");
            tw.WriteLine("[Version " + m_header.GetVersion() + "]");
        }
        #endregion
    }
}
