/*
 * Writes a disturbance-analyzer measurement result as an HTML report. The constructor sets the
 * base class's file type, extension, filter, prefix and folder. It also looks up the header,
 * setup, disturbance-list and trace parameters from the data dictionary once and keeps the
 * references in fields. DoExport later reads their current values under two locks and builds the
 * disturbance table. It then streams a page with header labels, click-analysis results from the
 * measurement object, and the setup, list and trace sections that their boolean switches turn on.
 * Small helpers write one tagged text item, a section title with a rule, or one converted trace
 * cell.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.Collections.Generic;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Serializer for saving the measurement result.
    /// 
    /// Control the data verification for saving the data, define the file extension, etc.
    /// </summary>
    public class DanMeasResultSerializer : MeasResultSerializerBase
    {
        #region Variables and constructor
        /// <summary>
        /// Handed to the base constructor as its key list; being empty, it names no keys there, and
        /// AddResults below adds nothing either.
        /// </summary>
        private static string[] keys = new string[] { };

        /// <summary>
        /// Holds the measurement passed to the constructor after an as-cast; DoExport reads every
        /// click-analysis result through this field.
        /// </summary>
        DanMeasurement m_meas;
        /// <summary>
        /// Header strings for the top of the report; client, operator, product description and
        /// comment print as three dashes when their value is empty.
        /// </summary>
        private IStringParameter m_headerTitle;
        private IStringParameter m_headerClient;
        private IStringParameter m_headerOperator;
        private IStringParameter m_headerProductDesc;
        private IStringParameter m_headerComment;
        /// <summary>
        /// Section switches: the setup, disturbance list and trace sections are written only when
        /// the matching flag is true.
        /// </summary>
        private IBooleanParameter m_measSetupState;
        private IBooleanParameter m_distListState;
        private IBooleanParameter m_traceState;
        /// <summary>
        /// Current Y-axis unit; supplies the unit text next to amplitudes, the unit the limit is
        /// converted into, and the target unit for each trace point.
        /// </summary>
        private IAmplitudeUnitParameter m_yUnit;


        private IBooleanParameter m_mechAttenAuto;
        private IBooleanParameter m_limitAuto;
        private IFrequencyParameter m_freq;
        private IEnumParameter m_terminalType;
        private IAmplitudeParameter m_limit;
        private IRelativeAmplitudeParameter m_mechAtten;

        /// <summary>
        /// User click rate; printed with two decimals in the results when the rate type is not
        /// Measure, and with no decimals in the setup section.
        /// </summary>
        private IDoubleParameter m_clickRateLq;
        private IEnumParameter m_cliclRateLqType;

        private IIntParameter m_hours;
        private IIntParameter m_minutes;
        private IIntParameter m_seconds;

        private IRelativeAmplitudeParameter m_correction;
        private IDoubleParameter m_clickLimit;
        private IBooleanParameter m_clickLimitState;

        private IEnumParameter m_factorF;

        /// <summary>
        /// Count of disturbances; the table loop reads that many entries from each of the seven
        /// lists below, so each list must hold at least this many.
        /// </summary>
        private IIntParameter m_numOfDisturbances;
        private SAListParameter<double> m_distDuration;
        private SAListParameter<double> m_pkDistList;
        private SAListParameter<double> m_qpdDistList;
        private SAListParameter<string> m_typeOfDist;
        private SAListParameter<double> m_distListTime;
        private SAListParameter<int> m_distListDate;
        private SAListParameter<string> m_distListComment;

        /// <summary>
        /// Impedance used when amplitudes are formatted or converted; looked up by a literal name
        /// rather than a NameStrings constant.
        /// </summary>
        private IImpedanceParameter m_impedance;

        /// <summary>
        /// Trace lists: index 0 fills the Peak column and index 1 the Quasi Peak column of the
        /// trace table.
        /// </summary>
        private IListParameterArray m_resultTraceArray;
        /// <summary>
        /// Element 0 sets how many rows the trace table spans; a value of 1 is treated as no valid
        /// trace data.
        /// </summary>
        private IIntParameterArray m_currentSegment;

        public DanMeasResultSerializer(object measSyncRoot, DataDictionary data, string appName, string measName, IMeasurement theMeas)
            : base(measSyncRoot, keys, data, appName, measName)
        {
            // The as-cast gives null when theMeas is not a DanMeasurement, and nothing here checks
            // for that before DoExport uses it.
            m_meas = theMeas as DanMeasurement;

            //Fill in some required header fields
            _fileHeader.FileType = "MeasResult";

            //Create the default file extension
            _fileExtension = "html";

            //Initialize the save as file filter and prefix strings
            _fileNameFilter = "MeasResult(*.html)|*.html";
            _filePrefix = "MeasResult";

            //Create the default directory name for save and recall
            _initialDirectory = appName + "\\data\\" + measName + "\\MeasResult";

            //This Measurement supports import of MeasResult files
            _importable = true;

            // Each parameter is looked up once here; DoExport reads their Value at export time, so
            // the report shows the values current when it runs.
            m_headerTitle = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderTitle);
            m_headerClient = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderClient);
            m_headerOperator = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderOperator);
            m_headerProductDesc = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderProductDesc);
            m_headerComment = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderComment);
            m_measSetupState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultMeasSetupState);
            m_distListState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultDisturbanceListState);
            m_traceState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultDisturbanceTraceState);
            m_yUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            m_mechAttenAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AttenuationState);
            m_limitAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.LimitState);
            m_freq = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_terminalType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TerminalType);
            m_limit = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.Limit);
            m_mechAtten = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Attenuation);
            m_clickRateLq = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ClickRateLq);
            m_cliclRateLqType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ClickRateLqType);
            m_seconds = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Seconds);
            m_minutes = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Minutes);
            m_hours = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Hours);
            m_correction = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Correction);
            m_clickLimit = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ClickLimit);
            m_clickLimitState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ClickLimitState);
            m_factorF = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Factorf);
            m_numOfDisturbances = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumberOfDists);
            m_distDuration = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistDuration);
            m_pkDistList = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListPkAmptd);
            m_qpdDistList = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListQpdAmptd);
            m_typeOfDist = _dataDictionary.SafeGet<SAListParameter<string>>(NameStrings.TypeOfDist);
            m_distListTime = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListTime);
            m_distListDate = _dataDictionary.SafeGet<SAListParameter<int>>(NameStrings.DistListDate);
            m_distListComment = _dataDictionary.SafeGet<SAListParameter<string>>(NameStrings.DistListComment);
            m_currentSegment = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.CurrentSegment);
            m_resultTraceArray = _dataDictionary.SafeGet<IListParameterArray>(NameStrings.DataTrace);
            m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Add the result to be serialized.
        /// </summary>
        protected override void AddResults()
        {
        }

        /// <summary>
        /// Take the current results and save them to an html file.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="index"></param>
        protected override bool DoExport(string path, int index)
        {
            // Holds the measurement lock and then the data-object lock for the whole build and
            // write. Counts, lists and trace arrays are therefore read together while code that
            // takes the same locks cannot change them.
            lock (_measSyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    // The row and cell are reused as scratch references throughout; each is
                    // replaced with a new object before it is filled.
                    TableRow newRow = new TableRow();
                    TableCell newCell = new TableCell();

                    // The disturbance table is built in full even if the list section is off; it
                    // is rendered only when the list switch is on and the count is nonzero.
                    Table tb = new Table();

                    // Header row, shaded darker than the data rows; it is added to the table
                    // before its cells, which still works because the table holds the same row
                    // object.
                    newRow = new TableRow();// write title row 
                    newRow.BackColor = Color.FromArgb(189, 189, 189);
                    newCell = new TableCell();
                    newCell.Text = "";
                    tb.Rows.Add(newRow);

                    // Seven column titles, in the same order as the seven cells each data row adds
                    // below.
                    string[] titles = new string[] { "NO", "Duration", "Peak Amptd", "Quasi Peak Amptd", "Type of Disturbance", "Time Stamp", "Comment" };
                    foreach (string titleStr in titles)
                    {
                        newCell = new TableCell();
                        newCell.Text = titleStr;
                        newRow.Cells.Add(newCell);
                        // Bold calibri 12 is set on the row itself; each pass of the loop repeats
                        // the same values.
                        newRow.Font.Bold = true;
                        newRow.Font.Name = "calibri";
                        newRow.Font.Size = 12;
                    }

                    // Display number, starting at 1 while the list index i starts at 0; it also
                    // drives the row shading.
                    int numOfDist = 1;
                    // A zero count gives no data rows, leaving only the header row.
                    for (int i = 0; i < m_numOfDisturbances.Value; i++)
                    {
                        newRow = new TableRow();
                        newRow.Font.Bold = false;
                        newRow.Font.Name = "calibri";
                        newRow.Font.Size = 12;

                        newCell = new TableCell();
                        newCell.Text = numOfDist.ToString();
                        newRow.Cells.Add(newCell);

                        newCell = new TableCell();
                        // Entry i is formatted as the parameter type passed in, so durations read
                        // as times and amplitudes as amplitudes.
                        newCell.Text = m_distDuration.Value.GetFormattedValue(typeof(ITimeParameter), i);
                        newRow.Cells.Add(newCell);

                        newCell = new TableCell();
                        // Peak amplitude is formatted with the impedance, then passed through
                        // RemoveSpecialChar before it goes into the cell; the quasi-peak cell
                        // follows the same steps.
                        newCell.Text = EmiUtilities.RemoveSpecialChar(m_pkDistList.Value.GetFormattedValue(typeof(IAmplitudeParameter), i, m_impedance.Value));
                        newRow.Cells.Add(newCell);

                        newCell = new TableCell();
                        newCell.Text = EmiUtilities.RemoveSpecialChar(m_qpdDistList.Value.GetFormattedValue(typeof(IAmplitudeParameter), i, m_impedance.Value));
                        newRow.Cells.Add(newCell);

                        newCell = new TableCell();
                        newCell.Text = m_typeOfDist.Value[i].ToString();
                        newRow.Cells.Add(newCell);

                        newCell = new TableCell();
                        // Date and time of day come from two separate lists at the same index and
                        // are joined with a space into one Time Stamp cell.
                        newCell.Text = m_distListDate.Value.GetFormattedValue(typeof(DateParameter), i) + " " + m_distListTime.Value.GetFormattedValue(typeof(ITimeOfDayParameter), i, 0, true);
                        newRow.Cells.Add(newCell);

                        newCell = new TableCell();
                        newCell.Text = m_distListComment.Value[i].ToString();
                        newRow.Cells.Add(newCell);

                        // Stripes the rows: even numbers get the darker grey and odd ones the
                        // lighter, so rows 1, 3 and 5 are light and 2 and 4 dark.
                        if (numOfDist % 2 == 0)
                        {
                            newRow.BackColor = Color.FromArgb(215, 215, 215);
                        }
                        else
                        {
                            newRow.BackColor = Color.FromArgb(242, 242, 241);
                        }

                        tb.Rows.Add(newRow);

                        numOfDist++;
                    }

                    //build a HTML document
                    using (StreamWriter writer = new StreamWriter(path, false))
                    {
                        // The StreamWriter above opens path with append false, so an existing file
                        // is overwritten; disposing both writers at the end flushes and closes it.
                        using (HtmlTextWriter htmlWriter = new HtmlTextWriter(writer))

                        {
                            // Opens html; each Indent-- lowers the writer's indent level so the
                            // following tags are not indented deeper.
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Html);
                            htmlWriter.Indent--;

                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Head);
                            htmlWriter.Indent--;
                            // The attribute is queued before RenderBeginTag and is written onto
                            // the style tag that opens next.
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Style);
                            htmlWriter.Indent--;
                            htmlWriter.Write("body {margin-left: 20px; font-family: segoe ui, tahoma, sans-serif;}\n");
                            htmlWriter.Write("h1 {color: #f00; text-align: center;}\n");
                            htmlWriter.Write("td {padding-right: 10px;}");
                            // Closes style and then head; RenderEndTag closes the most recently
                            // opened tag, so begin and end calls must stay balanced.
                            htmlWriter.RenderEndTag();
                            htmlWriter.RenderEndTag();

                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Body);
                            htmlWriter.Indent--;

                            htmlWriter.WriteBreak();
                            htmlWriter.Indent--;

                            // The queued size attribute lands on the font tag opened inside
                            // HtmlWriteText, giving the title its large type.
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Size, "6.5");
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Font, m_headerTitle.Value.ToString() ?? "");
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Hr);
                            htmlWriter.RenderEndTag();

                            // An empty client value prints as three dashes; operator, product
                            // description and comment below follow the same rule.
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "Client: " + (m_headerClient.Value.ToString() == "" ? "---" : m_headerClient.Value.ToString()));
                            htmlWriter.Indent--;
                            htmlWriter.WriteBreak();

                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "Operator: " + (m_headerOperator.Value.ToString() == "" ? "---" : m_headerOperator.Value.ToString()));
                            htmlWriter.Indent--;
                            htmlWriter.WriteBreak();

                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "Product description: " + (m_headerProductDesc.Value.ToString() == "" ? "---" : m_headerProductDesc.Value.ToString()));
                            htmlWriter.Indent--;
                            htmlWriter.WriteBreak();

                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "Comment: " + (m_headerComment.Value.ToString() == "" ? "---" : m_headerComment.Value.ToString()));
                            htmlWriter.Indent--;
                            htmlWriter.WriteBreak();

                            // The report date is the moment of export in full date and time
                            // format, not the time of the measurement.
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "Date: " + (DateTime.Now.ToString("F") == "" ? "---" : DateTime.Now.ToString("F")));
                            htmlWriter.Indent--;
                            htmlWriter.WriteBreak();

                            HtmlWriteSessionTitle(htmlWriter, "Measurement Result");

                            // The Measure type prints the click rate computed by the analysis; any
                            // other type prints the user value, both with two decimals, e.g. 1.234
                            // gives 1.23.
                            if (m_cliclRateLqType.Value.Equals(ClickRateLqType.Measure))
                            {
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click Rate : " + m_meas.DanClickAnalysis.GetAnalysisClickRate().ToString("F2"));
                            }
                            else
                            {
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click Rate (User Defined) : " + m_clickRateLq.Value.ToString("F2"));
                            }

                            // Click counts by duration band and the Lq counts come straight from
                            // the measurement's click analysis as it stands when the export runs.
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click < 10ms : " + m_meas.DanClickAnalysis.ClickLessThanTenMiliSecond.ToString());
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click <= 10ms : " + m_meas.DanClickAnalysis.ClickLessThanOrEqualToTenMiliSecond.ToString());
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click > 10ms - 20ms : " + m_meas.DanClickAnalysis.ClickMoreThanTenToTwentyMiliSecond.ToString());
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click > 20ms : " + m_meas.DanClickAnalysis.ClickMoveThanTwentyMiliSecond.ToString());
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click > Lq : " + m_meas.DanClickAnalysis.AnalysisLqClickCounted.ToString());
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click > Lq (%) : " + m_meas.DanClickAnalysis.GetAnalysisClickOverLqPercentage());
                            // Lq is shown with one decimal, followed by the current Y-axis unit
                            // text.
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Lq : " + m_meas.DanClickAnalysis.GetAnalysisLq().ToString("F1") + " " + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yUnit));
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Continuous Disturbance : " + m_meas.DanClickAnalysis.AnalysisContDistCounted.ToString());
                            // Four decimals, in seconds, e.g. 1.5 prints as 1.5000 s.
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Total Time of Cont Disturbance : " + m_meas.DanClickAnalysis.AnalysisDistTotalTime.ToString("F4") + " s");
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "600ms of Combination Rule Used : " + m_meas.DanClickAnalysis.GetSixHundredMiliSecondRuleUsedStatus());
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Separation of Click < 200ms Rule used : " + m_meas.DanClickAnalysis.GetFreezerRuleUsedStatus());
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Overload Occurred : " + m_meas.DanClickAnalysis.GetOverloadStatus());
                            // Only a result code of exactly 1 prints PASSED; every other value
                            // prints FAILED.
                            HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Test Result : " + (m_meas.DanClickAnalysis.ClickTestResult == 1 ? "PASSED" : "FAILED"));

                            htmlWriter.WriteBreak();

                            // Setup section; the three Auto/Man and Yes/No strings are needed only
                            // here.
                            if (m_measSetupState.Value)
                            {            
                                //Mechanical attenuation
                                string attenAutoState = m_mechAttenAuto.Value ? "Auto" : "Man";
                                //Limit
                                string limitAutoState = m_limitAuto.Value ? "Auto" : "Man";
                                //Click Count
                                string isClickLimitOn = m_clickLimitState.Value ? "Yes" : "No";

                                HtmlWriteSessionTitle(htmlWriter, "Measurement Setup");

                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Frequency, " + m_freq.FormattedValue);
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Terminal, " + m_terminalType.Value.ToString());
                                // The limit is read converted into the current Y unit and printed
                                // with two decimals before the unit text.
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Limit, " + limitAutoState + ", " + m_limit.GetValue(m_yUnit.Value).ToString("F2") + " " + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yUnit));
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Attenuation, " + attenAutoState + ", " + m_mechAtten.FormattedValue);
                                // This line and the Factor F line print the Value of their
                                // parameters, as the Test Result section compares against Value.
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click Rate, " + m_cliclRateLqType.Value.ToString() + ", " + m_clickRateLq.Value.ToString("F0"));
                                // Each part is zero-padded to two digits, e.g. hours 1, minutes 5
                                // and seconds 7 give 01:05:07.
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Duration (hh:mm:ss), " + m_hours.Value.ToString("D2") + ":" + m_minutes.Value.ToString("D2") + ":" + m_seconds.Value.ToString("D2"));
                                // The correction Value is joined in its default string form,
                                // followed by dB.
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click Correction, " + m_correction.Value + " dB");
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Click Count, " + isClickLimitOn + ", " + m_clickLimit.Value.ToString());
                                HtmlWriteText(htmlWriter, HtmlTextWriterTag.Li, "Factor F, " + m_factorF.Value.ToString());
                                htmlWriter.WriteBreak();
                            }

                            // For a zero count the list section prints a message instead of a
                            // table holding only its title row.
                            if (m_distListState.Value)
                            {
                                HtmlWriteSessionTitle(htmlWriter, "Disturbance List");

                                if (m_numOfDisturbances.Value == 0)
                                {
                                    HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "Disturbance list is empty.");
                                }
                                else
                                {
                                    tb.RenderControl(htmlWriter);
                                }
                                htmlWriter.WriteBreak();
                            }

                            if (m_traceState.Value)
                            {
                                // A segment value of 1 gets the no-valid-data message; any other
                                // value sets how many trace rows follow, written straight to the
                                // writer inside a table tag.
                                HtmlWriteSessionTitle(htmlWriter, "Trace Data");

                                //check whether trace data is valid.
                                if (m_currentSegment[0].Value == 1)
                                {
                                    HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "There is no valid trace data.");
                                }
                                else
                                {
                                    HtmlWriteText(htmlWriter, HtmlTextWriterTag.Label, "Amplitude Unit = " + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yUnit));
                                    htmlWriter.WriteBreak();
                                    htmlWriter.WriteBreak();

                                    // Attributes queued here land on the table tag opened next: a
                                    // one-pixel border and no padding or spacing.
                                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
                                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");

                                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Table);

                                    // Header row with Detector over the first column, then Peak
                                    // and Quasi Peak, matching trace indexes 0 and 1.
                                    newRow = new TableRow();
                                    newCell = new TableCell();
                                    newCell.Text = "Detector";
                                    newRow.Cells.Add(newCell);

                                    newCell = new TableCell();
                                    newCell.Text = "Peak";
                                    newRow.Cells.Add(newCell);

                                    newCell = new TableCell();
                                    newCell.Text = "Quasi Peak";
                                    newRow.Cells.Add(newCell);

                                    newRow.RenderControl(htmlWriter);

                                    // Rows run backwards from the last trace point: i starts at
                                    // Length-1 and stops above Length-segment, so segment-1 rows
                                    // are written. For example, Length 1000 and segment 5 give i =
                                    // 999, 998, 997 and 996, four rows.
                                    int timeCount = 0;
                                    for (int i = m_resultTraceArray[0].Value.Length - 1;
                                        i > m_resultTraceArray[0].Value.Length - m_currentSegment[0].Value; i--)
                                    {
                                        newRow = new TableRow();
                                        newCell = new TableCell();
                                        // The first cell is timeCount times 0.0005, so successive
                                        // rows read 0, 0.0005, 0.001 and so on.
                                        newCell.Text = (0.0005 * timeCount).ToString();
                                        newRow.Cells.Add(newCell);
                                        // Peak cell then Quasi Peak cell, both taken at the same
                                        // index i.
                                        WriteTraceToTable(newRow, 0, i);
                                        WriteTraceToTable(newRow, 1, i);
                                        // Each row is rendered straight to the writer rather than
                                        // added to a table control, so it lands inside the table
                                        // tag opened above.
                                        newRow.RenderControl(htmlWriter);
                                        timeCount++;
                                    }

                                    // Closes the trace table tag opened before the header row.
                                    htmlWriter.RenderEndTag();

                                    htmlWriter.WriteBreak();
                                }
                            }

                            // Closing body and html ends the two tags opened at the top of the
                            // page.
                            htmlWriter.RenderEndTag();      //body
                            htmlWriter.RenderEndTag();      //html
                        }
                    }
                    // True is returned once the file has been written and closed; failures opening
                    // or writing the file come out as exceptions rather than false.
                    return true;
                }
            }
        }

        /// <summary>
        /// Write Save As text file headers
        /// </summary>
        /// <param name="tw">Used by the object to write to the file</param>
        protected override void WriteFileHeaders(TextWriter tw)
        {
            // Writes four header lines: a fixed first line, then the three data header lines from
            // _header in order.
            tw.WriteLine("SignalList");
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
        }

        /// <summary>
        /// Write trace data to html files
        /// </summary>
        /// <param name="infoRow"></param>
        /// <param name="traceNum"></param>
        /// <param name="index"></param>
        private void WriteTraceToTable(TableRow infoRow, int traceNum, int index)
        {
            // Reads the stored dBm value at index from trace traceNum and converts it to the
            // current Y unit with the impedance before appending it to the row.
            TableCell newCell = new TableCell();
            newCell.Text = YAxisConversion.ConvertFromDbm(m_resultTraceArray[traceNum].Value[index], m_yUnit, m_impedance).ToString();
            infoRow.Cells.Add(newCell);
        }

        /// <summary>
        /// Convert second to HH:mm:ss format
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        private string ConvertToTimeFormatString(int seconds)
        {
            // Hours come from TotalHours so they can pass 23: 90061 seconds is 1 day 1:01:01,
            // TotalHours 25.02, giving 25:01:01.
            TimeSpan t = new TimeSpan(0, 0, 0, seconds, 0);
            int numOfHours = (int)t.TotalHours;
            return string.Format("{0:00}:{1:00}:{2:00}", numOfHours, t.Minutes, t.Seconds);
        }

        /// <summary>
        /// Helper function - Reduce code size for HtmlWrite function
        /// </summary>
        /// <param name="htmlWriter"></param>
        /// <param name="tag"></param>
        /// <param name="input"></param>
        private void HtmlWriteText(HtmlTextWriter htmlWriter, HtmlTextWriterTag tag, string input)
        {
            // Lowers the indent, then wraps input in one tag; any attribute queued just before the
            // call, such as the title's size, goes onto that tag.
            htmlWriter.Indent--;
            htmlWriter.RenderBeginTag(tag);
            htmlWriter.Write(input);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Helper function - Write seesion title
        /// </summary>
        /// <param name="htmlWriter"></param>
        /// <param name="input"></param>
        private void HtmlWriteSessionTitle(HtmlTextWriter htmlWriter, string input)
        {
            // Writes a break, a size 5 font heading and a horizontal rule, in that order, so each
            // section starts on its own line under a rule.
            htmlWriter.Indent--;
            htmlWriter.WriteBreak();
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Size, "5");
            htmlWriter.Indent--;
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Font);
            htmlWriter.Write(input);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Hr);
            htmlWriter.RenderEndTag();
        }
        #endregion
    }
}
