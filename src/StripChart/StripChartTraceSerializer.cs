/*
 * Exports the strip chart's three bargraph traces to a CSV file and imports one trace back from
 * one. DoExport holds the measurement lock and the data lock while it writes the shared header, a
 * block of settings, each trace's detector and max power, and then the samples, newest first.
 * DoImport checks the file and hands its text to ImportTraceString, which saves the state of all
 * three traces into fields, rebuilds the chosen trace in its own buffer and then writes the saved
 * state back to the other two. The import buffers get their memory when the ArrayManagerObserver
 * raises its allocation event, and m_noError carries the import's outcome back to DoImport.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using static BriroDor.Names;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.StripChart
{
/// <summary>
/// Represents the TraceSerializer class.
/// </summary>
public class StripChartTraceSerializer : 
    MeasResultSerializerBase
{
    #region private data members
    /// <summary>
    /// One working buffer per bargraph trace. ImportTraceString copies the live traces into them
    /// and rebuilds the chosen one here. The entries stay null until OnAllocateArraySegments runs.
    /// </summary>
    private readonly ArraySegmentEx<float>[] retrievedTraceData = new ArraySegmentEx<float>[3];
    private readonly StripChartMeasurement m_schMeas;
    /// <summary>
    /// Set by DoExport from the chosen save option and read by WriteFileHeaders, so it holds the
    /// choice from the latest export.
    /// </summary>
    private bool m_allTrace;
    /// <summary>
    /// ImportTraceString sets this to false on each rejected file, and DoImport sets it back to
    /// true before every import.
    /// </summary>
    private bool m_noError = true;
    private IAmplitudeParameterArray m_maxDetectorPower;
    private IFrequencyParameterArray m_maxDetectorPowerFreq;
    private SAListParameterArray<float> m_dataTrace;
    private IIntParameterArray m_currentSegment;
    private IImpedanceParameter m_impedance ;
    /// <summary>
    /// This array and the next three hold the state saved at the start of ImportTraceString:
    /// current power, max power, max frequency and segment count for each trace. The values set in
    /// the constructor are replaced by the first import.
    /// </summary>
    private readonly double[] m_currentMeterPower;
    private readonly double[] m_maxMeterPower;
    private readonly double[] m_maxMeterFreq;
    private readonly int[] m_keepCurrentSepment;
    private IEnumParameterArray m_meterDetectors;
    /// <summary>
    /// Hands out memory for retrievedTraceData. Its AllocateArraySegments event is wired up in the
    /// constructor.
    /// </summary>
    private readonly ArrayManagerObserver m_arrManObserver;
    #endregion private data members

    #region constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="StripChartTraceSerializer"/> class.
    /// </summary>
    /// <param name="measSyncObject">The meas sync object.</param>
    /// <param name="theMeas">The meas.</param>
    /// <param name="keys">The keys.</param>
    /// <param name="dic">The dic.</param>
    /// <param name="appName">Name of the app.</param>
    /// <param name="measName">Name of the meas.</param>
    public StripChartTraceSerializer(object measSyncObject, IMeasurement theMeas, string[] keys,
                                      IDataDictionary dic, string appName, string measName)
        : base(measSyncObject, keys, dic, appName, measName)                                 
    {
        // If theMeas is not a StripChartMeasurement, the 'as' cast gives null. ImportTraceString
        // uses this field to stop the measurement and to clear a trace.
        m_schMeas = theMeas as StripChartMeasurement;

        _fileHeader.FileType = "Trace";
        _fileExtension = "csv";
        _fileNameFilter = "Trace(*.csv)|*.csv";
        _filePrefix =  "Trace";
        // Relative folder built from the names, for example appName "A" and measName "M" give
        // A\data\M\Traces.
        _initialDirectory = appName + @"\data\" + measName + @"\Traces";
        _importable = true;
        this.NameConversionTable.Add("Center Frequency UI", "Frequency");

        m_currentMeterPower = new double[] {-1000.0, -1000.0, 1000.0};
        m_maxMeterPower  = new double[] {-1000.0, -1000.0, 1000.0};
        m_maxMeterFreq = new double[] {-8000.0, -8000.0, -8000.0};
        m_keepCurrentSepment = new[] {1, 1, 1};

        // Runs after the base constructor has set _dataDictionary. Export and import both read the
        // cached fields, so this must come first.
        ConfigureDataObjects();
        m_arrManObserver = new ArrayManagerObserver();
        // The import buffers are only allocated when the observer raises this event. Until then
        // retrievedTraceData holds nulls.
        m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;
    }

    private void ConfigureDataObjects()
    {
        // Looks up each parameter by its key once and caches it, so export and import reuse the
        // same parameter objects.
        m_maxDetectorPower = _dataDictionary.SafeGet<IAmplitudeParameterArray>(VsaNames.MaxDetectorPower);
        m_maxDetectorPowerFreq = _dataDictionary.SafeGet<IFrequencyParameterArray>(VsaNames.MaxDetectorPowerFreq);
        m_dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
        m_currentSegment = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.CurrentSegment);
        m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
        m_meterDetectors = _dataDictionary.SafeGet<IEnumParameterArray>(VsaNames.BargraphDetector);
     }
     #endregion constructor

    /// <summary>
    /// Resource used for the error posted when a file's first field is not "trace".
    /// </summary>
    private const ResourceCatalog.files.Common.CommonResources SaveFileFormatMessage = ResourceCatalog.files.Common.CommonResources.CannotSaveFileCorrectFormat;

    /// <summary>
    /// Add the measurmement results to the measurement results list.  
    /// Overrides.
    /// </summary>
    /// <remarks> MeasResultMsg will show sample Trace and MaxTrace results.
    /// If uses different resultHeader strings like   "Trace" & "MaxTrace" - both will show up separately in the
    /// result tree and duplicate headers aren't shown.
    /// </remarks>
    protected override void AddResults()
    {
        // The override is empty, so this serializer adds nothing to the results list.
        return;
    }

    /// <summary>
    /// Writes the measurement result array to a file.
    /// </summary>
    /// <param name="path"> The full name of the file to export to</param>
    /// <param name="index">The index of the input Index Trace choice(Trace1, Trace2, Trace3,All traces)</param>
    /// <remarks> This will export to a  .csv file</remarks>
    protected override bool DoExport(string path, int index)
    {
        // The settings are looked up again on each export, so the file shows their values at the
        // moment of saving.
        ITimeParameter measTime = _dataDictionary.SafeGet<ITimeParameter>(VsaNames.MeasTime);
        IAmplitudeUnitParameter yAxisUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
        IBooleanParameter internalPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
        IRelativeAmplitudeParameter mechanicalAtttenSettings = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
        IRelativeAmplitudeParameter refLevelOffSetSettings = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
        IEnumParameter internalPreampBandSetting = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
        IFrequencyParameter resBwSetting = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
        ITimeParameter maxHoldTimeSetting = _dataDictionary.SafeGet<ITimeParameter>(VsaNames.MaxHoldTime);
        IEnumParameter maxHoldTimeTypeSetting = _dataDictionary.SafeGet<IEnumParameter>(VsaNames.MaxHoldTimeType);
        ITimeParameter maxDurationSetting = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);

        double time = 0;
        int traceNumber = 0;

        // Both locks stay held for the whole write, so the trace arrays, segment counts and max
        // values read below all come from the same moment.
        lock (_measSyncRoot)
        {
            lock (DataObject.SyncRoot)
            {
                // This flag must be set before the header is written, because WriteFileHeaders
                // chooses between "AllTrace" and "Trace" from it.
                m_allTrace = (index == (int)_saveOption.AllTrace);
                string[] powerMax = new string[3];
                string[] powerMaxFreq = new string[3];

                // Converts each trace's max power from dBm into the current Y-axis unit with the
                // impedance. The max frequency is written as it is stored.
                for (int i = 0; i < StripChartMeasurement.BARGRAPH_NUM; i++)
                {
                    powerMax[i] = (YAxisConversion.ConvertFromDbm(m_maxDetectorPower[i].Value, yAxisUnit, m_impedance)).ToString();
                    powerMaxFreq[i] = m_maxDetectorPowerFreq[i].Value.ToString();
                }

                // The false argument makes the writer replace any file already at that path
                // instead of appending to it.
                var sw = new StreamWriter(path, false);
                ConstructJustHeadersAndParams(sw);

                string internalPreampState;

                if (internalPreamp.Value)
                {
                    internalPreampState = "On";
                }
                else
                {
                    internalPreampState = "Off";
                }
                sw.WriteLine("");
                sw.WriteLine("Attenuation," + mechanicalAtttenSettings.Value);
                sw.WriteLine("Y Axis Unit," + YAxisUnitsStateFactory.ConvertYAxisUnitToString(yAxisUnit));
                sw.WriteLine("Ref Level Offset," + refLevelOffSetSettings.Value);
                sw.WriteLine("Internal Preamp State," + internalPreampState);
                sw.WriteLine("Internal Preamp Band," + internalPreampBandSetting.Value);
                sw.WriteLine("Resolution Bandwidth," + resBwSetting.Value);
                sw.WriteLine("Dwell Time," + measTime.Value);
                sw.WriteLine("Peak Hold," + maxHoldTimeTypeSetting.Value);
                sw.WriteLine("Peak Hold Time," + maxHoldTimeSetting.Value);
                sw.WriteLine("Max Duration," + maxDurationSetting.Value);
                sw.WriteLine("");
                sw.WriteLine("Data");
                if (index == (int)_saveOption.AllTrace)
                {
                    sw.WriteLine("Trace,1,2,3");
                }
                else
                {
                    // In single-trace mode index is a 1-based trace number, so the data arrays
                    // below are read at index - 1.
                    traceNumber = index;
                    sw.WriteLine("Trace," + traceNumber.ToString(CultureInfo.CurrentCulture));
                }


                if (index != (int)_saveOption.AllTrace)
                {

                    sw.WriteLine("Detector," + m_meterDetectors[index - 1].Value);
                    sw.WriteLine("Max," + powerMax[(index - 1)]);
                    sw.WriteLine("Max's Frequency," + powerMaxFreq[(index - 1)]);

                    // Walks back from the last element over currentSegment samples, newest first.
                    // For example, a length of 1001 and a segment count of 3 visit i = 1000, 999
                    // and 998, and with a measTime of 0.01 the time column reads 0.000, -0.010 and
                    // -0.020.
                    for (int i = m_dataTrace[index - 1].Value.Length - 1;
                         i >= m_dataTrace[index - 1].Value.Length - m_currentSegment[index - 1].Value;
                         i--)
                    {
                        var tempValue = YAxisConversion.ConvertFromDbm(m_dataTrace[index - 1].Value[i], yAxisUnit, m_impedance).ToString(); ;
                        sw.WriteLine(time.ToString("F3", CultureInfo.CurrentCulture) + "," + tempValue);
                        time = time - measTime.Value;
                    }
                }
                else
                {
                    sw.WriteLine("Detector," + m_meterDetectors[0].Value + "," + m_meterDetectors[1].Value + "," + m_meterDetectors[2].Value);
                    sw.WriteLine("Max," + powerMax[0] + "," + powerMax[1] + "," + powerMax[2]);
                    sw.WriteLine("Max's Frequency," + powerMaxFreq[0] + "," + powerMaxFreq[1] + "," + powerMaxFreq[2]);

                    // Writes a row while at least one trace still has a valid sample at i, and
                    // leaves a cell empty for a trace with fewer samples. For example, with a
                    // length of 1001 and segment counts 5, 3 and 0, the rows cover i = 1000 to
                    // 996, trace 2 is blank in every row, and the loop breaks at 995. The loop is
                    // bounded by the length of trace 0.
                    for (int i = m_dataTrace[0].Value.Length - 1; i >= 0; i--)
                    {
                        if ((m_dataTrace[0].Value.Length - m_currentSegment[0].Value <= i) ||
                            (m_dataTrace[1].Value.Length - m_currentSegment[1].Value <= i) ||
                            (m_dataTrace[2].Value.Length - m_currentSegment[2].Value <= i))
                        {
                            sw.Write(time.ToString("F3", CultureInfo.CurrentCulture) + ",");
                            if (m_dataTrace[0].Value.Length - m_currentSegment[0].Value <= i)
                            {
                                sw.Write(YAxisConversion.ConvertFromDbm(m_dataTrace[0].Value[i], yAxisUnit, m_impedance).ToString() + ",");
                            }
                            else
                            {
                                sw.Write(",");
                            }

                            if (m_dataTrace[1].Value.Length - m_currentSegment[1].Value <= i)
                            {
                                sw.Write(YAxisConversion.ConvertFromDbm(m_dataTrace[1].Value[i], yAxisUnit, m_impedance).ToString() + ",");
                            }
                            else
                            {
                                sw.Write(",");
                            }

                            if (m_dataTrace[2].Value.Length - m_currentSegment[2].Value <= i)
                            {
                                // The third column uses WriteLine, which ends the row, whether or
                                // not it holds a value.
                                sw.WriteLine(YAxisConversion.ConvertFromDbm(m_dataTrace[2].Value[i], yAxisUnit, m_impedance).ToString());
                            }
                            else
                            {
                                sw.WriteLine("");
                            }

                            // Time drops by one measurement time per row written, so the time is
                            // the same for all three traces in a row.
                            time = time - measTime.Value;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                sw.Close();
                return true;
            }
        }
    }

    /// <summary>
    /// Reads the measurement result array from a file.
    /// </summary>
    /// <param name="path"> The full name of the file to import from.</param>
    /// <param name="index">The index of the input Index Trace choice(Trace1, Trace2, Trace3)</param> 
    /// <param name="warnings">The warnings.</param>
    /// <remarks> This will import from a  .csv file</remarks>
    protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
    {
        //File Existence
        if (!File.Exists(path))
        {
            // A missing file posts an error and returns false before m_noError is touched.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiError.ERROR_MISSING_FILE, path);
            return false;
        }
        //File exists but file length is zero.

        var fileInfo = new FileInfo(path);
        // An empty file is rejected here too, before anything is parsed or any parameter is
        // changed.
        if (fileInfo.Length == 0)
        {
            var msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiError.ERROR_INVALID_BLOCK_DATA,ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.ImportFailureException), ResourceCatalog.files.Common.CommonResources.ImportFailureException, path);
            return false;
        }
        // The whole file is read as ASCII into one string before any parsing starts.
        var sr = new StreamReader(path, Encoding.ASCII);
        m_noError = true;
        // Turns the 1-based trace choice into the 0-based index that ImportTraceString uses for
        // every array.
        ImportTraceString(index - 1, sr.ReadToEnd());
        sr.Close();
        sr.Dispose();
        // Reports the result of this import only, because m_noError is set back to true first.
        return m_noError;
    }

    /// <summary>
    /// Writes the measurement header to a stream.
    /// </summary>
    /// <param name="tw">the TextWriter to write to</param>
    protected override void WriteFileHeaders(TextWriter tw)
    {
        // The first header line is "AllTrace" or "Trace", taken from m_allTrace as set by the
        // latest DoExport.
        var traceType = m_allTrace ? "AllTrace" : "Trace";
        tw.WriteLine(traceType);
        tw.WriteLine(_header.DataHeaderLine2);
        tw.WriteLine(_header.DataHeaderLine3);
        tw.WriteLine(_header.DataHeaderLine4);
        tw.WriteLine("");
    }

    private void ImportTraceString(int index, string text)
    {
        IBooleanParameterArray bargraphDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>(VsaNames.BargraphState);
        IIntParameter totalSegment = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TotalSegment);
        IBooleanParameter clearTraceImport = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ClearTraces);
        IBooleanParameter isDirtyMarker = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
        IAmplitudeParameterArray currDetectorPower = _dataDictionary.SafeGet<IAmplitudeParameterArray>(VsaNames.CurrDetectorPower);
        IBooleanParameter isStop = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsStop);
        // Marks the marker state as dirty before the trace data is replaced.
        if (!(isDirtyMarker.Value))
        {
            isDirtyMarker.Value = true;
        }
        // Saves the state of all three traces, the target trace included. The target's buffer is
        // then overwritten, and the other two are written back at the end.
        for (int i = 0; i < 3; i++)
        {
            ListValueUtil.Copy(m_dataTrace[i].Value, retrievedTraceData[i]);
            m_currentMeterPower[i] = currDetectorPower[i].Value;
            m_maxMeterPower[i] = m_maxDetectorPower[i].Value;
            m_maxMeterFreq[i] = m_maxDetectorPowerFreq[i].Value;
            m_keepCurrentSepment[i] = m_currentSegment[i].Value;
        }
        // Held false while the import runs. It is set back to true on each exit below, whether the
        // import fails or succeeds.
        clearTraceImport.Value = false;
        // Turns on the display of the bargraph for the trace being imported.
        bargraphDisplay[index].Value = true;

        // Splits on a comma and the spaces around it, so "Max , -12.5" gives "Max" and "-12.5".
        var commaTab = new Regex(@"\s*,\s*");
        // Lines are split on CR LF only.
        var line = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
        string[] matchTraceLine = commaTab.Split(line[0].Trim());
        // The first field of the first line must be "trace", ignoring case, or the import stops
        // before any parameter is changed.
        if (matchTraceLine[0].ToLower(CultureInfo.CurrentCulture) != "trace")
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiError.ERROR_INVALID_BLOCK_DATA, ApplicationResourceHelper.GetResourceManager(SaveFileFormatMessage), SaveFileFormatMessage);
            m_noError = false;
            clearTraceImport.Value = true;
            return;
        }
        // Rejects a file whose line count minus 23 is more than totalSegment + 1. For example,
        // with totalSegment 100, a file of 130 lines gives 107, which is over 101, so it is
        // rejected.
        if ((line.Length - 23) > totalSegment.Value + 1)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiError.ERROR_CORRUPT_DATA_IN_FILE, ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.TracePointMoreThanSegPoints), ResourceCatalog.files.Common.CommonResources.TracePointMoreThanSegPoints);
            m_noError = false;
            clearTraceImport.Value = true;
            return;
        }

        //up to 23 it is all header paramemeters which are not required for bargraph
        string[] yAxisUnitParameter = commaTab.Split(line[8].Trim());
        // A standalone unit parameter, not stored in the dictionary. It holds the Y-axis unit read
        // from the file and is used for every conversion below.
        IAmplitudeUnitParameter yAxisUnitParam = new AmplitudeUnitParameter(null) ;
        yAxisUnitParam.Value = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(yAxisUnitParameter[1]);
        string[] resBwParameter = commaTab.Split(line[12].Trim());
        var resBwValue = Convert.ToDouble(resBwParameter[1]);

        string[] detector = commaTab.Split(line[20].Trim());
        // Enum.Parse is called with ignoreCase true, so the detector name matches whatever its
        // case.
        m_meterDetectors[index].Value = (Detector)Enum.Parse(typeof(Detector), detector[1], true);

        string[] maxPower = commaTab.Split(line[21].Trim());
        // The max power in the file is in the file's unit, so it is converted back to dBm before
        // it is stored.
        m_maxDetectorPower[index].Value = YAxisConversion.ConvertToDbm(Convert.ToDouble(maxPower[1]), yAxisUnitParam.Value, m_impedance);
        // i2 marks the first data line. An optional "Frequency" line at index 22 moves it to 23.
        int i2 = 22;
        if (line[i2].Contains("Frequency"))
        {
            string[] maxFreq = commaTab.Split(line[22].Trim());
            m_maxDetectorPowerFreq[index].Value = Convert.ToDouble(maxFreq[1]);
            i2++;
        }

        // The buffer gets totalSegment + 1 slots, and every slot not read from the file stays at
        // -1000.
        retrievedTraceData[index].Resize(totalSegment.Value + 1);
        ListValueUtil.Fill(retrievedTraceData[index], -1000f);

        //find the index of the value in the segment to place this power value
        var traceplace = totalSegment.Value;

        // Reads the data lines from i2 up to, but not including, the last element of the split. It
        // fills the buffer from the end backward, so the first row, the newest at time 0, lands at
        // totalSegment. For example, with totalSegment 100, three rows go to 100, 99 and 98.
        for (int both = i2; both < line.Length - 1; both++)
        {
            string[] matchedLine = commaTab.Split(line[both].Trim());

            // Takes the second column, adjusts it with GetAdjustedAmplitude using the file's
            // resolution bandwidth and unit, and stores it as a float.
            retrievedTraceData[index][traceplace--] = (float)PerMHzUtilities.GetAdjustedAmplitude(Convert.ToDouble(matchedLine[1]),
                resBwValue, yAxisUnitParam.Value, _dataDictionary);
        }
        Thread.Sleep(100);
        // The measurement is stopped and its trace cleared before the imported values are written
        // to the parameters below.
        m_schMeas.DoStop();
        isStop.Value = true;
        m_schMeas.ResultsGen.ClearTrace(index);
        // The current power becomes the newest point, which sits in the last slot.
        currDetectorPower[index].Value = retrievedTraceData[index][totalSegment.Value];
        // Counts only the data lines read in the loop above.
        m_currentSegment[index].Value = line.Length - 1 - i2;
        // Publishes the rebuilt buffer as the trace's list value.
        m_dataTrace[index].Value = ListValueUtil.GetSAListValue(retrievedTraceData[index]);
        clearTraceImport.Value = true;

        //Assign value of not selected index to their respective parameters
        for (int i = 0; i < 3; i++)
        {
            // Writes the saved state back to the two traces that were not imported, so each ends
            // as it was before the import.
            if (i != index)
            {
                m_dataTrace[i].Value = ListValueUtil.GetSAListValue(retrievedTraceData[i]);
                currDetectorPower[i].Value = m_currentMeterPower[i];
                m_maxDetectorPower[i].Value = m_maxMeterPower[i];
                m_maxDetectorPowerFreq[i].Value = m_maxMeterFreq[i];
                m_currentSegment[i].Value = m_keepCurrentSepment[i];
            }
        }
    }

    /// <summary>
    /// Called when [allocate array segments].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void OnAllocateArraySegments(object sender, System.EventArgs args)
    {
        // Resize array segments to zero
        for (int i = 0; i < 3; i++)
        {
            // Creates each buffer the first time the event fires. Later events reuse the existing
            // object.
            if (null == retrievedTraceData[i])
            {
                retrievedTraceData[i] = new ArraySegmentEx<float>();
            }
            // Reserves room for 720001 elements and then sets the length to zero, so the buffer is
            // empty until ImportTraceString resizes it.
            AllocSegment(retrievedTraceData[i], 720001).Resize(0);
        }     
    }

    /// <summary>
    /// Allocates the array segment.
    /// </summary>
    /// <typeparam name="T">Type of stuff in ArraySegmentExtension.</typeparam>
    /// <param name="segmentToAllocate">The array Segment To Allocate.</param>
    /// <param name="maxLength">The max Length.</param>
    /// <returns>Returns the reference of the SegmentEx which is set as per the input.</returns>
    protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
    {
        // Leaves the allocation to the observer, which the constructor subscribed to its own
        // allocation event.
        return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
    }

    ///<summary>
    /// Add parent ArrayManagerObserver
    ///</summary>
    ///<param name="parentArrManObserver"></param>
    public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
    {
        // Links this serializer's observer to a parent observer by passing the call straight on.
        m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
    }

    }//end class
}
