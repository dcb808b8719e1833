/*
 * Builds the APD trace result storage and answers SCPI trace queries from it. The constructor
 * creates one Y list per trace and a shared X list, picks up the dictionary's new-result flags and
 * format settings, and subscribes to format, byte order and Y unit changes. ConnectScpi then adds
 * the [DATA] query under TRACe:APD. Each query goes through TraceQueryCallback, which, while a
 * trace's flag is set, interleaves its X and Y points under the measurement's lock and scales or
 * converts them for the current format and unit. The change handlers set every flag and retune the
 * response parameter, which only exists once ConnectScpi has run.
 */
using System;

using Agilent.Common.MemoryManager;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Handles setting up states related to APD trace results.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Shared data dictionary of the measurement; the Y unit, impedance, new-result flags and
        /// format settings are all looked up in it.
        /// </summary>
        private IDataDictionary m_data;
        private ArrayManager<double> m_arrayManagerDouble;
        private IImpedanceParameter m_impedance;
        /// <summary>
        /// X values common to all traces. TraceQueryCallback reads it at every index of the queried
        /// Y trace, so it must hold at least as many points as that trace.
        /// </summary>
        private SAListParameter<double> m_traceXArray;
        /// <summary>
        /// One Y list per trace, TRACE_NUM entries of TRACE_SIZE doubles at start; the index is the
        /// trace type value minus one.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IAmplitudeParameter m_minAmptd;
        private IAmplitudeParameter m_maxAmptd;

        private Keysight.Ccl.Api.UI.Scpi.ListParameter m_traceResponseP;
        private delegate SAListValue TraceQueryCallbackDelegate(TraceType whichTrace);
        /// <summary>
        /// Last interleaved response that was built; it is returned unchanged while the queried
        /// trace's new-result flag is clear.
        /// </summary>
        private SAListValue<double> m_currentTraceValue;
        /// <summary>
        /// Per-trace flags taken from the dictionary entry "IsNewTraceResults". This class sets
        /// them on format and unit changes and reads them in queries.
        /// </summary>
        private bool[] m_isNew;
        private IEnumParameter m_formatType;
        private IEnumParameter m_byteOrder;
        protected IIntParameter m_totalPoints;

        private ApdMeasurement m_apdMeas;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="meas">Already existing measurement.</param>
        /// <param name="arrayManagerDouble">Memory manager for array.</param>
        /// <param name="eventsManager">Used to add events to parameters and autoclears when the event handler is destroyed.</param>
        public ResultStateFactory(IMeasurement meas, ArrayManager<double> arrayManagerDouble, EventConnectionManager eventsManager)
            : base("ResultStateFactory")
        {
            m_data = meas.DataDictionary;
            m_arrayManagerDouble = arrayManagerDouble;
            m_impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_apdMeas = (ApdMeasurement)meas;

            IAmplitudeUnitParameter yUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_traceXArray = new SAListParameter<double>();
            m_traceXArray.Key = NameStrings.TraceXArray;
            m_traceXArray.SaveRecallType = RecallType.None;
            m_traceXArray.Value = new SAListValue<double>(new double[0]);

            m_traceArray = new SAListParameterArray<double>();
            m_traceArray.Key = "ResultTraceArray";
            m_traceArray.Size = ApdMeasurement.TRACE_NUM;
            m_traceArray.SaveRecallType = RecallType.None;

            for (int traceCounter = 0; traceCounter < ApdMeasurement.TRACE_NUM; traceCounter++)
            {
                m_traceArray[traceCounter].Value = new SAListValue<double>(new double[ApdMeasurement.TRACE_SIZE]);
            }

            m_minAmptd = new AmplitudeParameter();
            m_minAmptd.AmplitudeUnit = yUnit;
            m_minAmptd.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_minAmptd.Key = "Start Frequency";
            // Both limits allow NaN, are saved with the measurement and default to the
            // measurement's distribution level bounds.
            m_minAmptd.NanAllowed = true;
            m_minAmptd.DefaultValue = ApdMeasurement.MIN_DISTLEVEL;
            m_minAmptd.SaveRecallType = RecallType.Meas;

            m_maxAmptd = new AmplitudeParameter();
            m_maxAmptd.AmplitudeUnit = yUnit;
            m_maxAmptd.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_maxAmptd.Key = "Stop Frequency";
            m_maxAmptd.NanAllowed = true;
            m_maxAmptd.DefaultValue = ApdMeasurement.MAX_DISTLEVEL;
            m_maxAmptd.SaveRecallType = RecallType.Meas;

            // One-element placeholder, served until a trace is first built.
            m_currentTraceValue = new SAListValue<double>(new double[1]);
            m_isNew = m_data["IsNewTraceResults"] as bool[];
            m_formatType = m_data["FormatData"] as IEnumParameter;
            m_byteOrder = m_data["ByteOrder"] as IEnumParameter;

            // Format and Y unit changes make the cached response stale, while byte order only
            // changes how block data is written.
            eventsManager.Add(m_formatType, OnFormatTypeChange);
            eventsManager.Add(m_byteOrder, OnByteOrderChange);
            eventsManager.Add(yUnit, OnYUnitChanged);

        }

        /// <summary>
        /// Connect SCPI;
        /// </summary>
        /// <param name="tree">SCPI tree to be connetced.</param>
        public void ConnectScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree tree)
        {
            Keysight.Ccl.Api.UI.Scpi.ScpiNode parent = tree.FindNode(@"TRACe:APD");

            // Trace selector argument of the query, starting at Measured.
            EnumDataElement dataTypeE = new EnumDataElement(TraceType.Measured);
            Keysight.Ccl.Api.UI.Scpi.EnumParameter dataTypeP = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(dataTypeE);

            // The query action passes the selector value to TraceQueryCallback and puts its result
            // in this element, which the response parameter then formats.
            ListDataElement traceDataE =
                new ListDataElement(m_currentTraceValue);

            ScpiNumericParameter traceFormatP =
                new ScpiNumericParameter(new DoubleDataElement(0.0,
                AccuracyFactory.Relative(10)));

            // Starts as big-endian ASCII output; the OnFormatTypeChange call at the end of this
            // method then applies the actual format setting.
            m_traceResponseP = new Keysight.Ccl.Api.UI.Scpi.ListParameter(traceDataE, traceFormatP);
            m_traceResponseP.EnableAsciiListInput = true;
            m_traceResponseP.EnableBlockInput = false;
            m_traceResponseP.DoLittleEndian = false;
            m_traceResponseP.OutputFormat = ListResponseFormat.AsciiData;
            m_traceResponseP.BlockElementType = typeof(byte);

            Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction traceQuery =
                new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new TraceQueryCallbackDelegate(TraceQueryCallback), traceDataE, dataTypeE);

            ScpiQuery traceQ = new ScpiQuery(new ScpiParameter[] { dataTypeP }, traceQuery, m_traceResponseP);
            ScpiNode dataN = new ScpiNode("[DATA]", null, traceQ);
            parent.AddChild(dataN);

            // Called here rather than from the constructor because it writes to m_traceResponseP,
            // which exists only from this point; it also marks every trace as new.
            OnFormatTypeChange(this,null);
        }

        internal SAListValue TraceQueryCallback(TraceType whichTrace)
        {
            // Trace type values start at 1, so a trace type of value 1 maps to array index 0.
            int traceIndex = (int)(whichTrace) - 1;

            // The size comes from the Y list, and the X list is read at the same indices.
            int traceSize = ((ListValue)m_traceArray[traceIndex].Value).Length;

            // Rebuild only when the flag is set. This method does not clear it, so the response is
            // rebuilt on each query until other code clears the flag; otherwise the cached value
            // is served.
            if (m_isNew[traceIndex])
            {
                // Holding the measurement's SyncRoot makes the read exclusive against any other
                // code that locks the same object.
                lock (m_apdMeas.SyncRoot)
                {
                    // The layout is x0, y0, x1, y1 and so on; for example, 3 points give 6 values,
                    // with the Y of the last point at index 5.
                    double[] xypoints = new double[traceSize * 2];

                    for (int traceCounter = 0; traceCounter < traceSize; traceCounter++)
                    {
                        xypoints[2 * traceCounter] = m_traceXArray.Value[traceCounter];
                        xypoints[2 * traceCounter + 1] = m_traceArray[traceIndex].Value[traceCounter];
                    }

                    // In Int32 format both values are multiplied by 1000, so -42.123 becomes
                    // -42123. No unit conversion is done in this branch, so X stays in dBm.
                    if ((DataFormatType)m_formatType.Value == DataFormatType.Int32)
                    {
                        // Scale by 1000 for integer format.
                        for (int traceCounter = 0; traceCounter < traceSize; traceCounter++)
                        {
                            xypoints[2 * traceCounter] = xypoints[2 * traceCounter] * 1e3;
                            xypoints[2 * traceCounter + 1] = xypoints[2 * traceCounter + 1] * 1e3;
                        }
                    }
                    else
                    {
                        // Convert back from dBm to current unit if not dBm.
                        IAmplitudeUnitParameter yUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                        
                        // Only the even-index X values, which are held in dBm, are converted to
                        // the Y axis unit using the impedance; the Y values are left as they are.
                        if (yUnit.Value != AntennaAmplitudeUnit.Dbm)
                        {
                            for (int traceCounter = 0; traceCounter < traceSize; traceCounter++)
                            {
                                xypoints[2 * traceCounter] = YAxisConversion.ConvertFromDbm(xypoints[2 * traceCounter], yUnit, m_impedance);
                            }
                        }
                    }

                    // A new object replaces the cache, and its reference is what the caller
                    // receives.
                    m_currentTraceValue = new SAListValue<double>(xypoints);
                }
            }

            return m_currentTraceValue;

        }

        /// <summary>
        /// Every format change sets all flags because the Int32 scaling is applied only when a
        /// response is rebuilt. ASCII gives ASCII list output; Int32, Float32 and Float64 give
        /// block data with int, float or double elements. Any other value leaves the response
        /// settings as they were.
        /// </summary>
        void OnFormatTypeChange(object sender, EventArgs ea)
        {
            DataFormatType formatType = (DataFormatType)m_formatType.Value;

            Type valueType;

            for (int traceCounter = 0; traceCounter < ApdMeasurement.TRACE_NUM; traceCounter++)
            {
                m_isNew[traceCounter] = true;
            }

            switch (formatType)
            {
                case DataFormatType.Ascii: valueType = typeof(byte);
                    m_traceResponseP.EnableAsciiListInput = true;
                    m_traceResponseP.EnableBlockInput = false;
                    m_traceResponseP.OutputFormat = ListResponseFormat.AsciiData;
                    m_traceResponseP.BlockElementType = valueType;
                    break;
                case DataFormatType.Int32: valueType = typeof(int);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ListResponseFormat.BlockData;
                    m_traceResponseP.BlockElementType = valueType;                                        
                    break;
                case DataFormatType.Float32: valueType = typeof(float);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ListResponseFormat.BlockData;
                    m_traceResponseP.BlockElementType = valueType;                    
                    break;
                case DataFormatType.Float64: valueType = typeof(double);
                    m_traceResponseP.EnableAsciiListInput = false;
                    m_traceResponseP.EnableBlockInput = true;
                    m_traceResponseP.OutputFormat = ListResponseFormat.BlockData;
                    m_traceResponseP.BlockElementType = valueType;
                    break;               
            }
        }

        void OnByteOrderChange(object sender, EventArgs e)
        {
            // Normal order gives big-endian block data; any other value gives little-endian.
            if ((ByteOrderType)m_byteOrder.Value == ByteOrderType.Normal)
            {
                m_traceResponseP.DoLittleEndian = false;
            }
            else
            {
                m_traceResponseP.DoLittleEndian = true;
            }
        }

        /// <summary>
        /// A unit change invalidates every cached response, so the next query converts X to the new
        /// unit.
        /// </summary>
        void OnYUnitChanged(object sender, EventArgs e)
        {
            for (int traceCounter = 0; traceCounter < ApdMeasurement.TRACE_NUM; traceCounter++)
            {
                m_isNew[traceCounter] = true;
            }
        }

    }
}
