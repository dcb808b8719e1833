/*
 * Builds the extra marker parameters for a frequency-scan measurement on top of
 * CommonMarkerStateFactory, with 12 markers. It also wires SCPI nodes for marker Y, X and
 * X:POSition to 1-based handler methods, and gives each marker knob (RPG) and step providers that
 * move marker X along the trace frequency list. The constructor stores its fields, builds the
 * parameter arrays, attaches the providers to the base class's m_markerXArray, and then removes
 * the base X and X-index arrays from the ScpiTable. ConnectScpi is called separately, with a tree
 * that already holds the MARKer node. Both providers read the TraceX list from the shared data
 * dictionary and the marker type and absolute position from the data handler.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Instrument.Shared;

using BriroDor.Types;
using BriroDor.Measurements.FrequencyScan;
using BriroDor.Measurements.MarkerDepInfos;

#endregion


namespace BriroDor.Measurements.FrequencyScan
{
	#region Class Definition

	/// <summary>
	/// The base constructor receives the marker count, the array types, Trace1 and the data
	/// handler. It runs before the body below, so the base arrays used by ConfigureComponent and
	/// ScpiTable.Remove already exist by then.
	/// </summary>
	[DesignerCategory("")]
	public class MarkerStateFactory : CommonMarkerStateFactory
    {
        // Delegate for communications between the front end and the dependancy systems
        public delegate void Delegate_int_double(int markerNum, double val);
        public delegate void Delegate_int_enum(int markerNum, MarkerReadOutType type);
        /// <summary>
        /// double_Delegate_int wraps QueryScpiY, QueryMarkerX and QueryMarkerXPosition, and
        /// Delegate_int_double wraps InputMarkerX and InputMarkerXPosition, when ConnectScpi builds
        /// its UIAdapters actions.
        /// </summary>
        public delegate double double_Delegate_int(int markerNum);
        public delegate MarkerReadOutType enum_Delegate_int(int markerNum);

        #region Member Definitions
        /// <summary>
        /// Sized by FreqScanMeasurement.MARKER_NUM rather than c_NumberOfMarkers, and each element
        /// takes its impedance from the data dictionary.
        /// </summary>
        private IMarkerYParameterArray m_markerAbsY;
        /// <summary>
        /// Scratch array used by QueryScpiY to convert a trace marker's Y value into the current Y
        /// axis unit before it is returned over SCPI.
        /// </summary>
        private IAmplitudeParameterArray m_markerYScpiArray;
        /// <summary>
        /// Per-marker trace number, limited to 1..FreqScanMeasurement.TRACE_NUM, and bound to the
        /// CALCulate:&lt;node&gt;:MARKer&lt;n&gt;:TRACe command in place of the base trace array.
        /// </summary>
        private IIntParameterArray m_markerIntTraceArray;

        /// <summary>
        /// Its values are read through m_dataHandler.GetMarkerXRbw, so m_dataHandler must be set
        /// before InitializeComponent runs. Elements default to NaN while the array default is 0.0.
        /// </summary>
        private IDoubleParameterArray m_markerXRbwArray;
        /// <summary>
        /// Same layout as m_markerXRbwArray, but backed by m_dataHandler.GetMarkerXRbwx.
        /// </summary>
        private IDoubleParameterArray m_markerXRbwxArray;
        private IEnumParameter m_markerXRbwType;
        private IRelativeAmplitudeParameterArray m_markerXAttenArray;
        private IEnumParameterArray m_markerXPreampModeArray;

        private string m_measNode;
        private IDataDictionary m_data;
        private FreqScanMarkerDataHandler m_dataHandler;
        #endregion

        public static readonly int c_NumberOfMarkers = 12;

        #region Constructors

        /// <summary>
        /// m_measNode, m_data and m_dataHandler are assigned first because InitializeComponent
        /// reads all three: it builds the SCPI path, calls SafeGet and creates the RBW query
        /// delegates.
        /// </summary>
        public MarkerStateFactory(string measNode, FreqScanMarkerDataHandler dataHandler, IDataDictionary data)
            : base(measNode, c_NumberOfMarkers, typeof(ExtendedDoubleParameterArray), typeof(ExtendedFrequencyParameterArray), MarkerTraceEnum.Trace1, dataHandler)
        {
            m_measNode = measNode;
            m_data = data;
            m_dataHandler = dataHandler;

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();

			// Initialize user defined stuff
			ConfigureComponent(dataHandler, data);

            // The base X and X-index arrays leave the SCPI table because ConnectScpi registers X
            // and X:POSition by hand through the 1-based handlers below.
            ScpiTable.Remove(m_markerXArray);
            ScpiTable.Remove(m_markerXIndexArray);
		}
        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Creates and configures every array held in this class's fields. Where Key or
		/// SaveRecallType is assigned twice, the later assignment is the one that stays.
		/// </summary>
		private void InitializeComponent()
		{
            m_markerAbsY = new MarkerYParameterArray();
            m_markerAbsY.Size = FreqScanMeasurement.MARKER_NUM;
            m_markerAbsY.Key = "MarkerY";

            for (int i = 0; i < FreqScanMeasurement.MARKER_NUM; i++)
            {
                m_markerAbsY[i].Key = "Marker " + (i + 1) + "Abs Y";
                m_markerAbsY[i].DisplayName = "Marker " + (i + 1);
                m_markerAbsY[i].FormatString = "{0:F3} dBm";
                m_markerAbsY[i].NanAllowed = true;
                m_markerAbsY[i].Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            }

            m_markerYScpiArray = new AmplitudeParameterArray();
            m_markerYScpiArray.Key = NameStrings.MarkerYScpi;
            m_markerYScpiArray.SaveRecallType = RecallType.DataOnly;
            m_markerYScpiArray.Size = c_NumberOfMarkers;

            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                m_markerYScpiArray[i].NanAllowed = true;
                m_markerYScpiArray[i].AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                m_markerYScpiArray[i].Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");

                m_markerYScpiArray[i].DisplayName = SoftpanelResources.RefValue;
                m_markerYScpiArray[i].Accuracy = AccuracyFactory.Fixed(10);
                m_markerYScpiArray[i].FormatString = "{0:A5} dBm";
                m_markerYScpiArray[i].AllowReentrantCalls = true;
                m_markerYScpiArray[i].Value = m_markerYScpiArray.DefaultValue = 0.0;
            }

            m_markerIntTraceArray = new IntParameterArray();
            m_markerIntTraceArray.CustomerVisible = true;
            m_markerIntTraceArray.DefaultValue = 1;
            m_markerIntTraceArray.DisabledErrorMessage = "";
            m_markerIntTraceArray.Key = "m_markerIntTraceArray";
            m_markerIntTraceArray.SaveRecallType = RecallType.DataOnly;
            m_markerIntTraceArray.Size = c_NumberOfMarkers;
            m_markerIntTraceArray.Key = NameStrings.MarkerIntTraceArray;
            m_markerIntTraceArray.SaveRecallType = RecallType.DataOnly;

            ScpiTable.Remove(m_markerTraceArray);
            SetScpiCommand(m_markerIntTraceArray, "CALCulate:" + m_measNode + ":MARKer<" + c_NumberOfMarkers.ToString() + ">:TRACe", false);
            
            for (int i = 0; i < m_markerIntTraceArray.Size; i++)
            {
                m_markerIntTraceArray[i].Key = i.ToString();
                m_markerIntTraceArray[i].DefaultValue = 1;
                m_markerIntTraceArray[i].MaxValue = FreqScanMeasurement.TRACE_NUM;
                m_markerIntTraceArray[i].MinValue = 1;
                m_markerIntTraceArray[i].StepProvider = new LinearSequenceProvider(1);
                m_markerIntTraceArray[i].RpgProvider = new LinearSequenceProvider(1);
            }

            m_markerXRbwArray = new ExtendedDoubleParameterArray(new DoubleParameterArrayQuery(m_dataHandler.GetMarkerXRbw));
            m_markerXRbwArray.Key = NameStrings.MarkerXRbw;
            m_markerXRbwArray.Size = c_NumberOfMarkers;
            m_markerXRbwArray.DefaultValue = 0.0;
            m_markerXRbwArray.SaveRecallType = RecallType.InstrumentStateSettings;

            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                m_markerXRbwArray[i].Key = i.ToString();
                m_markerXRbwArray[i].NanAllowed = true;
                m_markerXRbwArray[i].DefaultValue = double.NaN;
                m_markerXRbwArray[i].DefaultValue = double.NaN;
                m_markerXRbwArray[i].AllowReentrantCalls = true;
            }

            m_markerXRbwxArray = new ExtendedDoubleParameterArray(new DoubleParameterArrayQuery(m_dataHandler.GetMarkerXRbwx));
            m_markerXRbwxArray.Key = NameStrings.MarkerXRbwx;
            m_markerXRbwxArray.Size = c_NumberOfMarkers;
            m_markerXRbwxArray.DefaultValue = 0.0;
            m_markerXRbwxArray.SaveRecallType = RecallType.InstrumentStateSettings;

            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                m_markerXRbwxArray[i].Key = i.ToString();
                m_markerXRbwxArray[i].NanAllowed = true;
                m_markerXRbwxArray[i].DefaultValue = double.NaN;
                m_markerXRbwxArray[i].DefaultValue = double.NaN;
                m_markerXRbwxArray[i].AllowReentrantCalls = true;
            }

            m_markerXRbwType = new EnumParameter<EmcStandard>(false, null);
            m_markerXRbwType.Key = NameStrings.MarkerXRbwType;
            m_markerXRbwType.DefaultValue = EmcStandard.Res1MHz;
            m_markerXRbwType.SaveRecallType = RecallType.InstrumentStateSettings;

            m_markerXAttenArray = new RelativeAmplitudeParameterArray();
            m_markerXAttenArray.Size = c_NumberOfMarkers;
            m_markerXAttenArray.Key = NameStrings.MarkerXAtten;
            m_markerXAttenArray.SaveRecallType = RecallType.InstrumentStateSettings;

            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                m_markerXAttenArray[i].MinValue = Double.NegativeInfinity;
                m_markerXAttenArray[i].MaxValue = Double.PositiveInfinity;
                m_markerXAttenArray[i].NanAllowed = true;
                m_markerXAttenArray[i].DefaultValue = double.NaN;
                m_markerXAttenArray[i].Key = i.ToString();
                m_markerXAttenArray[i].FormatString = "{0:A5} dB";
            }

            m_markerXPreampModeArray = EnumParameterArray<PreampMode>.EasyCreateEnumParameterArray(PreampMode.Low, true);
            m_markerXPreampModeArray.Size = c_NumberOfMarkers;
            m_markerXPreampModeArray.Key = NameStrings.MarkerXPreampMode;
            m_markerXPreampModeArray.SaveRecallType = RecallType.InstrumentStateSettings;

            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                m_markerXPreampModeArray[i].Key = "";
                m_markerXPreampModeArray[i].Value = m_markerXPreampModeArray[i].DefaultValue = PreampMode.Low;
            }
        }

        /// <summary>
        /// Rebuilds part of the MARKer subtree. The built-in Y node is swapped for a query-only Y,
        /// and X gets a command, a query and a POSition child. The MARKer numeric suffix becomes
        /// the int index passed to each handler.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            ScpiNode markerNode = tree.FindNode(":CALCulate:" + m_measNode + ":MARKer");

            ScpiNode mrkYNode = markerNode.FindChild("Y");
            if (markerNode != null)
            {
                // Y is read only, it gets replaced by a query below
                markerNode.DeleteGrandchild(mrkYNode);
            }

            // This suffix element is shared by every command and query below, so the n in
            // MARKer<n> reaches the handlers as their 1-based index.
            NumericSuffixDataElement numMarkerElement = markerNode.NumericSuffix;

            DoubleDataElement element = new DoubleDataElement(0.0, AccuracyFactory.Fixed(20));
            DecimalNumericParameter decimalParam = new DecimalNumericParameter(element);

            // Y is not changable.  It's a query
            UIAdapters.QueryUIAction q = new UIAdapters.QueryUIAction(new double_Delegate_int(QueryScpiY), element, numMarkerElement);
            // A query with no input parameters. QueryScpiY's result is written to element and
            // formatted through decimalParam.
            ScpiQuery query = new ScpiQuery(null, q, decimalParam);

            markerNode.AddChild("Y", null, query);

            // X command setup for parsing inputed values
            FrequencyDataElement freqElement = new FrequencyDataElement(0.0, AccuracyFactory.Complex(12, 0));
            DecimalNumericParameter freqParam = new DecimalNumericParameter(freqElement);
            // The parsed frequency lands in freqElement, and InputMarkerX is then called with the
            // marker suffix and that value.
            UIAdapters.CommandUIAction cmd = new UIAdapters.CommandUIAction(new Delegate_int_double(InputMarkerX), null, numMarkerElement, freqElement);
            ScpiCommand xCommand = new ScpiCommand(new ScpiParameter[] { freqParam }, cmd);

            q = new UIAdapters.QueryUIAction(new double_Delegate_int(QueryMarkerX), freqElement, numMarkerElement);
            query = new ScpiQuery(null, q, freqParam);

            // X must be added here before FindChild("X") below can find it to attach POSition.
            markerNode.AddChild("X", xCommand, query);

            // POSition command setup for parsing inputed values
            DoubleDataElement element1 = new DoubleDataElement(0.0, AccuracyFactory.Fixed(20), 0, FreqScanMeasurement.MAX_TRACE_POINT);
            DecimalNumericParameter decimalParam1 = new DecimalNumericParameter(element1);
            cmd = new UIAdapters.CommandUIAction(new Delegate_int_double(InputMarkerXPosition), null, numMarkerElement, element1);
            xCommand = new ScpiCommand(new ScpiParameter[] { decimalParam1 }, cmd);

            q = new UIAdapters.QueryUIAction(new double_Delegate_int(QueryMarkerXPosition), element1, numMarkerElement);
            query = new ScpiQuery(null, q, decimalParam1);

            ScpiNode mrkXNode = markerNode.FindChild("X");
            mrkXNode.AddChild("POSition", xCommand, query);
        }

        /// <summary>
        /// 1 based index for the instrument control
        /// </summary>
        public void InputMarkerXPosition(int index, double val)
        {
             // Converts the 1-based SCPI marker number to the 0-based array index, so MARKer3
             // writes element 2.
             int markerNumIndex = index - 1;
             m_markerXIndexArray[markerNumIndex].Value = val;
        }

        /// <summary>
        /// 1 based index for the instrument control
        /// </summary>
        public double QueryMarkerXPosition(int index)
        {
            int markerNumIndex = index - 1;
            return (double)m_markerXIndexArray[markerNumIndex].Value;
        }

        /// <summary>
        /// 1 based index for the instrument control
        /// </summary>
        public void InputMarkerX(int index, double val)
        {
            int markerNumIndex = index - 1;
            m_markerXArray[markerNumIndex].Value = val;
        }

        /// <summary>
        /// 1 based index for the instrument control
        /// </summary>
        public double QueryMarkerX(int index)
        {
            int markerNumIndex = index - 1;
            return (double)m_markerXArray[markerNumIndex].Value;
        }

        /// <summary>
        /// 1 based index for the instrument control
        /// </summary>
        public double QueryScpiY(int index)
        {
            int markerNumIndex = index - 1;
            // The marker type chosen by the data handler decides how Y is reported. Trace markers
            // are converted to the Y axis unit, absolute markers return the raw Y value, and
            // fixed-frequency or any other type yields NaN.
            MarkerType markerType = m_dataHandler.GetMarkerType(markerNumIndex);

            switch (markerType)
            {
                case MarkerType.Trace:
                    {
                        IAmplitudeUnitParameter unitParam = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

                        // The raw Y is copied into the scratch parameter so that GetValue can
                        // express it in the unit currently chosen in "Y Axis Unit".
                        m_markerYScpiArray[markerNumIndex].Value = (double)m_markerYArray[markerNumIndex].Value;
                        return m_markerYScpiArray[markerNumIndex].GetValue(unitParam.Value);
                    }
                case MarkerType.Absolute:
                    {
                        return (double)m_markerYArray[markerNumIndex].Value;
                    }
                case MarkerType.FixedFrequency:
                    {
						return Double.NaN;
                    }
                default:
                    return Double.NaN; 
            }
        }
        #endregion

        #region Local Methods

        /// <summary>
        /// Gives each of the base class's X parameters its own knob and step providers, built with
        /// the 0-based marker index. It also sets a 12-digit accuracy, because X tracks trace point
        /// frequencies.
        /// </summary>
        private void ConfigureComponent(FreqScanMarkerDataHandler dataHandler, IDataDictionary data)
        {
			#region Initialization
			// Inits the custom type controls (like parameter arrays).
			// Requires parameter arrays're preconstructed in 
			// InititalizeComponent.

            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                // RPG Provider
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(i, dataHandler, data);
                // Step Provider
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(i, dataHandler, data);
                // Since x is a trace point, lets make the accuraccy more relaxed
                m_markerXArray[i].Accuracy = AccuracyFactory.Complex(12, 0); 
            }
			#endregion
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Knob provider for one marker's X. Each knob tick moves the marker by whole trace points. The
    /// marker is addressed by the 0-based index given at construction.
    /// </summary>
    [DesignerCategory("")]
    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {

        #region Parameter Definitions
        private int m_index;
        private IDataDictionary m_data;

        private FreqScanMarkerDataHandler m_markerDataHandler;
        #endregion

        #region Constructors
        public MarkerXRpgProvider(int index, FreqScanMarkerDataHandler markerDataHandler, IDataDictionary data)
        {
            m_index = index;
            m_data = data;
            m_markerDataHandler = markerDataHandler;
        }
        #endregion

        #region INumericStepProvider Members
        /// <summary>
        /// A NaN current value is returned unchanged. The marker type then picks the rule: a trace
        /// marker moves by point index, an absolute marker shifts by a frequency delta, and any
        /// other type returns NaN.
        /// </summary>
        public double GetNextValue(double curVal, int rawTicks)
        {
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            SAListParameter<double> freqList = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);

            if (m_markerDataHandler.GetMarkerType(m_index).Equals(MarkerType.Trace))
            {
                IDoubleParameterArray po = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");

                // adjust marker position to the next trace point
                if ((int)po[m_index].Value + rawTicks > 0 &&
                    (int)po[m_index].Value + rawTicks <= freqList.Value.Length - 1)
                {
                    // The new index is the stored MarkerXPosition plus the ticks. Sums above the
                    // last index clamp to the last point, and sums of 0 or below give the first
                    // point. For example, position 5 with -7 ticks gives -2, so the first
                    // frequency is returned.
                    return (double)freqList.Value[(int)po[m_index].Value + rawTicks];
                }
                else if ((int)po[m_index].Value + rawTicks > freqList.Value.Length - 1)
                {
                    return (double)freqList.Value[freqList.Value.Length - 1];
                }
                return (double)freqList.Value[0];
            }
            else if (m_markerDataHandler.GetMarkerType(m_index).Equals(MarkerType.Absolute))
            {
                int newAbsPosn;
                // -1 and -2 are special states reported by the data handler. Any other value is
                // taken as the marker's index into the trace frequency list.
                int curAbsPosn = m_markerDataHandler.GetMarkerAbsXArrayIndex(m_index);

                // Just used startup if it has never been absolute before
                if (curAbsPosn == -1)
                {
                    newAbsPosn = freqList.Value.Length - 1;
                    // The first time a marker becomes absolute, it is seeded with the last trace
                    // frequency and the current value is left as it is.
                    m_markerDataHandler.SetMarkerAbsXPosition(m_index, freqList.Value[freqList.Value.Length - 1], false);
                    return curVal;
                }
                // Or if the curr posn is startup
                else if (curAbsPosn == -2)
                {
                    // Just use the markers curr posn if we were just in the abos mode
                    newAbsPosn = 0;
                    // For -2, this marker is written back with its own stored frequency. The value
                    // is returned unchanged.
                    m_markerDataHandler.SetMarkerAbsXPosition(m_index, m_markerDataHandler.GetMarkerAbsXPosition(m_index), true);
                    return curVal;
                }

                // Otherwise, calculate the appropriate new position with rpg ticks
                newAbsPosn = curAbsPosn + rawTicks;

                // The target index is clamped to the list. For example, with frequencies [100,
                // 200, 300], index 1 and 5 ticks, 6 clamps to 2, so delta is 100 and curVal rises
                // by 100.
                if (newAbsPosn > freqList.Value.Length - 1)
                {
                    newAbsPosn = freqList.Value.Length - 1;
                }
                if (newAbsPosn < 0)
                {
                    newAbsPosn = 0;
                }

                double delta = freqList.Value[newAbsPosn] - freqList.Value[curAbsPosn];

                return curVal + delta;
            }

            // Marker types other than Trace and Absolute have no knob behaviour and yield NaN.
            return double.NaN;
        }
        #endregion
    }

    /// <summary>
    /// Step-key provider for one marker's X. Each step is a tenth of the trace span, and the target
    /// is then snapped to a trace point.
    /// </summary>
    [DesignerCategory("")]
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {

        #region Parameter Definitions
        private int m_index;
        private FreqScanMarkerDataHandler m_markerDataHandler;
        private IDataDictionary m_data;
        private IEnumParameter m_xScaleType;
        #endregion


        #region Constructors
        public MarkerXStepProvider(int index, FreqScanMarkerDataHandler markerDataHandler, IDataDictionary data)
        {
            m_data = data;
            m_index = index;
            m_markerDataHandler = markerDataHandler;
            // The scale type parameter is fetched once here and then read on every step.
            m_xScaleType = m_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType);
        }
        #endregion

        #region INumericStepProvider Members
        public double GetNextValue(double curVal, int stepCount)
        {
            if (double.IsNaN(curVal))
            {
                return curVal;
            }
            SAListParameter<double> freqList = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            double delta = 0.0d;
            double start = m_markerDataHandler.GetTraceXStartValue(m_index);
            double stop = m_markerDataHandler.GetTraceXStopValue(m_index);
            // When start equals stop, delta stays 0. On a log scale, delta is the ratio raised to
            // 0.1, so ten steps cover the span: 10 to 1000 gives 100^0.1, about 1.585. On a linear
            // scale, 0 to 1000 gives 100.
            if (start != stop)
            {
                if ((ScaleTypeEnum)m_xScaleType.Value == ScaleTypeEnum.Log)
                {
                    delta = Math.Pow((stop / start), 0.10);
                }
                else
                {
                    delta = (stop - start) / 10.0;
                }
            }
            // Math.Pow gives NaN for a negative ratio, for example when start and stop differ in
            // sign. In that case the value is returned unchanged.
            if (Double.IsNaN(delta))
            {
                return curVal;
            }

            if (m_markerDataHandler.GetMarkerType(m_index).Equals(MarkerType.Trace))
            {
                // adjust marker position to the next trace point
                if (stepCount < 0)
                {
                    if ((ScaleTypeEnum)m_xScaleType.Value == ScaleTypeEnum.Log)
                    {
                        // On a log scale the step divides or multiplies the frequency by delta. On
                        // a linear scale it subtracts or adds delta. A stepCount of 0 counts as a
                        // step to the right.
                        return GetNextPointToLeft(curVal / delta, freqList.Value);
                    }
                    else
                        return GetNextPointToLeft(curVal - delta, freqList.Value);
                }
                else
                {
                    if ((ScaleTypeEnum)m_xScaleType.Value == ScaleTypeEnum.Log)
                    {
                        return GetNextPointToRight(curVal * delta, freqList.Value);
                    }
                    else return GetNextPointToRight(curVal + delta, freqList.Value);
                }
            }
            else if (m_markerDataHandler.GetMarkerType(m_index).Equals(MarkerType.Absolute))
            {
                // Absolute markers step their stored absolute frequency. The snapped point minus
                // that frequency is then added to curVal, so the displayed value moves by the same
                // amount.
                double freq = m_markerDataHandler.GetMarkerAbsXPosition(m_index);

                // adjust marker position to the next step position
                if (stepCount < 0)
                {
                    if ((ScaleTypeEnum)m_xScaleType.Value == ScaleTypeEnum.Log)
                    {
                        return curVal + GetNextPointToLeft(freq / delta, freqList.Value) - freq;
                    }
                    else return curVal + GetNextPointToLeft(freq - delta, freqList.Value) - freq;
                }
                else
                {
                    if ((ScaleTypeEnum)m_xScaleType.Value == ScaleTypeEnum.Log)
                    {
                        return curVal + GetNextPointToRight(freq * delta, freqList.Value) - freq;
                    }
                    else return curVal + GetNextPointToRight(freq + delta, freqList.Value) - freq;
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Scans from index 0 for the first point at or above val. An exact match returns that
        /// point, otherwise the point before it is returned. With [100, 200, 300], 250 gives 200
        /// and 50 gives 100. A value above every point falls through to the first point.
        /// </summary>
        private double GetNextPointToLeft(double val, ListValue trace)
        {
            for (int i = 0; i < trace.Length; ++i)
            {
                if (val <= trace[i])
                {
                    if (val == trace[i]) return trace[i];
                    else if (i - 1 >= 0) return trace[i - 1];
                    else return trace[0];
                }
            }

            return trace[0];
        }

        /// <summary>
        /// Returns the first point at or above val, scanning from index 0, and the last point when
        /// val exceeds them all. With [100, 200, 300], 250 gives 300 and 350 gives 300.
        /// </summary>
        private double GetNextPointToRight(double val, ListValue trace)
        {
            for (int i = 0; i < trace.Length; ++i)
            {
                if (val <= trace[i])
                {
                    if (val == trace[i]) return trace[i];
                    else if (i <= trace.Length - 1) return trace[i];
                    else return trace[trace.Length - 1];
                }
            }

            return trace[trace.Length - 1];
        }
        #endregion
    }
}
