/*
 * Exports and imports one limit line, picked by index from parameter arrays, as "x,y" rows
 * preceded by bracketed lines naming the limit type and trace. Separate enum parameters give the
 * export index and the import index. Export takes y values from the upper or lower list according
 * to the limit's type. Import stores the y values into both lists at the selected index and sets
 * the type and trace from the header lines. No method catches exceptions, so failures reach the
 * caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Diagnostics;
using System.IO;
using System.Globalization;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;
using BriroDor.Physics;
using BriroDor.Dsp;
using BriroDor.Application;
using BriroDor.Serialize;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;

using BriroDor.Measurements.NoiseFigure;

namespace BriroDor.Measurements.NoiseFigure
{
    [Serializable]
    public class NoiseFigureLimitLineSerializer : DataSerializerBase
    {
        /// <summary>
        /// Kept so each export and import can fetch the type-dependent y arrays by name.
        /// </summary>
        DataDictionary m_Data;
        DataFileHeader m_Header;

        IEnumParameter m_ExportSelectedLimit;
        IEnumParameter m_ImportSelectedLimit;
        IIntParameterArray m_LimitTrace;
        IEnumParameterArray m_LimitType;
        IListParameterArray m_XArray;
        /// <summary>
        /// Not set by the constructor; ExportData and ImportData point it at "LimitUpper" or
        /// "LimitLower" before use.
        /// </summary>
        IListParameterArray m_YArray;

        String m_LimitTypeString;
        String m_LimitTraceString;

        private object m_LockValue = new object();

        const string COMMA = ",";
        const string NEWLINE = "\n";

        public NoiseFigureLimitLineSerializer(DataDictionary dic, string appName, string measName)
        {
            m_Header = new DataFileHeader(DataFileType.Limit);
            m_Header.LoadData();
            m_Header.FileDescription = appName + ":" + measName;

            _fileHeader.FileType = "LIMIT";
            _fileExtension = "csv";
            _fileNameFilter = "LIMIT(*.csv)|*.csv";
            _filePrefix = "LIMIT";
            _importable = true;
            _initialDirectory = appName + "\\data\\" + measName + "\\Limit";

            m_Data = dic;
            m_ExportSelectedLimit = m_Data.SafeGet<IEnumParameter>("ExportSelectedLimit");
            m_ImportSelectedLimit = m_Data.SafeGet<IEnumParameter>("ImportSelectedLimit");
            m_LimitTrace = m_Data.SafeGet<IIntParameterArray>("LimitTrace");
            m_LimitType = m_Data.SafeGet<IEnumParameterArray>("LimitType");
            m_XArray = m_Data.SafeGet<IListParameterArray>("LimitX");
        }

        public object SyncRoot
        {
            get { return m_LockValue; }
            set { m_LockValue = value; }
        }

        #region IDataSerializer Members
        protected override bool DoExport(string path, int index)
        {
            lock (SyncRoot)
            {
                using (StreamWriter tw = new StreamWriter(path, false)) // overwrite file
                {
                    // WriteFileHeaders and ExportData both read the export index, so the header's
                    // type and trace describe the rows that follow.
                    WriteFileHeaders(tw);
                    ExportData(tw);
                }
            }
            return true; // returns success (this serializer will throw on any failure)
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings=null)
        {
            lock (SyncRoot)
            {
                using (StreamReader tr = new StreamReader(path))
                {
                    ImportData(tr);
                }
            }
            return true; // returns success (this serializer will throw on any failure)
        }
        #endregion
        private void ExportData(TextWriter tw)
        {
            int selectLimit = (int)m_ExportSelectedLimit.Value;
            // The limit's type decides which y list holds its points: Upper selects LimitUpper,
            // and any other type selects LimitLower.
            if ((LimitUpperLower)m_Data.SafeGet<IEnumParameterArray>("LimitType")[selectLimit].Value == LimitUpperLower.Upper)
            {
                m_YArray = m_Data.SafeGet<IListParameterArray>("LimitUpper");
            }
            else
            {
                m_YArray = m_Data.SafeGet<IListParameterArray>("LimitLower");
            }

            double[] LimitX;
            double[] LimitY;

            IListParameter xList = m_XArray[selectLimit];
            IListParameter yList = m_YArray[selectLimit];

            LimitX = (double[])xList.Value.ToArray();
            LimitY = (double[])yList.Value.ToArray();
            

            // The x list sets the row count, so the y list needs at least as many entries.
            int count = LimitX.Length;
            for (int i = 0; i < count; ++i)
            {
                tw.Write(LimitX[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(COMMA);
                tw.Write(LimitY[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(NEWLINE);
            }
        }

        /// <summary>
        /// Sets the type and trace of the import index as soon as their header lines appear, but
        /// sets the points only after the last line. A row that fails to parse after those headers
        /// therefore leaves the type and trace changed and the points as before.
        /// </summary>
        private void ImportData(TextReader tr)
        {
            int selectLimit = (int)m_ImportSelectedLimit.Value;
            // Looked up again on each import, so the writes below go to the arrays the dictionary
            // holds now.
            m_LimitTrace = m_Data.SafeGet<IIntParameterArray>("LimitTrace");
            m_LimitType = m_Data.SafeGet<IEnumParameterArray>("LimitType");
            ArrayList xArray = new ArrayList();
            ArrayList yArray = new ArrayList();
            char[] charsToTrim = { ']' };
            char[] charsToRemove = { ':', ' ' };
            string[] spliter;
            string data;
            while ((data = tr.ReadLine()) != null)
            {
                if (!data.StartsWith("#") && !data.StartsWith("!"))
                {
                    if (data.StartsWith("["))
                    {
                        if (data.Contains("Limittype"))
                        {
                            string[] limitTypeString = data.Split(charsToRemove);
                            int tempIndex = limitTypeString.Length;
                            // Takes the last token: "[Limittype UPPER]" trims to "UPPER" and gives
                            // Upper; any other text, including "Upper" in a different case, gives
                            // Lower.
                            this.m_LimitType[selectLimit].Value = (limitTypeString[tempIndex-1].TrimEnd(charsToTrim).Equals("UPPER")) ?
                                LimitUpperLower.Upper : LimitUpperLower.Lower;
                        }
                        else if(data.Contains("Limittrace")){
                            string[] limitTraceString = data.Split(charsToRemove);
                            int tempIndex = limitTraceString.Length;
                            // "[Limittrace Trace1]" gives trace 1; every other value gives 2.
                            this.m_LimitTrace[selectLimit].Value = limitTraceString[tempIndex - 1].TrimEnd(charsToTrim).Equals("Trace1") ? 1 : 2;
                        }
                    }
                    else if (data.Contains(","))
                    {
                        // Only the first two columns are read; lines without a comma, such as
                        // blank lines, are skipped.
                        spliter = data.Split(',');
                        xArray.Add( Convert.ToDouble(spliter[0], CultureInfo.InvariantCulture) );
                        yArray.Add( Convert.ToDouble(spliter[1], CultureInfo.InvariantCulture) );
                    }
                }
            }

            m_XArray[selectLimit].Value = new ListValue(xArray.ToArray(typeof(double)));

            // The upper and lower lists at this index both receive the same y values, so export
            // finds the points whichever type was set.
            m_YArray = m_Data.SafeGet<IListParameterArray>("LimitUpper");
            m_YArray[selectLimit].Value = new ListValue(yArray.ToArray(typeof(double)));

            m_YArray = m_Data.SafeGet<IListParameterArray>("LimitLower");
            m_YArray[selectLimit].Value = new ListValue(yArray.ToArray(typeof(double)));
        }

        /// <summary>
        /// Writes "[Limittype UPPER]" or "[Limittype LOWER]" and "Trace" followed by the trace
        /// number. Import maps "Trace1" back to 1 and any other number, such as "Trace3", to 2.
        /// </summary>
        protected virtual void WriteFileHeaders(TextWriter tw)
        {
            tw.WriteLine("[Filetype " + m_Header.DataHeaderLine1 + "]");
            tw.WriteLine("[Version " + m_Header.GetVersion() + "]");

            int selectLimit = (int)m_ExportSelectedLimit.Value;
            LimitUpperLower tempLimitType = (LimitUpperLower)m_LimitType[selectLimit].Value;
            if (tempLimitType == LimitUpperLower.Upper)
            {
                m_LimitTypeString = LimitUpperLower.Upper.ToString().ToUpper();
            }
            else
            {
                m_LimitTypeString = LimitUpperLower.Lower.ToString().ToUpper();
            }
            int tempLimitTrace = m_LimitTrace[selectLimit].Value;
            m_LimitTraceString = "Trace" + tempLimitTrace;
            tw.WriteLine("[Limittype " + m_LimitTypeString + "]");
            tw.WriteLine("[Limittrace " + m_LimitTraceString + "]");
            
        }
    }
}
