/*
 * Keeps the APD measurement's markers in step with its data dictionary. Initialization fetches the
 * unit, impedance, trace, marker-type and reference-level parameters, and sets display, step, knob
 * and range rules on each marker X value. A separate normal-marker X array, in amplitude units,
 * mirrors the absolute X position. The handlers that move a marker (switching it on, editing X or
 * X index, peak search) copy MarkerAbsXArray into that array. Edits to that array flow back into
 * MarkerXDataArray only for normal markers. SCPI queries read it and convert it from dBm to the
 * current Y axis unit.
 */
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    public class MarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        #region Public Constructors
        public MarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic) 
        {}
        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// InitializeEvents subscribes to m_markerXDataNormalArray, so it depends on this method
        /// having already fetched that parameter.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_amptdUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            m_traceXArray = _dataDictionary.SafeGet<IListParameter>(NameStrings.TraceXArray);
            m_traceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_xRefLevel = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.ApdRefLevel);
            m_markerTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerXDataNormalArray = _dataDictionary.SafeGet<IAmplitudeParameterArray>(NameStrings.MarkerXNormal);

            IDoubleParameterArray markerXDataArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            IDoubleParameterArray markerAbsXDataArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");

            // Assumes both marker arrays hold at least MARKER_NUM entries, since index i is used
            // without a bounds check.
            for (int i = 0; i < ApdMeasurement.MARKER_NUM; i++)
            {
                markerXDataArray[i].FormatString = "{0:F2}";
                markerXDataArray[i].FormattedValueSuffix = "dB";
                markerXDataArray[i].StepProvider = new MarkerXStepProvider(_dataDictionary);
                // The knob moves the X value in BUCKET_SIZE steps, with 160 ticks per full
                // revolution.
                markerXDataArray[i].RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(ApdMeasurement.BUCKET_SIZE);
                markerXDataArray[i].RpgTicksPerRevolution = 160;
                // The default equals the minimum, so a fresh absolute X starts at the lowest
                // allowed level.
                markerAbsXDataArray[i].DefaultValue = ApdMeasurement.MIN_DISTLEVEL;
                markerAbsXDataArray[i].MinValue = ApdMeasurement.MIN_DISTLEVEL;
                markerAbsXDataArray[i].MaxValue = ApdMeasurement.MAX_DISTLEVEL;
            }
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _eventConnectionManager.Add(m_markerXDataNormalArray, MarkerXNormalDataTouchedOrChanged);
            // Registering for both change and touch means re-entering the same value still pushes
            // it through to the marker X.
            _eventConnectionManager.AddToDataTouched(m_markerXDataNormalArray, MarkerXNormalDataTouchedOrChanged);
        }

        /// <summary>
        /// Probability threshold used to place a newly enabled marker on the trace.
        /// </summary>
        public static readonly double MARKER_DEF_PRBLTY = 0.1; 

        /// <summary>
        /// For Apd X Value Default is first point exceeding probablility.
        /// If no points found return start frequency/time.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            double result = _dataDictionary.SafeGet<IDoubleParameter>("Start Frequency").Value;
            int i = SelectedMarker.Value - 1;
            // Both the selected marker and the trace enum are one-based, so they are shifted to
            // index the zero-based arrays.
            int j = (int)m_markerTraceArray[i].Value - 1;

            // Scans a fixed 1024 points for the first one at or below the threshold. For example,
            // with trace values 0.9, 0.4 and 0.08, k becomes 2 and the result is trace X at index
            // 2.
            for (int k = 0; k < 1024; k++)
            {
                if (m_traceArray[j].Value[k] <= MARKER_DEF_PRBLTY)
                {
                    result = (double)m_traceXArray.Value[k];
                    break;
                }
            }

            return result;
        }


        protected override void MarkerStateValueChanged(object sender, System.EventArgs args)
        {
            base.MarkerStateValueChanged(sender, args);

            int index = MarkerStateDataArray.FindIndex(sender);

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index) == MarkerType.Normal)
                {
                    // Re-places the marker at the default position only when it is on and Normal,
                    // then mirrors the new absolute X into the normal array.
                    SetMarkerAbsXPosition(index, MarkerDefaultPosition(), true);
                    m_markerXDataNormalArray[index].Value = MarkerAbsXArray[index].Value;
                }
            }
        }

        protected override void MarkerXDataTouchedOrChanged(object sender, System.EventArgs e)
        {
            base.MarkerXDataTouchedOrChanged(sender, e);
            int index = MarkerXDataArray.FindIndex(sender);
            // Keeps the normal-marker array equal to the absolute X after the base class has moved
            // the marker.
            m_markerXDataNormalArray[index].Value = MarkerAbsXArray[index].Value;
        }

        protected override void MarkerXIndexDataTouchedOrChanged(object sender, System.EventArgs e)
        {
            base.MarkerXIndexDataTouchedOrChanged(sender, e);
            int index = MarkerXIndexDataArray.FindIndex(sender);
            m_markerXDataNormalArray[index].Value = MarkerAbsXArray[index].Value;
        }

        public override double GetMarkerScpiX(int index)
        {
            switch (GetMarkerType(index))
            {
                case MarkerType.Normal:
                    return YAxisConversion.ConvertFromDbm(m_markerXDataNormalArray[index].Value, m_amptdUnit, m_impedance);
                case MarkerType.ActiveFunction:
                    // The marker reference is one-based, hence the minus one. A marker at 5 dB
                    // referenced to a marker at 2 dB reports 3.
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(GetMarkerReference(index) - 1);
                default:
                    // Any other marker type has no X to report.
                    return double.NaN;
            }
        }

        public void PeakSearchMax(int mkr)
        {
            // mkr is one-based, as SCPI marker numbers are.
            int index = mkr - 1;
            if (GetMarkerType(index) != MarkerType.Normal)
            {
                m_markerTypeArray[index].Value = MarkerType.Normal;
            }
            // Peak search places the marker at the APD reference level rather than searching trace
            // data.
            SetMarkerAbsXPosition(index, m_xRefLevel.Value, true);
            m_markerXDataNormalArray[index].Value = MarkerAbsXArray[index].Value;
        }

        #region Event Handling Methods

        protected virtual void MarkerXNormalDataTouchedOrChanged(object sender, System.EventArgs args)
        {
            int index = m_markerXDataNormalArray.FindIndex(sender);
            // Changes made while the marker is not Normal are ignored, so they never move the
            // marker X.
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                MarkerXDataArray[index].Value = m_markerXDataNormalArray[index].Value;
            }
        }
        #endregion Event Handling Methods
        #endregion Protected Methods

        #region Private Fields

        private IAmplitudeUnitParameter m_amptdUnit;
        private IImpedanceParameter m_impedance;
        private IAmplitudeParameterArray m_markerXDataNormalArray;
        private IEnumParameterArray m_markerTypeArray;
        private SAListParameterArray<double> m_traceArray;
        private IListParameter m_traceXArray;
        private IEnumParameterArray m_markerTraceArray;
        private IAmplitudeParameter m_xRefLevel;
        #endregion Private Fields

    }
}
