/*
 * Writes APD result traces to CSV files and reads them back. Export holds both the measurement
 * lock and the data lock. It writes the base headers and parameters, then the amplitude unit, the
 * RBW and a DATA block of rows, each an X value followed by one trace or all three. Import checks
 * the file, then parses fixed line positions: a first token of "trace", band and start frequency
 * on the third line, the unit on the sixth, and an optional RBW line. It then reads exactly
 * TRACE_SIZE rows, replaces the shared X array and one trace, and flags that trace for display.
 * The two fields allTrace and noError carry state from DoExport to WriteFileHeaders and from
 * ImportTraceString to DoImport.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Serialize;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.Apd
{
    public class ApdTraceSerializer : MeasResultSerializerBase
    {
        private SAListParameterArray<double> m_traceArray;
        private SAListParameter<double> m_traceXArray;

        IImpedanceParameter m_impedance;
        IAmplitudeUnitParameter m_amptdUnit;

        IBooleanParameterArray m_traceUpdate;
        IBooleanParameterArray m_traceDisplay;
        IBooleanParameter m_dirtyMarker;

        private IBooleanParameterArray m_forceUpdate;

        private IFrequencyParameter _rbw;

        /// <summary>
        /// Set by DoExport before the header is built, and read by WriteFileHeaders to choose the
        /// title line.
        /// </summary>
        private bool allTrace;
        /// <summary>
        /// Result of the last import. ImportTraceString sets it to false when the first line is
        /// wrong and to true after a full parse, and DoImport returns it. A parse exception
        /// propagates instead of changing it.
        /// </summary>
        private bool noError = true;

        /// <summary>
        /// An empty key list is passed to the base, so the serializer names no parameters through
        /// it.
        /// </summary>
        private static string[] keys = new string[0];

        public ApdTraceSerializer(object measSyncObject, DataDictionary data, string measName)
            : base(measSyncObject, keys, data, "EMI", measName)
        {
            _fileHeader.FileType = "Trace";
            _fileExtension = "csv";
            _fileNameFilter = "Trace(*.csv)|*.csv";
            FilePrefix = "Trace";
            // Example: a measName of M gives the relative folder "EMI\data\M\Traces".
            _initialDirectory = "EMI\\data\\" + measName + "\\" + "Traces";
            _importable = true;

            m_traceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_traceXArray = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceXArray);

            m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            m_amptdUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            this.m_traceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            this.m_traceDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            m_dirtyMarker = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

            m_forceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Force Update");

            _rbw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
        }

        protected override void AddResults()
        {
        }

        protected override bool DoExport(string path, int index)
        {
            // Takes the measurement lock before the data lock, so the trace and X arrays cannot
            // change while rows are written.
            lock (_measSyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    allTrace = (index == 3);

                    StreamWriter sw = new StreamWriter(path, false);
                    ConstructJustHeadersAndParams(sw);

                    sw.WriteLine("Amptd Unit ," + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_amptdUnit));
                    sw.WriteLine("RBW," + _rbw.Value);
                    sw.WriteLine("");

                    sw.WriteLine("DATA");
                    if (index == 3)
                    {
                        sw.WriteLine("Trace, 1, 2, 3");
                    }
                    else
                    {
                        // The label is one-based, so index 0 is written as "Trace1".
                        sw.WriteLine("Trace" + (index + 1));
                    }

                    // The row count follows the X array, so each trace array must be at least that
                    // long. Only the X value is converted from dBm into the current unit and
                    // impedance, while trace values are written as stored.
                    for (int i = 0; i < m_traceXArray.Value.Length; i++)
                    {
                        String x = YAxisConversion.ConvertFromDbm(m_traceXArray.Value[i], m_amptdUnit, m_impedance).ToString();
                        sw.Write(x + ",");
                        if (index == 3)
                        {
                            sw.Write(m_traceArray[0].Value[i] + ",");
                            sw.Write(m_traceArray[1].Value[i] + ",");
                            sw.WriteLine(m_traceArray[2].Value[i]);
                        }
                        else
                        {
                            sw.WriteLine(m_traceArray[index].Value[i]);
                        }
                    }

                    sw.Close();
                    return true;
                }
            }
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // A missing file or an empty file is reported through the message service and returns
            // false without throwing.
            if (File.Exists(path) == false)
            {
                IMessageService msgSrc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSrc.PostErrorMsg((ScpiStatusNumber.FILE_NAME_NOT_FOUND), path);
                return false;
            }
            else
            {
                FileInfo fileLength = new FileInfo(path);

                if (fileLength.Length == 0)
                {
                    IMessageService msgSrc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSrc.PostErrorMsg((ScpiStatusNumber.MASS_STORAGE_ERROR), ApplicationResourceHelper.GetResourceManager(CommonResources.FilesNeedDataLine2), CommonResources.FilesNeedDataLine2, path);
                    return false;
                }
            }

            StreamReader sr = new StreamReader(path, System.Text.Encoding.ASCII);
            if (sr == null)
            {
                throw new System.Exception("The specified file could not be opened.");
            }

            // The whole file is read into one string, and the return value is whatever
            // ImportTraceString left in noError.
            ImportTraceString(index, sr.ReadToEnd(), warnings);

            sr.Close();
            sr.Dispose();
            return noError;
        }

        protected override void WriteFileHeaders(TextWriter tw)
        {
            // Only the single-trace title "Trace" matches the first-token check in
            // ImportTraceString, which rejects "alltrace".
            string traceTitle = allTrace ? "AllTrace" : "Trace";
            tw.WriteLine(traceTitle);
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
            tw.WriteLine("");
        }

        private void ImportTraceString(int index, string text, List<IRecallWarning> warnings)
        {
            // Splits on a comma together with any surrounding whitespace, so "1 , 2" gives the
            // tokens "1" and "2".
            Regex regex0 = new Regex(@"\s*,\s*");

            // Lines are split on CRLF only. A file with bare LF endings becomes one line, and the
            // later fixed-index reads then fail.
            string[] lines = text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
            string[] tokens = regex0.Split(lines[0].Trim());
            //lines are indexed from zero
            if (tokens[0].ToLower() != "trace")
            {
                IMessageService msgSrc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSrc.PostErrorMsg((ScpiStatusNumber.MASS_STORAGE_ERROR), ApplicationResourceHelper.GetResourceManager(CommonResources.Line1Error), CommonResources.Line1Error);
                noError = false;
                return;
            }

            // The dirty marker is set before any data is parsed, so it stays set even if parsing
            // later throws.
            if (!m_dirtyMarker.Value)
            {
                m_dirtyMarker.Value = true;
            }

            // The third line must start with a band letter, and characters 2 to 6 must hold the
            // start frequency, parsed with the invariant culture. For example, "A,18.00..." gives
            // band "A" and start 18. Lines shorter than 7 characters throw.
            string band = lines[2].Substring(0, 1);
            double startFreq = Convert.ToDouble(lines[2].Substring(2, 5), System.Globalization.CultureInfo.InvariantCulture);

            // The sixth line's second field is the unit of the file, lowercased before it is
            // converted to an amplitude unit.
            tokens = regex0.Split(lines[5].Trim().ToLower());
            string traceAmtdUnit = tokens[1];


            // Convert from ImportedCorrection amptd units to current amptd units
            AntennaAmplitudeUnit importedAmptdUnits = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(traceAmtdUnit);


            bool isPerMHz = false;
            // Data rows begin at line index 9, or at 10 when an RBW line occupies line index 6.
            int dataStartRow = 9;

            double rbw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;

            // Do not check for Amptd Unit for micorwave because new version files do not export amptd unit for microwave
            if (band == "A" && startFreq >= 18)
            {
                isPerMHz = true;

                dataStartRow++;

                tokens = regex0.Split(lines[6].Trim());
                rbw = Convert.ToDouble(tokens[1]);
            }
            else if (regex0.Split(lines[6].Trim())[0].ToLower() == "rbw")
            {
                dataStartRow++;
            }

            double[] RRT = new double[ApdMeasurement.TRACE_SIZE];
            double[] amplitude = new double[ApdMeasurement.TRACE_SIZE];

            // We are ignoring this basic starting point of isPerMHz == false in recognition that the trace header is a debugging and verification
            // tool and that proper importing should be based on a known good CITIfile Header line.  Seems reasonable.
            if (PerMHzUtilities.PerMHzConversionNeeded(m_amptdUnit.Value, importedAmptdUnits) &&
                isPerMHz == false)
            {
                PerMHzUtilities.AddFileRecallWarning(warnings);
            }

            int j = 0;
            // Reads exactly TRACE_SIZE rows. With dataStartRow 10, it reads line indexes 10
            // through 10 + TRACE_SIZE - 1, and a shorter file throws IndexOutOfRangeException.
            for (int i = dataStartRow; i < ApdMeasurement.TRACE_SIZE + dataStartRow; i++)
            {
                tokens = regex0.Split(lines[i].Trim());

                // The first column is adjusted by the RBW and the imported unit into the X value,
                // and the second column is stored unchanged as the amplitude.
                RRT[j] = PerMHzUtilities.GetAdjustedAmplitude(Convert.ToDouble(tokens[0]), rbw, importedAmptdUnits, _dataDictionary);
                amplitude[j] = Convert.ToDouble(tokens[1]);
                j++;
            }

            // The X array is shared by all traces and is replaced whole, while only the trace at
            // index is overwritten.
            m_traceXArray.Value = new SAListValue<double>(RRT);
            m_traceArray[index].Value = new SAListValue<double>(amplitude);

            // Forces a refresh, shows the imported trace and turns off Trace Update for that
            // index.
            m_forceUpdate[index].Value = true;
            m_traceDisplay[index].Value = true;
            m_traceUpdate[index].Value = false;

            noError = true;
        }

    }
}
