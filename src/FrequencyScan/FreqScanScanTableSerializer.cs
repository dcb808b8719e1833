/*
 * Exports and imports a frequency-scan table of ten ranges as comma-separated text. Export writes
 * four header lines, then one row per range parameter: a label followed by ten values read from
 * the shared data dictionary. AddResults contributes nothing beyond that. Import checks that the
 * file exists, is not empty and has the expected first two header lines, then
 * ImportScanTableString writes the parsed values back into the same dictionary parameters. It
 * picks a legacy parser (revision prefix "A" below 8.5, lowercase old labels, true/false cells) or
 * the current parser, which matches the labels the export writes; both walk the rows twice, so
 * step-time-control and mode rows are applied before value rows.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Both directions index every range parameter array from 0 through 9 without checking its
    /// length, so each array bound in the dictionary must hold at least ten entries, one per range.
    /// </summary>
    public class FreqScanScanTableSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// The same dictionary that is handed to the base constructor. It is read on export and
        /// written on import.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Empty key list passed to the base constructor; being static, it can be used in the
        /// base-constructor call before the instance exists.
        /// </summary>
        static private string[] m_scanTableKeys = new string[]{};
        /// <summary>
        /// Supplies the ScpiName that the second header line must end with, and the sweep control
        /// factory called before import; it is null when theMeas is not a FreqScanMeasurement.
        /// </summary>
        FreqScanMeasurement m_freqScanMeas;

        /// <summary>
        /// Row labels written as the first cell of each exported row; the A.8.50+ import matches
        /// them exactly and case-sensitively after collapsing whitespace runs to one space.
        /// </summary>
        const string m_stepControl = "Step Time Control";
        const string m_rangeState = "State";
        const string m_rangeStartFreq = "Start Freq";
        const string m_rangeStopFreq = "Stop Freq";
        const string m_rangeRBW = "RBW";
        const string m_rangeRBWMode = "RBW Mode";
        const string m_rangeMeasTime = "Dwell Time";
        const string m_rangeMeasTimeMode = "Dwell Time Mode";
        const string m_rangeStep = "Step Size";
        const string m_rangeStepMode = "Step Size Mode";
        const string m_rangeScanPoints = "Scan Points";
        const string m_rangeScanPointsMode = "Scan Points Mode";
        const string m_rangeScanTime = "Scan Time";
        const string m_rangeScanTimeMode = "Scan Time Mode";
        /// <summary>
        /// Label for the per-range auto step rule row, whose cells are either "Points per RBW" or
        /// the "Log %" text below.
        /// </summary>
        const string m_rangeAutoStepMode = "Auto Step Size Rules";
        const string m_rangePPRBW = "Pts/RBW";
        /// <summary>
        /// "Log %" serves both as the label of the log-percentage value row and as the cell text
        /// for the log-percentage rule in the Auto Step Size Rules row.
        /// </summary>
        const string m_rangeLogPercent = "Log %";
        const string m_rangeAtten = "Atten";
        /// <summary>
        /// One Int Preamp cell per range encodes two arrays, preamp state and preamp band, as OFF,
        /// LOW or FULL.
        /// </summary>
        const string m_rangeIntPreamp = "Int Preamp";
        /// <summary>
        /// Autorange and Auto Preamp rows use mixed-case On/Off cells, unlike the ON/OFF used for
        /// State.
        /// </summary>
        const string m_rangeAutorange = "Autorange";
        const string m_rangeAutoPreamp = "Auto Preamp";
        /// <summary>
        /// RF Input cells are read back only when the platform database reports a preselector.
        /// </summary>
        const string m_rangeInput = "RF Input";

        /// <summary>
        /// Sets file type, extension, file dialog filter, name prefix and initial directory on the
        /// base state; for example appName "App" and measName "Scan" give App\data\Scan\ScanTable.
        /// </summary>
        public FreqScanScanTableSerializer(object measSyncRoot, DataDictionary data, string appName, string measName, IMeasurement theMeas)
            : base(measSyncRoot, m_scanTableKeys, data, appName, measName)
        {
            this.m_data = data;
            // The as-cast yields null rather than throwing when theMeas is another measurement
            // type.
            m_freqScanMeas = theMeas as FreqScanMeasurement;

            // DoImport compares the first line of a file against this FileType, and
            // WriteFileHeaders writes the same literal, so the three must stay equal for exported
            // tables to import.
            _fileHeader.FileType = "ScanTable"; // We want the FileType to be 'ScanTable'
            _fileExtension = "csv";
            _fileNameFilter = "ScanT(*.csv)|*.csv";
            this.FilePrefix = "ScanT";
            this._initialDirectory = appName + @"\data\" + measName + @"\ScanTable";

            // Flags the serializer as importable in the base state.
            this._importable = true;
        }

        /// <summary>
        /// Adds no results of its own; the table content comes from the header and parameter-row
        /// overrides below.
        /// </summary>
        protected override void AddResults()
        {
            // write nothing
        }

        /// <summary>
        /// The first line is the file type, the second must end with the measurement's SCPI name,
        /// and the third starts with the revision that selects the import parser. The fourth is
        /// written but never parsed, because row parsing starts at index 4.
        /// </summary>
        protected override void WriteFileHeaders(TextWriter tw)
        {
            tw.WriteLine("ScanTable");
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
        }

        /// <summary>
        /// Reports the results list as acceptable without inspecting anything.
        /// </summary>
        protected override bool CheckResultsList()
        {
            return true;
        }

        /// <summary>
        /// Each row is the label, then ten comma-separated values for ranges 0 to 9, e.g. "Stop
        /// Freq,v0,...,v9". The import matches rows by label rather than position, so the row order
        /// here can change without breaking reading.
        /// </summary>
        protected override void WritePreParamHeaders(TextWriter tw)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(m_stepControl);
            // The only single-value row. stepDwell writes "Step Size & Dwell Time" and any other
            // value writes "Scan Time & Points"; both importers map these back through their first
            // pass.
            sb.Append("," + ((StepTimeControl)m_data.SafeGet<IEnumParameter>(NameStrings.StepTimeControl).Value == StepTimeControl.stepDwell ? "Step Size & Dwell Time" : "Scan Time & Points"));
            tw.WriteLine(sb);
            // The same builder is reused for every row; without clearing, each row would repeat
            // all the rows before it.
            sb.Clear();

            sb.Append(m_rangeState);
            for (int i = 0; i < 10; i++)
            {
                // State cells are uppercase ON/OFF; the import sets a range on only for the exact
                // text "ON".
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState).Value[i]).Value == true ? "ON" : "OFF"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeStartFreq);
            for (int i = 0; i < 10; i++)
            {
                // Frequency, time and attenuation rows cast each element's DataElement to
                // SADoubleDataElement and write its raw double Value.
                sb.Append($",{((SADoubleDataElement)m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq)[i].DataElement).Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeStopFreq);
            for (int i = 0; i < 10; i++)
            {
                sb.Append($",{((SADoubleDataElement)m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq)[i].DataElement).Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeRBW);
            for (int i = 0; i < 10; i++)
            {
                sb.Append($",{((SADoubleDataElement)m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW)[i].DataElement).Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeRBWMode);
            for (int i = 0; i < 10; i++)
            {
                // Mode rows write AUTO or MAN; the import treats only the exact text "AUTO" as
                // auto, so any other text reads back as manual.
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode).Value[i]).Value == true ? "AUTO" : "MAN"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeMeasTime);
            for (int i = 0; i < 10; i++)
            {
                sb.Append($",{((SADoubleDataElement)m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime)[i].DataElement).Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeMeasTimeMode);
            for (int i = 0; i < 10; i++)
            {
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode).Value[i]).Value == true ? "AUTO" : "MAN"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeStep);
            for (int i = 0; i < 10; i++)
            {
                sb.Append($",{((SADoubleDataElement)m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep)[i].DataElement).Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeStepMode);
            for (int i = 0; i < 10; i++)
            {
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode).Value[i]).Value == true ? "AUTO" : "MAN"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeScanPoints);
            for (int i = 0; i < 10; i++)
            {
                // Integer rows interpolate Value[i] of the int parameter array directly.
                sb.Append($",{m_data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints).Value[i]}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeScanPointsMode);
            for (int i = 0; i < 10; i++)
            {
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode).Value[i]).Value == true ? "AUTO" : "MAN"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeScanTime);
            for (int i = 0; i < 10; i++)
            {
                sb.Append($",{((SADoubleDataElement)m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime)[i].DataElement).Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeScanTimeMode);
            for (int i = 0; i < 10; i++)
            {
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode).Value[i]).Value == true ? "AUTO" : "MAN"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeAutoStepMode);
            for (int i = 0; i < 10; i++)
            {
                // pointPerRbw writes "Points per RBW" and every other enum value writes "Log %",
                // so only two texts ever appear in this row.
                sb.Append("," + ((RangeAutoStepMode)((IEnumParameter)m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode).Value[i]).Value == RangeAutoStepMode.pointPerRbw ? "Points per RBW" : m_rangeLogPercent));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangePPRBW);
            for (int i = 0; i < 10; i++)
            {
                sb.Append($",{m_data.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW).Value[i]}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeLogPercent);
            for (int i = 0; i < 10; i++)
            {
                // The double array's DataElement.Value is written without the SADoubleDataElement
                // cast used by the other numeric rows.
                sb.Append($",{m_data.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent)[i].DataElement.Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeAtten);
            for (int i = 0; i < 10; i++)
            {
                sb.Append($",{((SADoubleDataElement)m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten)[i].DataElement).Value}");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeIntPreamp);
            for (int i = 0; i < 10; i++)
            {
                // State off writes OFF whatever the band is; state on with band LOW writes LOW,
                // and state on with any other band writes FULL. The import reverses this: LOW and
                // FULL set the state on and set the band, while OFF clears the state and leaves
                // the band as it was.
                if (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState).Value[i]).Value == true)
                {
                    if ((PreampBand)((IEnumParameter)m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand).Value[i]).Value == PreampBand.LOW)
                        sb.Append(",LOW");
                    else
                        sb.Append(",FULL");
                }
                else
                    sb.Append(",OFF");
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeAutorange);
            for (int i = 0; i < 10; i++)
            {
                // Autorange and Auto Preamp cells are "On" or "Off"; the import compares against
                // "On", so uppercase "ON" would read back as off.
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange).Value[i]).Value == true ? "On" : "Off"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeAutoPreamp);
            for (int i = 0; i < 10; i++)
            {
                sb.Append("," + (((IBooleanParameter)m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp).Value[i]).Value == true ? "On" : "Off"));
            }
            tw.WriteLine(sb);
            sb.Clear();

            sb.Append(m_rangeInput);
            for (int i = 0; i < 10; i++)
            {
                // Writes the string form of each RF input element. The import parses each cell as
                // an RFInput member name, ignoring case, so a cell reads back only when its text
                // is such a name.
                sb.Append($",{m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeInput).Value[i]}");
            }
            tw.WriteLine(sb);
            sb.Clear();
        }

        /// <summary>
        /// Returns false after posting an error for a missing file, an empty file or a header
        /// mismatch, and returns true after the table has been applied. Exceptions raised while
        /// parsing rows propagate to the caller.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            if (!File.Exists(path))
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                // Posts FILE_NAME_NOT_FOUND with the path and returns before any parameter is
                // touched.
                messageService.PostErrorMsg(ScpiStatusNumber.FILE_NAME_NOT_FOUND, path);
                return false;
            }

            FileInfo fileInfo = new FileInfo(path);
            // The zero-byte check comes before opening, so an empty file posts MASS_STORAGE_ERROR
            // with the file-empty resource text instead of failing the header comparison.
            if (fileInfo.Length == 0)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(
                    ScpiStatusNumber.MASS_STORAGE_ERROR,
                    ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.Strings_FileIsEmpty),
                    ResourceCatalog.files.Common.CommonResources.Strings_FileIsEmpty,
                    path);
                return false;
            }

            // Reads the whole file at once as ASCII.
            using (StreamReader reader = new StreamReader(path, Encoding.ASCII))
            {
                if (reader == null)
                {
                    throw new Exception("The specified file could not be opened.");
                }
                else
                {
                    // Splits only on CRLF and keeps empty entries, so a final CRLF leaves one
                    // empty element that the row loops exclude. For example, four header lines
                    // plus 21 rows, each ending in CRLF, give 26 elements, with index 25 empty.
                    var lines = reader.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.None);
                    // The first line must equal FileType exactly, while the SCPI check ignores
                    // case and needs only a matching ending. For example, ScpiName "Abc" accepts a
                    // second line ending in "ABC" or "abc".
                    if (lines[0] != _fileHeader.FileType || !lines[1].ToLower().EndsWith(m_freqScanMeas.ScpiName.ToLower()))
                    {
                        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        // A header mismatch posts the rollback-error resource and returns false
                        // before DoAbortRestartUI or any parameter write has run.
                        messageService.PostErrorMsg(
                            ScpiStatusNumber.MASS_STORAGE_ERROR,
                            ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.Strings_FileRollbackError),
                            ResourceCatalog.files.Common.CommonResources.Strings_FileRollbackError,
                            path);
                        return false;
                    }

                    ImportScanTableString(index, lines);

                    return true;
                }
            }
        }

        private void ImportScanTableString(int index, string[] lines)
        {
            IBooleanParameterArray rangeState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            IFrequencyParameterArray startFreq = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            IFrequencyParameterArray stopFreq = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            IFrequencyParameterArray rbw = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            IBooleanParameterArray rbwMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode);
            IFrequencyParameterArray step = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            IBooleanParameterArray stepMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            ITimeParameterArray measTime = m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);
            IBooleanParameterArray measTimeMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode);
            ITimeParameterArray scanTime = m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            IBooleanParameterArray scanTimeMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode);
            IIntParameterArray points = m_data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            IBooleanParameterArray pointsMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode);
            IEnumParameterArray autoStep = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            IIntParameterArray pointsPerRBW = m_data.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW);
            IDoubleParameterArray logPercentage = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            IRelativeAmplitudeParameterArray atten = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            IBooleanParameterArray intPreampState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray intPreampBand = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            IEnumParameterArray rfInput = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            IBooleanParameterArray autorange = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            IBooleanParameterArray autoPreamp = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);
            // Platform database; only its "RF Preselector Avail" entry is read, unboxed to bool,
            // and it decides whether RF input rows are applied.
            Hashtable PDB = m_data.SafeGet<Hashtable>("PlatformDatabase");
            // Current scan type, consulted while importing auto step rules: SPAN forces the
            // points-per-RBW rule.
            IEnumParameter scanType = m_data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            IEnumParameter stepTimeControl = m_data.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);

            // Splitting on this pattern absorbs spaces around commas, so "1e6 , 2e6" yields "1e6"
            // and "2e6". The second pattern collapses runs of whitespace inside the label cell.
            Regex commaSeparator = new Regex(@"\s*,\s*");
            Regex whiteSpace = new Regex(@"\s+");

            // Runs after DoImport's validation and before the first parameter write.
            m_freqScanMeas.SweepControlStateFactory.DoAbortRestartUI(true, false, false, false);
            // Headers
            string fileRevisionPrefix = lines[2].Substring(0, 1);
            // The prefix is the first character and the revision is characters 2 to 6 parsed with
            // the invariant culture. For example, a third line starting "A.08.20" gives "A" and
            // 8.2, which takes the legacy path, while "A.08.50" gives 8.5 and takes the current
            // path. Any prefix other than "A" takes the current path whatever the number.
            double fileRevision = Convert.ToDouble(lines[2].Substring(2, 5), CultureInfo.InvariantCulture);
            // Legacy parser: the first pass applies only step time control and the five mode rows;
            // the second pass applies every row, and mode rows are written again with the same
            // values.
            if ((fileRevisionPrefix == "A") && (fileRevision < 8.5))
            {
                // This is an old "A" file.  We have to handle it in the old way.
                // Leave the legacy old headers for backward compatibility
                for (int i = 4; i < (lines.Length - 1); i++)
                {
                    string theLine = lines[i].Trim(); // remove whitespace at beginning and end
                    string[] splits = commaSeparator.Split(theLine);
                    // Legacy matching lowercases the label, so labels match in any case; cells are
                    // lowercased before conversion as well.
                    string header = whiteSpace.Replace(splits[0].ToLower(), " ");
                    string[] ary_temp = new string[10];

                    // Accepts "stepdwell" or "scantimepoints"; any other text leaves the control
                    // unchanged. The continue skips the mode checks for this row.
                    if (header == "step time control")
                    {
                        switch (splits[1].ToLower())
                        {
                            case "stepdwell": stepTimeControl.Value = StepTimeControl.stepDwell; break;
                            case "scantimepoints": stepTimeControl.Value = StepTimeControl.scanTimePoints; break;
                        }

                        continue;
                    }

                    if (header == "scan time mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            // Convert.ToBoolean accepts only "true" or "false" and throws
                            // FormatException for anything else, such as "auto", which aborts the
                            // import mid-way.
                            scanTimeMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "meas time mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            measTimeMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "scan points mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            pointsMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "step size mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            stepMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "rbw mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            rbwMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                }
                // Second pass over the same rows: every recognised legacy label writes its ten
                // cells, and any unrecognised label other than step time control throws.
                for (int i = 4; i < (lines.Length - 1); i++)
                {
                    string theLine = lines[i].Trim(); // remove whitespace at the beginning and end
                    string[] splits = commaSeparator.Split(theLine);
                    string header = whiteSpace.Replace(splits[0].ToLower(), " ");
                    string[] ary_temp = new string[10];
                    double d_temp;
                    int i_temp;

                    if (header == "attenuation")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            // A cell that fails Double.TryParse (current culture) leaves that
                            // range's attenuation unchanged, and the other ranges are still set.
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                atten[j].Value = d_temp;
                        }
                    }
                    else if (header == "int preamp state")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            // Legacy files keep the preamp state and preamp band in separate rows,
                            // unlike the combined Int Preamp row of the current format.
                            intPreampState[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "int preamp band")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            // Only "low" and "full" change the band; any other text leaves that
                            // range's band as it was.
                            switch (ary_temp[j])
                            {
                                case "low": intPreampBand[j].Value = PreampBand.LOW; break;
                                case "full": intPreampBand[j].Value = PreampBand.FULL; break;
                            }
                        }
                    }
                    else if (header == "step auto mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            switch (ary_temp[j])
                            {
                                // "pointperrbw" selects the points-per-RBW rule. "logpercentage"
                                // selects the log rule unless the measurement's current scan type
                                // is SPAN, in which case points-per-RBW is used; the outcome
                                // therefore depends on live state, not only on the file.
                                case "pointperrbw": autoStep[j].Value = RangeAutoStepMode.pointPerRbw; break;
                                case "logpercentage":
                                    if ((ScanType)scanType.Value == ScanType.SPAN) autoStep[j].Value = RangeAutoStepMode.pointPerRbw;
                                    else autoStep[j].Value = RangeAutoStepMode.logPer;
                                    break;
                            }
                        }
                    }
                    else if (header == "meas time")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                measTime[j].Value = d_temp;
                        }
                    }
                    else if (header == "meas time mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            measTimeMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "scan time")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                scanTime[j].Value = d_temp;
                        }
                    }
                    else if (header == "scan time mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            scanTimeMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "scan points")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            // Integer rows use Int32.TryParse; a cell such as "401.0" fails and
                            // keeps the existing point count.
                            if (Int32.TryParse(ary_temp[j], out i_temp))
                                points[j].Value = i_temp;
                        }
                    }
                    else if (header == "point/rbw")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Int32.TryParse(ary_temp[j], out i_temp))
                                pointsPerRBW[j].Value = i_temp;
                        }
                    }
                    else if (header == "log percentage")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                logPercentage[j].Value = d_temp;
                        }
                    }
                    else if (header == "scan points mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            pointsMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "rbw")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                rbw[j].Value = d_temp;
                        }
                    }
                    else if (header == "rbw mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            rbwMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "start freq")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                startFreq[j].Value = d_temp;
                        }
                    }
                    else if (header == "state")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            rangeState[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "step size")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                step[j].Value = d_temp;
                        }
                    }
                    else if (header == "step size mode")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            stepMode[j].Value = Convert.ToBoolean(ary_temp[j]);
                        }
                    }
                    else if (header == "stop freq")
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out d_temp))
                                stopFreq[j].Value = d_temp;
                        }
                    }
                    else if (header == "rf input")
                    {
                        // Without a preselector the whole row is skipped without error; with one,
                        // every cell must parse or the import throws.
                        if ((bool)PDB["RF Preselector Avail"])
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                ary_temp[j] = splits[j + 1].ToLower();
                                // Enum.Parse ignores case, so "Rf1" and "RF1" map alike, and it
                                // throws ArgumentException for a name that is not an RFInput
                                // member.
                                rfInput[j].Value = (RFInput)Enum.Parse(typeof(RFInput), ary_temp[j], true);
                            }
                        }
                    }
                    else
                    {
                        // "step time control" was consumed in the first pass and is accepted
                        // silently here. Any other unknown label throws after earlier rows have
                        // already been written.
                        if (header != "step time control")
                        {
                            throw new Exception("Import scan table : Don't understand \"" + header + "\"");
                        }
                    }
                }
            }
            //-------- For A.8.50 and higher ------------
            else
            {
                //Header
                for (int i = 4; i < (lines.Length - 1); i++)
                {
                    string theLine = lines[i].Trim(); // Remove beginning and trailing whitespaces
                    string[] splits = commaSeparator.Split(theLine);  // Change from "," to a ',' with or without a whitespace before and after
                    // No lowercasing happens here, so current-format labels must match the
                    // constants' case exactly.
                    string header = whiteSpace.Replace(splits[0], " "); // Change from "  " to " " for more than one space and read "Start  Freq" as "Start Freq"
                    string[] ary_temp = new string[10];

                    // Only the two exact texts written by the export change the control; other
                    // text leaves it unchanged. The continue skips the remaining header checks.
                    if (header == m_stepControl)
                    {
                        switch (splits[1])
                        {
                            case "Step Size & Dwell Time": stepTimeControl.Value = StepTimeControl.stepDwell; break;
                            case "Scan Time & Points": stepTimeControl.Value = StepTimeControl.scanTimePoints; break;
                        }

                        continue;
                    }

                    if (header == m_rangeScanTimeMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            // Only the exact text "AUTO" sets auto; "MAN", "auto" or anything else
                            // sets manual.
                            scanTimeMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeMeasTimeMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            measTimeMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeScanPointsMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            pointsMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeStepMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            stepMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeRBWMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            rbwMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangePPRBW)
                    {
                        // Points per RBW and Log % are applied only in this header pass; the data
                        // pass has empty branches for them, which also keep them from being
                        // rejected there.
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            {
                                // A cell that fails to parse keeps that range's existing value.
                                if (int.TryParse(ary_temp[j], out int i_temp))
                                    pointsPerRBW[j].Value = i_temp;
                            }
                        }
                    }
                    else if (header == m_rangeLogPercent)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            {
                                if (double.TryParse(ary_temp[j], out double d_temp))
                                    logPercentage[j].Value = d_temp;
                            }
                        }
                    }
                }
                // Data
                for (int i = 4; i < (lines.Length - 1); i++)
                {
                    // Data pass: every row is examined again; mode rows are re-applied with the
                    // same values and any unrecognised label throws.
                    string theLine = lines[i].Trim();
                    string[] splits = commaSeparator.Split(theLine);
                    string header = whiteSpace.Replace(splits[0], " ");
                    string strTemp;
                    string[] ary_temp = new string[10];

                    // Attenuation cells go through Double.TryParse, so unparsable cells leave that
                    // range unchanged.
                    if (header == m_rangeAtten)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out Double d_temp))
                                atten[j].Value = d_temp;
                        }
                    }
                    else if (header == m_rangeIntPreamp)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            strTemp = splits[j + 1];
                            // Unknown cell text leaves both the state and the band untouched for
                            // that range, and "OFF" clears the state while keeping the band.
                            switch (strTemp)
                            {
                                case "LOW":
                                    intPreampState[j].Value = true;
                                    intPreampBand[j].Value = PreampBand.LOW;
                                    break;
                                case "FULL":
                                    intPreampState[j].Value = true;
                                    intPreampBand[j].Value = PreampBand.FULL;
                                    break;
                                case "OFF":
                                    intPreampState[j].Value = false;
                                    break;
                            }
                        }
                    }
                    else if (header == m_rangeAutoStepMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            strTemp = splits[j + 1];
                            switch (strTemp)
                            {
                                case "Points per RBW": autoStep[j].Value = RangeAutoStepMode.pointPerRbw; break;
                                // The constant "Log %" serves as a case label because it is a
                                // compile-time const.
                                case m_rangeLogPercent:
                                    // Under SPAN scans the log rule is replaced with
                                    // points-per-RBW, as in the legacy path.
                                    if ((ScanType)scanType.Value == ScanType.SPAN) autoStep[j].Value = RangeAutoStepMode.pointPerRbw;
                                    else autoStep[j].Value = RangeAutoStepMode.logPer;
                                    break;
                            }
                        }
                    }
                    else if (header == m_rangeMeasTime)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out Double d_temp))
                                measTime[j].Value = d_temp;
                        }
                    }
                    else if (header == m_rangeMeasTimeMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            // Mode rows are written here a second time with the same result as in
                            // the header pass.
                            measTimeMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeScanTime)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out Double d_temp))
                                scanTime[j].Value = d_temp;
                        }
                    }
                    else if (header == m_rangeScanTimeMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            scanTimeMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeScanPoints)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            // Int32.TryParse rejects fractional or empty cells, leaving that
                            // range's point count as it was.
                            if (Int32.TryParse(ary_temp[j], out Int32 i_temp))
                                points[j].Value = i_temp;
                        }
                    }
                    else if (header == m_rangeScanPointsMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            pointsMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeRBW)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out Double d_temp))
                                rbw[j].Value = d_temp;
                        }
                    }
                    else if (header == m_rangeRBWMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            rbwMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeStartFreq)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out Double d_temp))
                                startFreq[j].Value = d_temp;
                        }
                    }
                    else if (header == m_rangeState)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            // Range state is on only for the exact text "ON", the form written by
                            // the export.
                            rangeState[j].Value = (ary_temp[j] == "ON") ? true : false;
                        }
                    }
                    else if (header == m_rangeStep)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out Double d_temp))
                                step[j].Value = d_temp;
                        }
                    }
                    else if (header == m_rangeStepMode)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            stepMode[j].Value = (ary_temp[j] == "AUTO") ? true : false;
                        }
                    }
                    else if (header == m_rangeStopFreq)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1].ToLower();
                            if (Double.TryParse(ary_temp[j], out Double d_temp))
                                stopFreq[j].Value = d_temp;
                        }
                    }
                    else if (header == m_rangeInput)
                    {
                        // As in the legacy path, the preselector flag decides whether RF input
                        // cells are parsed at all; when it is false the row is ignored.
                        if ((bool)PDB["RF Preselector Avail"])
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                ary_temp[j] = splits[j + 1].ToLower();
                                // Parses each cell as an RFInput name, ignoring case; an unknown
                                // name throws and ends the import with earlier rows applied.
                                rfInput[j].Value = (RFInput)Enum.Parse(typeof(RFInput), ary_temp[j], true);
                            }
                        }
                    }
                    else if (header == m_rangeAutorange)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            // Autorange is on only for the exact text "On", matching the export's
                            // mixed-case output.
                            autorange[j].Value = (ary_temp[j] == "On") ? true : false;
                        }
                    }
                    else if (header == m_rangeAutoPreamp)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ary_temp[j] = splits[j + 1];
                            // Auto preamp follows the same "On" rule as autorange.
                            autoPreamp[j].Value = (ary_temp[j] == "On") ? true : false;
                        }
                    }
                    else if (header == m_stepControl) { }
                    else if (header == m_rangePPRBW) { }
                    else if (header == m_rangeLogPercent) { }
                    else
                    {
                        {
                            // Reached for any label not listed above; the three empty branches
                            // before this keep the header-pass rows from landing here, while
                            // anything else, such as a legacy-style label in a current-format
                            // file, throws.
                            throw new Exception("Import scan table : Don't understand \"" + header + "\"");
                        }
                    }
                }
            }
        }
    }
}
