/*
 * Holds the frequency-scan result traces as parameters and serves them through a SCPI
 * TRACe:FSCan[:DATA] command and query. The constructor builds the per-trace spectrum,
 * decimated-spectrum and frequency arrays, reads shared state (new-result flags, data format, byte
 * order, point count) from the state dictionary, and subscribes handlers that mark cached traces
 * stale or change the list parameters' wire format. ConnectScpi must run before any format or
 * byte-order change arrives, because it creates the two list parameters those handlers modify. A
 * load converts client data to dBm and stores it as a result trace. A query returns one of three
 * things: a cached trace converted to the current Y unit, the enabled detector readings, or the
 * live scan in chunks tracked by the measurement's StartIndex and announced through the
 * NmrReadySum status bit.
 */
using System;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements.FrequencyScan;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using Agilent.Common;
using Agilent.Common.MemoryManager;
using BriroDor.Application.ResourceCatalog.files.Common;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Groups the result parameters and SCPI handlers for a frequency scan; the empty designer
    /// category keeps design-time tooling from treating the class as a designable component.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Signature the load command binds to: the selected trace and the received list, forwarded
        /// to DoLoadTrace.
        /// </summary>
        private delegate void DoLoadTraceDelegate(
            EmiWhichTrace traceNum,
            Keysight.Ccl.Api.UI.ListValue traceData);
        /// <summary>
        /// Signature the data query binds to: trace selector in, list to send back out, implemented
        /// by TraceQueryCallback.
        /// </summary>
        private delegate Keysight.Ccl.Api.UI.ListValue TraceQueryCallbackDelegate(EmiWhichTrace whichTrace);

        private SAListParameterArray<float> m_resultTrace;                     // Trace DATA 
        private SAListParameterArray<float> m_maxDecResultTrace;               // Max Decimated Trace DATA
        private SAListParameterArray<float> m_minMaxDecResultTrace;            // MinMax Decimated Trace DATA
        private SAListParameter<double> m_traceX;                              // Trace DATA frequency
        private SAListParameterArray<double> m_maxDecTraceX;                   // Max Decimated Trace DATA frequency
        private SAListParameterArray<double> m_minMaxDecTraceX;                // MinMax Decimated Trace DATA frequency
        private SAListParameterArray<int> m_maxDecTraceXIndex;                 // Max Decimated Trace DATA freqency array index    
        private SAListParameter<int> m_maxDecTraceXGroupLastIndex;             // Max Decimated Trace DATA freqency gourp last array index    
        private IIntParameter m_startFreqTraceIndex;                           // Start index in received trace result
        private IIntParameter m_stopFreqTraceIndex;                            // Stop index in received trace result
        private IEnumParameter m_formatType;                                   // Data format type
        private IEnumParameter m_byteOrder;                                    // Byte order, this will be big endian of little endian
        /// <summary>
        /// Total range point count from the state; it sizes the cached output rows and caps how
        /// many points UpdateTraceData converts.
        /// </summary>
        private IIntParameter m_points;
        /// <summary>
        /// Impedance from the state, used for unit conversion in UpdateTraceData; a change to it
        /// marks every cached trace stale.
        /// </summary>
        private IImpedanceParameter m_impParam;

        private Boolean[] m_isNew;                                    // result is new or not array
        /// <summary>
        /// Measurement that owns the scan cursor (StartIndex, DataLength, LatestNewDataLength), the
        /// source segment and the SyncRoot lock taken while result traces are copied.
        /// </summary>
        private FreqScanMeasurement m_freqScanMeas;
        /// <summary>
        /// Shared state dictionary; unit, format and impedance are looked up again on each call, so
        /// every load or query uses the current settings.
        /// </summary>
        private IDataDictionary m_state;

        private ListParameter m_traceResponseP;                                // ScpiParameter for response query.
        private ListParameter m_traceLoadP;                                    // ScpiParameter for trace load.
        /// <summary>
        /// Last list handed out for Trace1 to Trace3; it starts as one element and is the data
        /// element bound to the query response.
        /// </summary>
        private ListValue m_currentTraceValue;
        /// <summary>
        /// Cached per-trace output in the current Y unit or Int32 scaling, one row per trace,
        /// rebuilt only when the matching m_isNew flag is set.
        /// </summary>
        private double[][] m_data;
        /// <summary>
        /// Used to clear and set the NmrReadySum operation status bit during chunked scan readout.
        /// </summary>
        private IMessageService m_messageService;
        /// <summary>
        /// Background thread running ResultTask after a partial scan chunk has been read; it is
        /// replaced on each new partial chunk.
        /// </summary>
        private System.Threading.Thread m_resultThread;

        /// <summary>
        /// Constructor
        /// </summary>
        public ResultStateFactory(FreqScanMeasurement freqScanMeas, IDataDictionary state, int traceNum,
            EventConnectionManager eventsManager) : base("ResultStateFactory")
        {
            #region Init
            m_freqScanMeas = freqScanMeas;
            m_state = state;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // The Y axis unit is read here only so OnYUnitChanged can be subscribed to it below.
            IAmplitudeUnitParameter yAxisUnit = m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            #region Spectrum trace result
            // result trace number has 3 sets
            m_resultTrace = new SAListParameterArray<float>();
            m_resultTrace.CustomerVisible = true;
            m_resultTrace.DefaultValue = null;	// !< Sets the default value
            m_resultTrace.DisabledErrorMessage = "";
            m_resultTrace.Key = NameStrings.SpectrumTraceArray;		// !< Returns the name of this parameter
            // One slot per trace, each preallocated with a fixed-length float buffer that
            // DoLoadTrace or the measurement later replaces.
            m_resultTrace.Size = traceNum;
            m_resultTrace.SaveRecallType = SaveRecallType.PropertyBag;		// !< Sets the save recall type for this setting
            for (int n = 0; n < traceNum; n++)
            {
                m_resultTrace[n].Value = new SAListValue<float>(new float[16167]);
            }
            #endregion

            #region Max Decimated Spectrum trace result
            m_maxDecResultTrace = new SAListParameterArray<float>();
            m_maxDecResultTrace.CustomerVisible = true;
            m_maxDecResultTrace.DefaultValue = null;
            m_maxDecResultTrace.DisabledErrorMessage = "";
            m_maxDecResultTrace.Key = NameStrings.MaxDecimatedSpectrum;
            m_maxDecResultTrace.Size = traceNum;
            m_maxDecResultTrace.SaveRecallType = SaveRecallType.PropertyBag;
            // the minimum acceptable value of spectrum is - 1000dbm
            for (int n = 0; n < traceNum; n++)
            {
                // Only the default is set here, whereas the MinMax array below also assigns the
                // default as its current value.
                m_maxDecResultTrace[n].DefaultValue = new SAListValue<float>((float)-1000);
            }
            #endregion

            #region MinMax Decimated Spectrum trace result
            m_minMaxDecResultTrace = new SAListParameterArray<float>();
            m_minMaxDecResultTrace.CustomerVisible = true;
            m_minMaxDecResultTrace.DefaultValue = null;
            m_minMaxDecResultTrace.DisabledErrorMessage = "";
            m_minMaxDecResultTrace.Key = NameStrings.MinMaxDecimatedSpectrum;
            m_minMaxDecResultTrace.Size = traceNum;
            m_minMaxDecResultTrace.SaveRecallType = SaveRecallType.PropertyBag;
            // the minimum acceptable value of spectrum is - 1000dbm
            for (int n = 0; n < traceNum; n++)
            {
                m_minMaxDecResultTrace[n].DefaultValue = new SAListValue<float>((float)-1000);
                m_minMaxDecResultTrace[n].Value = m_minMaxDecResultTrace[n].DefaultValue;
            }
            #endregion

            #region Trace Frequency result
            // here init the frequency trunk
            m_traceX = new SAListParameter<double>();
            m_traceX.CustomerVisible = true;
            m_traceX.DefaultValue = new SAListValue<double>(10);
            m_traceX.DisabledErrorMessage = "";
            m_traceX.Key = NameStrings.TraceX;
            m_traceX.SaveRecallType = SaveRecallType.PropertyBag;
            m_traceX.Value = new SAListValue<double>();
            #endregion

            #region Max Decimated Trace Frequency
            // here init the Max Decimated Trace frequency array 
            m_maxDecTraceX = new SAListParameterArray<double>();
            m_maxDecTraceX.CustomerVisible = true;
            m_maxDecTraceX.DefaultValue = null;
            m_maxDecTraceX.DisabledErrorMessage = "";
            m_maxDecTraceX.Key = NameStrings.MaxDecimatedTraceX;
            m_maxDecTraceX.SaveRecallType = SaveRecallType.PropertyBag;
            m_maxDecTraceX.Size = traceNum;
            for (int n = 0; n < traceNum; n++)
            {
                // As with the max spectrum array, only the default is set; the MinMax frequency
                // array below also copies it into Value.
                m_maxDecTraceX[n].DefaultValue = new SAListValue<double>(new double[] { 0 });
            }
            #endregion

            #region MinMax Decimated Trace Frequency
            // here init the MinMax Decimated Trace frequency array 
            m_minMaxDecTraceX = new SAListParameterArray<double>();
            m_minMaxDecTraceX.CustomerVisible = true;
            m_minMaxDecTraceX.DefaultValue = null;
            m_minMaxDecTraceX.DisabledErrorMessage = "";
            m_minMaxDecTraceX.Key = NameStrings.MinMaxDecimatedTraceX;
            m_minMaxDecTraceX.SaveRecallType = SaveRecallType.PropertyBag;
            m_minMaxDecTraceX.Size = traceNum;
            for (int n = 0; n < traceNum; n++)
            {
                m_minMaxDecTraceX[n].DefaultValue = new SAListValue<double>(new double[] { 0 });
                m_minMaxDecTraceX[n].Value = m_minMaxDecTraceX[n].DefaultValue;
            }
            #endregion

            #region Max Decimated Trace Frequency Array Index
            // here init the Max Decimated Trace frequency array 
            m_maxDecTraceXIndex = new SAListParameterArray<int>();
            m_maxDecTraceXIndex.CustomerVisible = true;
            m_maxDecTraceXIndex.DefaultValue = new SAListValue<int>(0);
            m_maxDecTraceXIndex.DisabledErrorMessage = "";
            m_maxDecTraceXIndex.Key = NameStrings.MaxDecimatedTraceXIndex;
            m_maxDecTraceXIndex.SaveRecallType = SaveRecallType.PropertyBag;
            m_maxDecTraceXIndex.Size = traceNum;
            for (int n = 0; n < traceNum; n++)
            {
                m_maxDecTraceXIndex[n].Value = new SAListValue<int>();
            }
            #endregion

            #region Max Decimated Trace Frequency Array Group Last Index
            // here init the m_maxDecTraceXGroupLastIndex 
            m_maxDecTraceXGroupLastIndex = new SAListParameter<int>();
            m_maxDecTraceXGroupLastIndex.CustomerVisible = true;
            m_maxDecTraceXGroupLastIndex.DefaultValue = new SAListValue<int>(0);
            m_maxDecTraceXGroupLastIndex.DisabledErrorMessage = "";
            m_maxDecTraceXGroupLastIndex.Key = NameStrings.MaxDecimatedTraceXGroupLastIndex;
            m_maxDecTraceXGroupLastIndex.SaveRecallType = SaveRecallType.PropertyBag;
            m_maxDecTraceXGroupLastIndex.Value = new SAListValue<int>();
            #endregion

            m_startFreqTraceIndex = new IntParameter();
            m_startFreqTraceIndex.Key = NameStrings.StartFreqTraceIndex;
            m_startFreqTraceIndex.MinValue = 0;
            m_startFreqTraceIndex.MaxValue = FreqScanMeasurement.MAX_TRACE_POINT;
            // Start index is limited to 0..MAX_TRACE_POINT and begins at the first point.
            m_startFreqTraceIndex.Value = m_startFreqTraceIndex.DefaultValue = 0;

            m_stopFreqTraceIndex = new IntParameter();
            m_stopFreqTraceIndex.Key = NameStrings.StopFreqTraceIndex;
            m_stopFreqTraceIndex.MinValue = 0;
            m_stopFreqTraceIndex.MaxValue = FreqScanMeasurement.MAX_TRACE_POINT;
            // Stop index defaults to the last index of a DEFAULT_POINT trace, within the same
            // 0..MAX_TRACE_POINT range.
            m_stopFreqTraceIndex.Value = m_stopFreqTraceIndex.DefaultValue = FreqScanMeasurement.DEFAULT_POINT - 1;

            // The flags array comes from the state dictionary, so setting an entry here is seen by
            // every other holder of the same array; the handlers below set entries to true to make
            // the next query rebuild that row of m_data.
            m_isNew = m_state["IsNewTraceResults"] as bool[];
            m_formatType = m_state["FormatData"] as IEnumParameter;
            m_byteOrder = m_state["ByteOrder"] as IEnumParameter;

            // These two handlers modify m_traceResponseP and m_traceLoadP, which exist only after
            // ConnectScpi has run.
            eventsManager.Add(m_formatType, OnFormatTypeChange);
            eventsManager.Add(m_byteOrder, OnByteOrderChange);
            m_points = m_state.SafeGet<IIntParameter>(NameStrings.TotalRangePoints);
            eventsManager.Add(yAxisUnit, OnYUnitChanged);
            m_impParam = m_state.SafeGet<IImpedanceParameter>("Impedance");
            eventsManager.Add(m_impParam, OnImpChanged);
            // Any new measurement result marks every entry of the flags array.
            eventsManager.Add(m_freqScanMeas, OnNewTraceResults, "ResultsChanged");

            // Init trace data arrays
            m_data = new double[FreqScanMeasurement.TRACE_NUM][];
            for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
            {
                m_data[i] = new double[m_points.Value];
            }

            // One-element placeholder so the query's data element holds a list before the first
            // query replaces it.
            m_currentTraceValue = new SAListValue<double>(new double[1]);
            #endregion

        }

        /// <summary>
        /// Stops the background signalling thread if one has ever been started; the field still
        /// refers to that thread afterwards.
        /// </summary>
        public void AbortResultTask()
        {
            if (m_resultThread != null)
            {
                m_resultThread.Abort();
            }
        }
        /// <summary>
        /// Connects scpi.
        /// </summary>
        /// <param name="tree">The Scpi tree.</param>
        public void ConnectScpi(ScpiTree tree)
        {

            // Defines the Trace:Fsc:Data? query object. 
            ScpiNode scpiMeasurement;
            // The load command and data query below are attached under this existing node as its
            // optional DATA child.
            scpiMeasurement = tree.FindNode("TRACe:FSCan");

            // Load segment data
            EnumDataElement dataElementwhichSegment = new EnumDataElement(EmiWhichTrace.Trace1);
            // Trace selector for the load; its data element supplies DoLoadTrace's first argument.
            EnumParameter parameterWhichSegment = new EnumParameter(dataElementwhichSegment);

            DecimalNumericParameter parameterLength = new DecimalNumericParameter(
                new DoubleDataElement(0, AccuracyFactory.Relative(10)));
            ListDataElement dataElementSegmentDataTemp = new ListDataElement(new ListValue(new double[0]));
            // Load payload parameter; it starts with ASCII input and big-endian settings until the
            // format and byte-order handlers reconfigure it.
            m_traceLoadP = new ListParameter(dataElementSegmentDataTemp, parameterLength);
            m_traceLoadP.EnableAsciiListInput = true;
            m_traceLoadP.EnableBlockInput = false;
            m_traceLoadP.DoLittleEndian = false;
            m_traceLoadP.OutputFormat = ListResponseFormat.Ascii;
            m_traceLoadP.BlockElementType = typeof(byte);

            // The action passes the two data elements, in this order, as DoLoadTrace's arguments.
            CommandUIAction loadAction = new CommandUIAction(new DoLoadTraceDelegate(DoLoadTrace),
                null, dataElementwhichSegment, dataElementSegmentDataTemp);
            ScpiCommand loadSP = new ScpiCommand(new ScpiParameter[]{
                                    parameterWhichSegment,
                                    m_traceLoadP
                                                },
                                                 loadAction);

            // Trace data query
            EnumDataElement dataElementTrace3 = new EnumDataElement(EmiWhichTrace.Trace1);
            EnumParameter parameterTrace = new EnumParameter(dataElementTrace3);

            // The response list travels through this data element, which starts bound to
            // m_currentTraceValue.
            ListDataElement dataElementTraceData = new ListDataElement(m_currentTraceValue);
            ScpiNumericParameter parmSTS = new ScpiNumericParameter(
                new DoubleDataElement(0, AccuracyFactory.Relative(10)));

            m_traceResponseP = new ListParameter(dataElementTraceData,
                                parmSTS);
            m_traceResponseP.EnableAsciiListInput = true;
            m_traceResponseP.EnableBlockInput = false;
            m_traceResponseP.DoLittleEndian = false;
            m_traceResponseP.OutputFormat = ListResponseFormat.Ascii;
            m_traceResponseP.BlockElementType = typeof(byte);

            QueryUIAction queryUI = new QueryUIAction(
                                        new TraceQueryCallbackDelegate(TraceQueryCallback),
                                        dataElementTraceData, dataElementTrace3);
            ScpiQuery queryP = new ScpiQuery(new ScpiParameter[] { parameterTrace },
                                               queryUI,
                                               new ScpiParameter[] { m_traceResponseP });
            // One node carries both forms, so DATA with arguments loads a trace and DATA? queries
            // one, with the DATA keyword optional.
            ScpiNode scpiTraceData = new ScpiNode("[DATA]", loadSP, queryP);

            scpiMeasurement.AddChild(scpiTraceData);

            // Applies the current FormatData to both list parameters now that they exist; byte
            // order is not applied here, so both stay big-endian until OnByteOrderChange runs.
            OnFormatTypeChange(this, null);
        }

        /// <summary>
        /// Loads client data into the result trace chosen by traceNum, converting it to dBm floats
        /// first.
        /// </summary>
        internal void DoLoadTrace(EmiWhichTrace traceNum,
            ListValue traceData)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            IIntParameter totalPoints = m_state.SafeGet<IIntParameter>(NameStrings.TotalRangePoints);

            // The list length must equal TotalRangePoints exactly; otherwise a DataOutOfRange
            // error is posted and no trace changes.
            if (totalPoints.Value != traceData.Length)
            {
                msgService.PostErrorMsg(
                    Keysight.Ccl.Api.ScpiStatusNumber.DataOutOfRange,
                    ApplicationResourceHelper.GetResourceManager(CommonResources.CommonResources),
                    CommonResources.CommonResources,
                    new object[0]);
                return;
            }

            double[] returnedTrace = new double[traceData.Length];
            int index = 0;
            IEnumParameter formatType = m_state["FormatData"] as IEnumParameter;
            // Int32 payloads are dBm scaled by 1000, the inverse of the scaling in
            // UpdateTraceData; e.g. -45120 becomes -45.12.
            if (((DataFormatType)formatType.Value) == DataFormatType.Int32)
            {
                foreach (double d in traceData)
                {
                    returnedTrace[index] = d / 1000;
                    index++;
                }
            }
            else
            {
                IAmplitudeUnitParameter yUnit = m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                IImpedanceParameter imp = m_state.SafeGet<IImpedanceParameter>("Impedance");
                // Other formats carry values in the current Y unit and are converted back to dBm
                // using the current impedance.
                YAxisConversion.ConvertToDbm(
                    traceData, ref returnedTrace, yUnit.Value, imp);
            }
            // Values are staged as floats in the measurement's source segment, which is then
            // handed out as the trace value.
            m_freqScanMeas.SrcArraySeg.Resize(returnedTrace.Length);
            for (int n = 0; n < returnedTrace.Length; n++)
            {
                m_freqScanMeas.SrcArraySeg[n] = (float)returnedTrace[n];
            }
            // The selector's numeric value is used directly as the slot index rather than being
            // mapped through GetIndex.
            this.m_resultTrace[(int)traceNum].Value = m_freqScanMeas.SrcArraySeg.GetSAListValue();
        }

        /// <summary>
        /// Find the optimun groupsize
        /// </summary>
        private int FindOptimumPoint(int point)
        {
            // Slow scans always use a group size of 4.
            if (m_freqScanMeas.SlowScan)
            {
                return (int)Math.Pow(2, 2);
            }
            else
            {
                int grp = 0;

                // Returns the largest power of two not above point, capped at 64: point 10 stops
                // at i=4 (16 > 10) and returns 8, while point 100 never exceeds any power in the
                // loop and falls through to 64.
                for (int i = 0; i < 7; i++)
                {
                    grp = (int)Math.Pow(2, i);
                    if (grp > point)
                    {
                        // For point 0 the first check already succeeds, and 2 to the power -1
                        // truncates to 0.
                        return (int)Math.Pow(2, i - 1);
                    }
                }
                return (int)Math.Pow(2, 6);
            }

        }
        #region response
        /// <summary>
        /// Answers the data query in three ways: Scan returns the next chunk of the live scan
        /// behind a header, Single returns the enabled detector powers, and any other selector
        /// returns a whole cached trace.
        /// </summary>
        internal Keysight.Ccl.Api.UI.ListValue
            TraceQueryCallback(
                EmiWhichTrace whichTrace)
        {
            ListValue returnValue;

            // Every branch reports amplitudes in the Y unit that is current at the time of the
            // query.
            IAmplitudeUnitParameter yAxisUnit = m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            if (whichTrace == EmiWhichTrace.Scan)
            {
                // query TraceData
                if ((DataFormatType)m_formatType.Value != DataFormatType.Real32)
                {
                    // Scan readout forces the shared format to Real32, which also affects later
                    // queries and loads.
                    m_formatType.Value = DataFormatType.Real32;
                }

                bool done = false;
                IAmplitudeParameter amplitude = new AmplitudeParameter();
                amplitude.Impedance = m_state.SafeGet<IImpedanceParameter>("Impedance");
                // The Trace Update flags decide which of the three traces are sent in full in this
                // chunk.
                IBooleanParameterArray bargraph = m_state.SafeGet<IBooleanParameterArray>("Trace Update");

                // get how many trace set the result and trace mode is
                IIntParameter limit = m_state.SafeGet<IIntParameter>(NameStrings.TracePointLimit);
                // Chunk length is the unread data capped at TracePointLimit: with
                // LatestNewDataLength 1000, StartIndex 400 and limit 250, DataLength is 250; with
                // StartIndex 900 it is 100.
                int lastlen = m_freqScanMeas.LatestNewDataLength - m_freqScanMeas.StartIndex;
                int limitV = limit.Value;


                if (m_freqScanMeas.LatestNewDataLength - m_freqScanMeas.StartIndex < limitV)
                {
                    m_freqScanMeas.DataLength = lastlen;
                }
                else
                {
                    m_freqScanMeas.DataLength = limitV;
                }
                // done marks the chunk that reaches the end of trace 0's full buffer, not merely
                // the end of the data received so far.
                if (m_freqScanMeas.StartIndex + m_freqScanMeas.DataLength >= m_resultTrace[0].Value.Length)
                {
                    done = true;
                }
                int length = 0;

                int index = 0;
                int m = 0;
                // Each enabled trace adds DataLength values and each disabled one a single
                // placeholder, so flags [on, off, on] with DataLength 250 give 501, and 507 slots
                // after the six header slots.
                for (int j = 0; j < 3; j++)
                {
                    length = bargraph[j].Value ? (length + m_freqScanMeas.DataLength) : (length + 1);
                }
                double[] dataArray = new double[length + 6];

                // Slot 0 holds one of two fixed four-byte patterns read as a float, chosen by
                // done.
                dataArray[0] = done ?
                    BitConverter.ToSingle(new byte[] { 0x01, 0x0C, 0x00, 0x00 }, 0) :
                    BitConverter.ToSingle(new byte[] { 0x01, 0x00, 0x00, 0x00 }, 0);
                // Slot 1 carries the bit pattern of the integer DataLength reinterpreted as a
                // float, not its numeric value.
                dataArray[1] = BitConverter.ToSingle(BitConverter.GetBytes(m_freqScanMeas.DataLength), 0);
                // Slots 2 to 4 tell the reader which traces follow in full; slot 5 is always zero.
                dataArray[2] = bargraph[0].Value ? 1 : 0;
                dataArray[3] = bargraph[1].Value ? 1 : 0;
                dataArray[4] = bargraph[2].Value ? 1 : 0;
                dataArray[5] = 0;

                // get correct y-axis unit 
                if (bargraph[0].Value)
                {
                    for (int i = 0; i < m_freqScanMeas.DataLength; i++)
                    {
                        // Result values are dBm and are converted to the Y unit through an
                        // amplitude parameter carrying the current impedance.
                        amplitude.Value = (double)m_resultTrace[0].Value[m_freqScanMeas.StartIndex + i];
                        dataArray[i + 6] = amplitude.GetValue(yAxisUnit.Value);
                        index = i + 6;
                    }
                }
                else
                {
                    dataArray[6] = 0;
                    index = 6;
                }
                // In the [on, off, on] example trace 0 fills slots 6..255, so m is 256 and trace
                // 1's placeholder goes there.
                m = index + 1;

                if (bargraph[1].Value)
                {
                    for (int i = 0; i < m_freqScanMeas.DataLength; i++)
                    {
                        amplitude.Value = (double)m_resultTrace[1].Value[m_freqScanMeas.StartIndex + i];
                        dataArray[i + m] = amplitude.GetValue(yAxisUnit.Value);
                        index = i + m;
                    }
                }
                else
                {
                    dataArray[m] = 0;
                    index = m;
                }
                // Continuing the example, m becomes 257 and trace 2 fills 257..506, the last slot
                // of the array.
                m = index + 1;

                if (bargraph[2].Value)
                {
                    for (int i = 0; i < m_freqScanMeas.DataLength; i++)
                    {
                        amplitude.Value = (double)m_resultTrace[2].Value[m_freqScanMeas.StartIndex + i];
                        dataArray[i + m] = amplitude.GetValue(yAxisUnit.Value);
                        index = i + m;
                    }
                }
                else
                {
                    dataArray[m] = 0;
                }

                // Advances the cursor past this chunk and clears the ready bit until the next
                // signal.
                m_freqScanMeas.StartIndex = m_freqScanMeas.StartIndex + m_freqScanMeas.DataLength;
                m_messageService.ClearStatusBit(StatusOperation.NmrReadySum);
                // Once the cursor passes the end of the buffer, the scan is reported done, the
                // measurement is asked to raise the ready bit, and the cursor rewinds to 0 for the
                // next scan.
                if (m_freqScanMeas.StartIndex >= (double)m_resultTrace[0].Value.Length)
                {
                    m_freqScanMeas.TraceScanDone.Set();
                    m_freqScanMeas.TriggerNmrReadySum = true;
                    m_freqScanMeas.StartIndex = 0;
                }
                else
                {
                    // Otherwise a fresh thread runs ResultTask to signal whether more data is
                    // already waiting; any earlier thread is aborted and replaced.
                    if (m_resultThread == null)
                    {
                        m_resultThread = new System.Threading.Thread(ResultTask);
                        m_resultThread.Start();
                    }
                    else
                    {
                        m_resultThread.Abort();
                        m_resultThread = new System.Threading.Thread(ResultTask);
                        m_resultThread.Start();
                    }
                }
                returnValue = new SAListValue(dataArray);
            }
            else if (whichTrace == EmiWhichTrace.Single)
            {
                // Single selector: one value per enabled bargraph, in trace order.
                IAmplitudeParameter amplitude = new AmplitudeParameter();
                amplitude.Impedance = m_state.SafeGet<IImpedanceParameter>("Impedance");
                IAmplitudeParameterArray detectorPowers = m_state.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
                IBooleanParameterArray bargraphState =
                    m_state.SafeGet<IBooleanParameterArray>(Names.BargraphState);

                int numEnabled = 0;
                // Enabled trace numbers are packed to the front; e.g. states [off, on, on] give
                // {1, 2, -1} and numEnabled 2.
                int[] enableIndex = new int[] { -1, -1, -1 };
                for (int i = 0; i < 3; i++)
                {
                    if (bargraphState[i].Value)
                    {
                        numEnabled++;
                        enableIndex[numEnabled - 1] = i;
                    }
                }
                // With no bargraph enabled the reply is a one-element NaN list rather than an
                // empty list.
                if (numEnabled == 0)
                {
                    double[] returnValue1 = new double[1];
                    returnValue1[0] = double.NaN;
                    returnValue = new SAListValue(returnValue1);
                }
                else
                {
                    double[] detectors = new double[numEnabled];
                    for (int i = 0; i < numEnabled; i++)
                    {
                        amplitude.Value = (double)detectorPowers[enableIndex[i]].Value;
                        detectors[i] = (double)amplitude.GetValue(yAxisUnit.Value);
                    }
                    returnValue = new SAListValue(detectors);
                }
            }
            else
            {
                // Trace1 to Trace3 map to rows 0 to 2 of m_data and m_resultTrace.
                int index = GetIndex(whichTrace);

                // If the trace has new data, generate the trace array
                if (m_isNew[index])
                {
                    // The float result trace is copied to doubles while holding the measurement's
                    // SyncRoot.
                    lock (m_freqScanMeas.SyncRoot)
                    {
                        double[] unCorrectedData = new double[m_resultTrace[index].Value.Length];
                        for (int i = 0; i < m_resultTrace[index].Value.Length; i++)
                        {
                            unCorrectedData[i] = (double)m_resultTrace[index].Value[i];
                        }
                        // Passing true lets the Int32 format apply its scaling by 1000.
                        UpdateTraceData(unCorrectedData, index, true);
                    }
                }

                // Return the selected trace data
                m_currentTraceValue = new SAListValue<double>(m_data[index]);
                returnValue = m_currentTraceValue;

            }
            return returnValue;
        }

        /// <summary>
        /// Updates the data arrays.
        /// </summary>
        /// <param name="origData"></param>
        /// <param name="traceIndex"></param>
        /// <param name="doIntFormat"></param>
        private void UpdateTraceData(double[] origData, int traceIndex, bool doIntFormat)
        {
            // A row that is not marked new is left unchanged.
            if (!m_isNew[traceIndex])
            {
                return;
            }
            // Length is the smaller of the input and TotalRangePoints, at least 1: a 16167-point
            // input with 1001 points gives 1001, and an empty input still yields a one-element
            // row.
            int length = Math.Min(origData.Length, m_points.Value);
            length = Math.Max(length, 1);

            // The row is reallocated only when its length changes; otherwise it is overwritten in
            // place.
            if (m_data[traceIndex].Length != length)
            {
                m_data[traceIndex] = new double[length];
            }


            if ((DataFormatType)m_formatType.Value == DataFormatType.Int32 && doIntFormat)
            {
                // Copy the results to the trace arrays.
                for (int i = 0; i < length; i++)
                {
                    // Int32 output is dBm times 1000, matching the division in DoLoadTrace; -45.12
                    // becomes -45120.
                    m_data[traceIndex][i] = origData[i] * 1000;
                }
            }
            else
            {
                IAmplitudeUnitParameter yUnit =
                    m_state.SafeGet<IAmplitudeUnitParameter>(
                    "Y Axis Unit");

                // Other formats convert from dBm to the current Y unit with the stored impedance,
                // writing into the row by reference.
                YAxisConversion.ConvertFromDbm(
                    origData,
                    ref m_data[traceIndex],
                    yUnit.Value,
                    m_impParam);
            }
        }
        /// <summary>
        /// Signals that more scan data is ready, or that the scan data is done.
        /// </summary>
        private void ResultTask()
        {
            // When data beyond the cursor has already arrived, the ready bit is cleared and then
            // set again so the client is signalled at once; otherwise raising it is left to the
            // measurement through TriggerNmrReadySum.
            if (m_freqScanMeas.LatestNewDataLength > m_freqScanMeas.StartIndex)
            {
                m_messageService.ClearStatusBit(StatusOperation.NmrReadySum);
                m_messageService.SetStatusBit(StatusOperation.NmrReadySum);
            }
            else
            { 
                m_freqScanMeas.TriggerNmrReadySum = true;
            }


        }

        #endregion
        /// <summary>
        /// Get the index by iwchtrace.
        /// </summary>
        /// <param name="whichTrace"></param>
        /// <returns></returns>
        private int GetIndex(EmiWhichTrace whichTrace)
        {
            // Trace1, Trace2 and Trace3 give 0, 1 and 2; Scan and any other selector fall back to
            // 0.
            int index = 0;
            switch (whichTrace)
            {
                case EmiWhichTrace.Trace1:
                    index = 0;
                    break;
                case EmiWhichTrace.Trace2:
                    index = 1;
                    break;
                case EmiWhichTrace.Trace3:
                    index = 2;
                    break;
                case EmiWhichTrace.Scan:
                    index = 0;
                    break;
                default:
                    index = 0;
                    break;
            }
            return index;

        }
        /// <summary>
        /// Set results to be update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewTraceResults(object sender, EventArgs e)
        {
            // Marks every entry of the shared flags array, so the next query of each trace
            // rebuilds its cached row.
            for (int i = 0; i < m_isNew.Length; i++)
            {
                m_isNew[i] = true;
            }
        }

        private void OnImpChanged(object sender, EventArgs e)
        {
            // Cached rows depend on the impedance used in unit conversion, so a change marks the
            // first TRACE_NUM rows stale.
            for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
            {
                m_isNew[i] = true;
            }
        }

        private void OnYUnitChanged(object sender, EventArgs e)
        {
            // Cached rows are in the Y unit, so a unit change marks the first TRACE_NUM rows
            // stale.
            for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
            {
                m_isNew[i] = true;
            }
        }

        private void OnFormatTypeChange(object sender, EventArgs ea)
        {
            // A format change both marks rows stale, since Int32 rows hold scaled values, and
            // switches the encoding of both list parameters.
            DataFormatType type = (DataFormatType)m_formatType.Value;
            Type elementType;

            for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
            {
                m_isNew[i] = true;
            }
            // A format value outside these four cases leaves both parameters' settings as they
            // were.
            switch (type)
            {
                // ASCII: list input is accepted as text and responses are sent as text.
                case DataFormatType.Ascii:
                    elementType = typeof(Byte);

                    m_traceResponseP.EnableAsciiListInput = true;
                    m_traceResponseP.EnableBlockInput = false;
                    m_traceResponseP.OutputFormat = ListResponseFormat.Ascii;
                    m_traceResponseP.BlockElementType = elementType;

                    m_traceLoadP.EnableAsciiListInput = true;
                    m_traceLoadP.EnableBlockInput = false;
                    m_traceLoadP.OutputFormat = ListResponseFormat.Ascii;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
                // Binary formats accept block input and reply in binary, with the element type
                // following the format: Int32 as int, Real32 as float, Real64 as double.
                case DataFormatType.Int32:
                    elementType = typeof(Int32);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ListResponseFormat.Binary;
                    m_traceResponseP.BlockElementType = elementType;

                    m_traceLoadP.EnableAsciiListInput = false;
                    m_traceLoadP.EnableBlockInput = true;
                    m_traceLoadP.OutputFormat = ListResponseFormat.Binary;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
                case DataFormatType.Real32:
                    elementType = typeof(Single);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ListResponseFormat.Binary;
                    m_traceResponseP.BlockElementType = elementType;

                    m_traceLoadP.EnableAsciiListInput = false;
                    m_traceLoadP.EnableBlockInput = true;
                    m_traceLoadP.OutputFormat = ListResponseFormat.Binary;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
                case DataFormatType.Real64:
                    elementType = typeof(Double);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ListResponseFormat.Binary;
                    m_traceResponseP.BlockElementType = elementType;

                    m_traceLoadP.EnableAsciiListInput = false;
                    m_traceLoadP.EnableBlockInput = true;
                    m_traceLoadP.OutputFormat = ListResponseFormat.Binary;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
            }
        }

        private void OnByteOrderChange(object sender, EventArgs e)
        {
            // Only BigEndian selects big-endian; any other byte-order value makes both parameters
            // little-endian.
            if ((ByteOrderType)m_byteOrder.Value == ByteOrderType.BigEndian)
            {
                m_traceResponseP.DoLittleEndian = false;
                m_traceLoadP.DoLittleEndian = false;
            }
            else
            {
                m_traceResponseP.DoLittleEndian = true;
                m_traceLoadP.DoLittleEndian = true;
            }
        }
    }
}
