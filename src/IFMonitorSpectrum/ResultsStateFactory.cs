/*
 * Keeps up to three monitor-spectrum amplitude traces and serves them through a
 * TRACe:MONitor[:DATA] SCPI command and query. A load checks the list length against the total
 * range points. It then converts the values to dBm, or divides IEEE32 input by 1000, and stores
 * them as floats in the slot for that trace. A query rebuilds a cached double row from the stored
 * slot, but only while the shared per-trace "new" flag is set, scaling by 1000 for IEEE32 or
 * converting dBm to the current Y unit. Measurement results and Y unit, impedance or format
 * changes set those flags, and ConnectScpi must run before format and byte-order changes can
 * retune the SCPI list parameters.
 */
using System;
using System.ComponentModel;
using System.Linq;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Keysight.Ccl.Api.UI.UIAdapters;

using ExtensionsLib = Keysight.Ccl.Api.UI;
using ScpiLib = Keysight.Ccl.Api.UI.Scpi;

using Keysight.SA.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Dsp;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.MAC;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// The data dictionary passed in must already hold IsNewTraceResults, Y Axis Unit, Impedance,
    /// FormatData and ByteOrder, because the constructor reads and subscribes to each of them.
    /// </summary>
    [DesignerCategory("")]

    public class ResultsStateFactory : StateFactoryBase
    {
      
        private IDataDictionary m_data;
        private MonitorSpectrumMeasurement m_meas;

        private ITimeParameter	m_captureTime;
        /// <summary>
        /// Length that every loaded trace must match exactly; DoLoadTrace rejects any other length.
        /// </summary>
        protected IIntParameter		m_totalRangePoints;


        // Trace related data items
        private SAListParameterArray<float> m_dataTrace;
        private SAListParameter<double> m_traceX;

        private SAListParameterArray<float>	m_FSResultTraceArray; 	// Actual FieldStrength data from DATA:RESult
	    private SAListParameter<double>		m_FSTraceX; 			// FieldStrength X values from DATA:RESult

        /// <summary>
        /// SCPI input parameter for the load command. OnFormatTypeChange and OnByteOrderChange
        /// switch it between ASCII and block modes, always together with m_traceResponseP.
        /// </summary>
        private Keysight.SA.Data.ListParameter m_traceLoadP;
        /// <summary>
        /// SCPI output parameter for the query; it is kept in the same mode as m_traceLoadP.
        /// </summary>
        private Keysight.SA.Data.ListParameter m_traceResponseP;
        /// <summary>
        /// Value handed back by the last query; each non-Single query replaces it with a wrapper
        /// around the cached m_queryTrace row.
        /// </summary>
        private ExtensionsLib.ListValue m_currentTraceValue;
        /// <summary>
        /// Supplies the backing storage of m_retrievedTraceData when the array manager raises
        /// AllocateArraySegments.
        /// </summary>
        private ArrayManagerObserver m_arrManObserver;

        private delegate void DoLoadTraceDelegate(WhichTrace traceNum,
                                                    ExtensionsLib.ListValue traceData);
        
        private delegate ExtensionsLib.ListValue TraceQueryCallbackDelegate(WhichTrace whichTrace);
        
        /// <summary>
        /// Per-trace stale flags, indexed 0..2 for Trace1..Trace3. This is the same array object
        /// stored in the data dictionary, so writes here are seen by every other holder of that
        /// entry.
        /// </summary>
        private bool[] m_isNew;

        /// <summary>
        /// Float staging buffer for a loaded trace. OnAllocateArraySegments reserves up to 40001
        /// elements for it.
        /// </summary>
        private ArraySegmentEx<float> m_retrievedTraceData = new global::Common.MemoryManager.ArraySegmentEx<float>();

        private IEnumParameter m_formatType;
        private IImpedanceParameter m_impedanceParam;
        private IEnumParameter m_byteOrder;
        /// <summary>
        /// Fixed length of each cached query row; longer data is cut to it and shorter data is
        /// padded.
        /// </summary>
        private int m_sweepPoints;
        /// <summary>
        /// Cached query output, one row per trace, already in the units or integer scaling of the
        /// current format.
        /// </summary>
        private double[][] m_queryTrace;

        public ResultsStateFactory(IDataDictionary data,
                                   MonitorSpectrumMeasurement meas,
                                   EventConnectionManager eventsManager)
            : base("ResultsStateFactory")
        {
            m_data = data;
            m_meas = meas;

            // One-element placeholder, so the query's list element has a value before the first
            // query runs.
            m_currentTraceValue = new SAListValue<double>(new double[1]);

            m_isNew = m_data["IsNewTraceResults"] as bool[];
            
            // Must run before the loops and handlers below, which index m_dataTrace and the other
            // objects it creates.
            InitializeDataObjects();
            m_sweepPoints = 2001;
            m_queryTrace = new double[3][];
            for (int i = 0; i < 3; ++i)
            {
                m_queryTrace[i] = new double[m_sweepPoints];
            }

            // A new measurement result marks every trace stale, so the next query recopies it from
            // m_dataTrace.
            eventsManager.Add(m_meas, OnNewTraceResults, "ResultsChanged");

            IAmplitudeUnitParameter yUnits = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            // The cached rows hold values in the Y unit, so a unit change forces them to be
            // rebuilt.
            eventsManager.Add(yUnits, OnYUnitChanged);

            m_impedanceParam = m_data.SafeGet<IImpedanceParameter>("Impedance");
            // Conversion from dBm depends on impedance, so an impedance change also marks all
            // traces stale.
            eventsManager.Add(m_impedanceParam, OnImpedanceChanged);

            // DAC setting - needed to give Data View correct units when downloading data
            // trace elements may be float or double (i.e. asciiFloat or ieeeDouble block)
            m_formatType = m_data.SafeGet<IEnumParameter>("FormatData");
            // A format change alters both the cached values (IEEE32 integer scaling) and the SCPI
            // I/O mode.
            eventsManager.Add(m_formatType, OnFormatTypeChange);


            m_byteOrder = m_data.SafeGet<IEnumParameter>("ByteOrder");
            eventsManager.Add(m_byteOrder, OnByteOrderChange);

            m_arrManObserver = new ArrayManagerObserver();
            // The handler runs when the array manager allocates, not at construction, so
            // m_retrievedTraceData has no storage until then.
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;
            
        }

        /// <summary>
        /// Builds the measurement's data objects with their defaults. Both trace arrays hold three
        /// slots, one for each of Trace1..Trace3.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_captureTime = new TimeParameter();
            m_captureTime.Key = NameStrings.CaptureTime;
            m_captureTime.DefaultValue = 384.0E-6;
            m_captureTime.Value = m_captureTime.DefaultValue;

            m_totalRangePoints = new IntParameter();
            m_totalRangePoints.Key = NameStrings.TotalRangePoints;
            m_totalRangePoints.CustomerVisible = true;
            // Chained assignment sets Value and DefaultValue to 2001. The 40001 maximum matches
            // the capacity reserved in OnAllocateArraySegments.
            m_totalRangePoints.Value =
            m_totalRangePoints.DefaultValue = 2001;
            m_totalRangePoints.MaxValue = 40001;
            m_totalRangePoints.SaveRecallType = SaveRecallType.ObjectPresentAndContents;

            m_dataTrace = new SAListParameterArray<float>();
            m_dataTrace.Key = NameStrings.DataTrace;
            m_dataTrace.Size = 3;
            m_dataTrace.SaveRecallType = SaveRecallType.ObjectNotPresent;
            for (int i = 0; i < 3; ++i)
            {
                m_dataTrace[i].FormatProvider = null;
                // Each stored trace starts as an empty float list until a load fills it.
                m_dataTrace[i].DefaultValue = new SAListValue<float>(new float[0]);
            }

            m_traceX = new SAListParameter<double>();
            m_traceX.Key = NameStrings.TraceX;
            m_traceX.CustomerVisible = true;
            m_traceX.DisabledErrorMessage = "";
            m_traceX.SaveRecallType = SaveRecallType.ObjectPresentButNoContent;

            m_FSResultTraceArray = new SAListParameterArray<float>();
            m_FSResultTraceArray.CustomerVisible = true;
            m_FSResultTraceArray.DefaultValue = null;
            m_FSResultTraceArray.DisabledErrorMessage = "";
            m_FSResultTraceArray.Key = NameStrings.FSSpectrumTraceArray;
            m_FSResultTraceArray.Size = 3;
            m_FSResultTraceArray.SaveRecallType = SaveRecallType.ObjectPresentButNoContent;
            for (int i = 0; i < 3; i++)
            {
                // Each field-strength slot starts filled with 16167 zeros.
                m_FSResultTraceArray[i].Value = new SAListValue<float>(new float[16167]);
            }

            m_FSTraceX = new SAListParameter<double>();
            m_FSTraceX.CustomerVisible = true;
            m_FSTraceX.DefaultValue = new SAListValue<double>(new double[] { 10.0 });
            m_FSTraceX.DisabledErrorMessage = "";
            m_FSTraceX.Key = NameStrings.FSTraceX;
            m_FSTraceX.SaveRecallType = SaveRecallType.ObjectPresentButNoContent;
            // The X values start empty even though the default holds a single 10.0.
            m_FSTraceX.Value = new SAListValue<double>(new double[0]);
        }

        /// ConnectScpi()
        /// ------------------------------------------------------------------
        ///     @brief Creates the SCPI tree
        ///     \n
        ///     \n<b>Command Tree: </B>
        ///     -->TRACe
        ///         -->MONitor
        ///             -->[DATA]
        ///                 * '&lt;Trace&gt;, &lt;Amplitude points (comma separated list)&gt;'
        ///             -->[DATA]?
        ///                 * '&lt;Trace&gt;'
        ///                 * '&lt;Amplitude points (Comma separated list)&gt;'
        /// \n
        /// @param Keysight.Ccl.Api.UI.Scpi.ScpiTree tree
        /// @return void
        public void ConnectScpi( Keysight.Ccl.Api.UI.Scpi.ScpiTree tree )
        {
            ScpiLib.ScpiNode senseNode = tree.FindNode("TRACe");
            ScpiLib.ScpiNode mynode = tree.FindNode("TRACe:MONitor");
            // The trace selector defaults to Trace1 when the command omits it.
            ExtensionsLib.EnumDataElement e = new ExtensionsLib.EnumDataElement(WhichTrace.Trace1);
            ScpiLib.EnumParameter p1 = new ScpiLib.EnumParameter(e);

            ExtensionsLib.DoubleDataElement val = new ExtensionsLib.DoubleDataElement(0.0, ExtensionsLib.AccuracyFactory.Relative(10));
            ScpiLib.DecimalNumericParameter scpiPointValue = new ScpiLib.DecimalNumericParameter(val);

            ExtensionsLib.ListDataElement tmpListValueInit = new ExtensionsLib.ListDataElement(new ExtensionsLib.ListValue(new double[] { }));
            // These starting settings are only initial values. The OnFormatTypeChange and
            // OnByteOrderChange calls at the end of ConnectScpi replace them from the current
            // parameters.
            m_traceLoadP = new Keysight.SA.Data.ListParameter(tmpListValueInit, scpiPointValue);
            m_traceLoadP.EnableAsciiListInput = true;
            m_traceLoadP.EnableBlockInput = false;
            m_traceLoadP.DoLittleEndian = false;
            m_traceLoadP.OutputFormat = ScpiLib.ListResponseFormat.ASCII;
            m_traceLoadP.BlockElementType = typeof(byte);

            // Binds the parsed trace enum and list elements to DoLoadTrace, so the parsed values
            // arrive as its two arguments.
            CommandUIAction loadAction = new CommandUIAction(new DoLoadTraceDelegate(DoLoadTrace),
                                                                null,
                                                                e,
                                                                tmpListValueInit);


            ScpiLib.ScpiCommand tc = new ScpiLib.ScpiCommand(new ScpiLib.ScpiParameter[] { p1, m_traceLoadP }, loadAction);
            // QUERY
            ExtensionsLib.EnumDataElement e1 = new ExtensionsLib.EnumDataElement(WhichTrace.Trace1);
            ScpiLib.EnumParameter p4 = new ScpiLib.EnumParameter(e1);

            // The query result element starts out wrapping the current m_currentTraceValue.
            ExtensionsLib.ListDataElement qvalue = new ExtensionsLib.ListDataElement((Keysight.Ccl.Api.UI.IScpiListValue)m_currentTraceValue);
            ScpiLib.ScpiNumericParameter scpiPointValue2 = new ScpiLib.ScpiNumericParameter(new ExtensionsLib.DoubleDataElement(0.0, ExtensionsLib.AccuracyFactory.Relative(10)));
            m_traceResponseP = new Keysight.SA.Data.ListParameter(qvalue, scpiPointValue2);
            m_traceResponseP.EnableAsciiListInput = true;
            m_traceResponseP.EnableBlockInput = false;
            m_traceResponseP.DoLittleEndian = false;
            m_traceResponseP.OutputFormat = ScpiLib.ListResponseFormat.ASCII;
            m_traceResponseP.BlockElementType = typeof(byte);

            // TraceQueryCallback receives the parsed trace enum, and its returned list becomes the
            // response written through m_traceResponseP.
            QueryUIAction queryAction = new QueryUIAction(
                                        new TraceQueryCallbackDelegate(TraceQueryCallback),qvalue,e1);

            ScpiLib.ScpiQuery tq = new ScpiLib.ScpiQuery(new ScpiLib.ScpiParameter[] { p4 }, queryAction,
                                    new ScpiLib.ScpiParameter[] { m_traceResponseP });

            // One "[DATA]" node carries both the command and the query. The brackets make the
            // keyword optional, so TRACe:MONitor alone also reaches it.
            ScpiLib.ScpiNode trace = new ScpiLib.ScpiNode("[DATA]", tc, tq);
            mynode.AddChild(trace);

            // Called only now because both handlers return early while either list parameter is
            // still null.
            OnFormatTypeChange(this, null);
            OnByteOrderChange(this, null);
        }


        /// DoLoadTrace() - TraceLoad command handler
        /// ------------------------------------------------------------------
        /// \n
        /// @param traceNum WhichTrace - (1,2,3)
        /// \n
        /// @param traceData Keysight.Ccl.Api.UI.ListValue - amplitude points 
        public void DoLoadTrace(WhichTrace traceNum, ExtensionsLib.ListValue traceData)
        {
            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();


            // With the default 2001 points, a 2000-point list posts DataOutOfRange and returns,
            // leaving the stored trace unchanged.
            if (m_totalRangePoints.Value != traceData.Length)
            {
                msg.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber.DataOutOfRange),
                    ApplicationResourceHelper.GetResourceManager(CommonResources.DataWrongSize),
                    CommonResources.DataWrongSize);
                return;
            }

            double[] convertedData = new double[traceData.Length];

            int j = 0;
            IEnumParameter dataFormat = m_data["FormatData"] as IEnumParameter;
            // IEEE32 input is divided by 1000, the inverse of the ×1000 in UpdateTraceData; for
            // example, -45000 becomes -45.0.
            if ((DataFormatType)dataFormat.Value == DataFormatType.IEEE32)
            {
                foreach (double d in traceData)
                {
                    convertedData[j] = d / 1000.0;
                    ++j;
                }
                

            }
            else
            {
                IAmplitudeUnitParameter Y_Units = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                IImpedanceParameter Z = m_data.SafeGet<IImpedanceParameter>("Impedance");
                // Other formats carry values in the current Y unit, which are converted to dBm
                // using the impedance.
                YAxisConversion.ConvertToDbm(traceData, ref convertedData, Y_Units.Value, Z);
            }

            // Resizes within the capacity reserved by the array manager, which is up to 40001
            // points.
            m_retrievedTraceData.Resize(convertedData.Length);
            for (int i = 0; i < convertedData.Length; ++i)
            {
                m_retrievedTraceData[i] = (float)convertedData[i];
            }

            // Trace1..Trace3 map to indices 0..2, the same slots the query path reads.
            m_dataTrace[(int)traceNum - 1].Value = ListValueUtil.GetSAListValue((IArraySegmentEx<float>)m_retrievedTraceData);

        }

        /// TraceQueryCallback() - Trace Query command handler
        /// ------------------------------------------------------------------
        /// \n
        /// @param whichTrace WhichTrace - (1,2,3)
        /// @return ListValue - points in amplitude
        internal ExtensionsLib.ListValue TraceQueryCallback(WhichTrace whichTrace)
        {
            // Single does not return a trace. It returns the current detector power of each
            // enabled bargraph, in the Y unit.
            if (whichTrace == WhichTrace.Single)
            {
                // Used as a converter: each power is assigned to it and then read back in the
                // current Y unit at the current impedance.
                AmplitudeParameter power = new AmplitudeParameter() { Impedance = m_impedanceParam };
                IAmplitudeParameterArray tmpPower = m_data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
                IBooleanParameterArray tmpEnable = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
                IAmplitudeUnitParameter units = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                int numEnabled = 0;
                // Collects the enabled bargraph indices in order. If only bars 0 and 2 are on,
                // whichOn becomes {0, 2, -1}, numEnabled is 2, and two values are returned.
                int[] whichOn = new int[] { -1, -1, -1 };
                for (int i = 0; i < 3; ++i)
                {
                    if (tmpEnable[i].Value)
                    {
                        whichOn[numEnabled] = i;
                        numEnabled++;
                    }
                }
                // With no bargraph enabled, the result is an empty list.
                double[] tmpData = new double[numEnabled];
                for (int i = 0; i < numEnabled; ++i)
                {
                    power.Value = tmpPower[whichOn[i]].Value;
                    tmpData[i] = (double)power.GetValue(units.Value);
                }
                ExtensionsLib.ListValue retList = new SAListValue(tmpData);
                return retList;
            }
            else
            {
                int traceNum = (int)whichTrace - 1;
                // We only need to updat our internal data if new results are avilable.
                if (m_isNew[traceNum])
                {
                    // The stored slot is copied to doubles while the measurement's SyncRoot is
                    // held.
                    lock (m_meas.SyncRoot)
                    {
                        double[] retData = new double[m_dataTrace[traceNum].Value.Length];
                        for (int i = 0; i < m_dataTrace[traceNum].Value.Length; ++i)
                        {
                            retData[i] = m_dataTrace[traceNum].Value[i];
                        }
                        // Passing true allows the IEEE32 ×1000 scaling; the cached row is rebuilt
                        // only while the trace's flag is set.
                        UpdateTraceData(retData, traceNum,true);

                    }
                }
                // we always return what is in the current data.
                m_currentTraceValue = new SAListValue<double>(m_queryTrace[traceNum]);
                return m_currentTraceValue;
            }
                
        }

        /// <summary>
        /// Rebuilds one cached query row from dBm data. It returns immediately if the trace is not
        /// flagged as new.
        /// </summary>
        private void UpdateTraceData(double[] origData, int traceIndex, bool doIntFormat)
        {
            if (!m_isNew[traceIndex])
            {
                return;
            }

            int dataLength = origData.Length;
            // For example, 2500 input points are cut to the first 2001.
            if (dataLength > m_sweepPoints)
                dataLength = m_sweepPoints;

            // Reallocates the row whenever its length differs from m_sweepPoints.
            if (m_queryTrace[traceIndex].Length != m_sweepPoints)
            {
                m_queryTrace[traceIndex] = new double[m_sweepPoints];
            }

            // Pads the tail. With 1500 input points, indices 1500..2000 are set to -1000.0.
            if (dataLength < m_sweepPoints)
            {
                for (int i = dataLength; i < m_sweepPoints; i++)
                {
                    m_queryTrace[traceIndex][i] = -1000.0;
                }
            }

            // IEEE32 output is the dBm value times 1000, so -45.123 becomes -45123.0, and the
            // Y-unit conversion is skipped.
            if (((DataFormatType)m_formatType.Value == DataFormatType.IEEE32) && doIntFormat)
            {
                for (int i = 0; i < dataLength; i++)
                {
                    m_queryTrace[traceIndex][i] = (origData[i] * 1000);
                }
                return;
            }

            IAmplitudeUnitParameter yUnits = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            if (yUnits.Value == AntennaAmplitudeUnit.DBM)
            {
                for (int i = 0; i < dataLength; i++)
                {
                    m_queryTrace[traceIndex][i] = origData[i];
                }
            }
            else
            {
                // Writes the converted values directly into the cached row through ref, using the
                // current unit and impedance.
                YAxisConversion.ConvertFromDbm(origData, ref m_queryTrace[traceIndex], yUnits.Value, m_impedanceParam);
            }
        }

        #region Observers and Notifiers

        /// <summary>
        /// Flags every entry of the shared array, across its full length.
        /// </summary>
        void OnNewTraceResults(object sender, EventArgs e)
        {
            for (int i = 0; i < m_isNew.Length; ++i )
            {
                m_isNew[i] = true;
            }
        }

        void OnYUnitChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; ++i)
            {
                m_isNew[i] = true;
            }
        }

        void OnImpedanceChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; ++i)
            {
                m_isNew[i] = true;
            }
        }

        /// <summary>
        /// Marks all traces stale and then configures both list parameters for the format. ASCII
        /// uses comma-separated lists, and IEEE32, IEEE32OrIEEE64 and IEEE64 use blocks of Int32,
        /// float and double. Any other value leaves the settings unchanged.
        /// </summary>
        void OnFormatTypeChange(object sender, EventArgs ea)
        {

            Type elementType;

            DataFormatType dft = (DataFormatType)m_formatType.Value;

            for (int i = 0; i < 3; ++i)
            {
                m_isNew[i] = true;
            }

            // Before ConnectScpi the list parameters are null; the stale flags are still set
            // above.
            if (m_traceResponseP == null || m_traceLoadP == null)
            {
                return;
            }

            switch (dft)
            {
                case DataFormatType.ASCiiCommaSeparated:
                    elementType = typeof(Byte);
                    m_traceResponseP.EnableAsciiListInput = true;
                    m_traceResponseP.EnableBlockInput = false;
                    m_traceResponseP.OutputFormat = ScpiLib.ListResponseFormat.ASCII;
                    m_traceResponseP.BlockElementType = elementType;
                    m_traceLoadP.EnableAsciiListInput = true;
                    m_traceLoadP.EnableBlockInput = false;
                    m_traceLoadP.OutputFormat = ScpiLib.ListResponseFormat.ASCII;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
                case DataFormatType.IEEE32:
                    // Int32 blocks carry the ×1000 integer values produced by UpdateTraceData and
                    // divided back in DoLoadTrace.
                    elementType = typeof(Int32);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ScpiLib.ListResponseFormat.Block;
                    m_traceResponseP.BlockElementType = elementType;
                    m_traceLoadP.EnableAsciiListInput = false;
                    m_traceLoadP.EnableBlockInput = true;
                    m_traceLoadP.OutputFormat = ScpiLib.ListResponseFormat.Block;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
                case DataFormatType.IEEE32OrIEEE64:
                    elementType = typeof(float);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ScpiLib.ListResponseFormat.Block;
                    m_traceResponseP.BlockElementType = elementType;
                    m_traceLoadP.EnableAsciiListInput = false;
                    m_traceLoadP.EnableBlockInput = true;
                    m_traceLoadP.OutputFormat = ScpiLib.ListResponseFormat.Block;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
                case DataFormatType.IEEE64:
                    elementType = typeof(double);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ScpiLib.ListResponseFormat.Block;
                    m_traceResponseP.BlockElementType = elementType;
                    m_traceLoadP.EnableAsciiListInput = false;
                    m_traceLoadP.EnableBlockInput = true;
                    m_traceLoadP.OutputFormat = ScpiLib.ListResponseFormat.Block;
                    m_traceLoadP.BlockElementType = elementType;
                    break;
                default:
                    break;

            }

        }


        /// <summary>
        /// Applies one byte-order setting to both list parameters, so load and query stay
        /// consistent. It does nothing until ConnectScpi has created them.
        /// </summary>
        void OnByteOrderChange(object sender, EventArgs e)
        {
            if (m_traceResponseP == null || m_traceLoadP == null)
            {
                return;
            }

            //Byte order Normal = Least significant byte first(LittleEndian)
            //Byte order Swapped = Most significant byte first(BigEndian)
            if (m_byteOrder.Value.Equals(ByteOrderType.LittleEndian))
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

        #endregion

        #region Array Manager

        /// <summary>
        /// Reserves 40001 floats, the total-range-points maximum, then resizes to zero so the
        /// buffer starts empty until a trace is loaded.
        /// </summary>
        protected void OnAllocateArraySegments(object sender, EventArgs args)
        {
            AllocSegment(m_retrievedTraceData, 40001).Resize(0);
        }

        protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrManObserver.AllocSegment<T>(segmentToAllocate, maxLength);
        }

        /// <summary>
        /// Links this factory's observer to the parent observer in the array manager chain.
        /// </summary>
        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        #endregion 
    }
}
