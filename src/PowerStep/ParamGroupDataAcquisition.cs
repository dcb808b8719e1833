/*
 * Defines the power step measurement's data acquisition parameter group and a set of display
 * control identifiers. The constructor builds seven typed settings: an acquired point count, an
 * ADC dither flag, maximum, minimum and mean power, peak-to-mean and maximum phase. Each setting
 * gets its key from NameStringDataAcq, range limits where numeric, and a default and current
 * value. The fields are then exposed as read/write properties. NameStringDisplay holds static
 * string identifiers for the impedance control, X and Y axis scaling for the RF envelope and phase
 * error views, view type selection, and the view, trace, graph and metrics controls.
 */
using BriroDor.SmiTools;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// This class represents the DataAcquisition data group and its parameters associated with the power step measurement.
    /// </summary>
    public class ParamGroupDataAcq : DataGroup
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ParamGroupDataAcq()
            : base("DataAcqGroup")
        {
            // Settings are configured through interface casts. Only a lower bound of 0 is given
            // for the point count, and no upper bound is assigned here.
            m_acqPoints = new IntParameter();
            ((ISetting)m_acqPoints).Key = NameStringDataAcq.AcqPoints;
            ((INumericParameter<int>)m_acqPoints).MinValue = 0;
            ((IParameter<int>)m_acqPoints).DefaultValue = 0;
            ((IParameter<int>)m_acqPoints).Value = 0;

            m_adcDither = new BooleanParameter();
            ((ISetting)m_adcDither).Key = NameStringDataAcq.AdcDither;
            ((IParameter<bool>)m_adcDither).DefaultValue = false;
            ((IParameter<bool>)m_adcDither).Value = false;

            // For each amplitude setting, range limits are assigned before the default and current
            // value, and the value 0 lies inside the ±1e6 range.
            m_maxPwr = new AmplitudeParameter();
            ((ISetting)m_maxPwr).Key = NameStringDataAcq.MaxPwr;
            ((INumericParameter<double>)m_maxPwr).MinValue = -1e6;
            ((INumericParameter<double>)m_maxPwr).MaxValue = 1e6;
            ((IParameter<double>)m_maxPwr).DefaultValue = 0;
            ((IParameter<double>)m_maxPwr).Value = 0;

            m_minPwr = new AmplitudeParameter();
            ((ISetting)m_minPwr).Key = NameStringDataAcq.MinPwr;
            ((INumericParameter<double>)m_minPwr).MinValue = -1e6;
            ((INumericParameter<double>)m_minPwr).MaxValue = 1e6;
            ((IParameter<double>)m_minPwr).DefaultValue = 0;
            ((IParameter<double>)m_minPwr).Value = 0;

            m_meanPwr = new AmplitudeParameter();
            ((ISetting)m_meanPwr).Key = NameStringDataAcq.MeanPwr;
            ((INumericParameter<double>)m_meanPwr).MinValue = -1e6;
            ((INumericParameter<double>)m_meanPwr).MaxValue = 1e6;
            ((IParameter<double>)m_meanPwr).DefaultValue = 0;
            ((IParameter<double>)m_meanPwr).Value = 0;

            // Unlike the other power values, the lower bound is 0 rather than -1e6, because a peak
            // cannot fall below the mean.
            m_peakToMean = new AmplitudeParameter();
            ((ISetting)m_peakToMean).Key = NameStringDataAcq.PeakToMean;
            ((INumericParameter<double>)m_peakToMean).MinValue = 0;
            ((INumericParameter<double>)m_peakToMean).MaxValue = 1e6;
            ((IParameter<double>)m_peakToMean).DefaultValue = 0;
            ((IParameter<double>)m_peakToMean).Value = 0;

            // This is a plain DoubleParameter, not an amplitude. Its value is copied from
            // DefaultValue, which was just set to 0, so it starts at 0 like the others.
            m_maxPhase = new DoubleParameter();
            ((ISetting)m_maxPhase).Key = NameStringDataAcq.MaxPhase;
            ((INumericParameter<double>)m_maxPhase).MinValue = -1e6;
            ((INumericParameter<double>)m_maxPhase).MaxValue = 1e6;
            ((IParameter<double>)m_maxPhase).DefaultValue = 0;
            ((IParameter<double>)m_maxPhase).Value = ((IParameter<double>)m_maxPhase).DefaultValue;
        }

        /// <summary>
        /// The null initialisers are always replaced in the constructor. Only a property setter can
        /// later put null back.
        /// </summary>
        Keysight.SA.Data.IIntParameter m_acqPoints = null;          // Number of Acquired Raw Points
        Keysight.SA.Data.IBooleanParameter m_adcDither = null;      // ADC Dither
        Keysight.SA.Data.IAmplitudeParameter m_maxPwr = null;       // Max Pwr
        Keysight.SA.Data.IAmplitudeParameter m_minPwr = null;       // Min Pwr
        Keysight.SA.Data.IAmplitudeParameter m_meanPwr = null;      // Mean Pwr
        Keysight.SA.Data.IAmplitudeParameter m_peakToMean = null;   // Peak-to-Mean
        Keysight.SA.Data.IDoubleParameter m_maxPhase = null;        // Max Phase


        #region public properties
        /// <summary>
        /// The setter swaps the whole parameter object, not its value. A replacement keeps none of
        /// the key or limits set in the constructor, so it must be configured by the caller.
        /// </summary>
        public Keysight.SA.Data.IIntParameter AcqPoints
        {
            get { return m_acqPoints; }
            set { m_acqPoints = value; }
        }

        public Keysight.SA.Data.IBooleanParameter AdcDither
        {
            get { return m_adcDither; }
            set { m_adcDither = value; }
        }

        public Keysight.SA.Data.IAmplitudeParameter MaxPwr
        {
            get { return m_maxPwr; }
            set { m_maxPwr = value; }
        }

        public Keysight.SA.Data.IAmplitudeParameter MinPwr
        {
            get { return m_minPwr; }
            set { m_minPwr = value; }
        }

        public Keysight.SA.Data.IAmplitudeParameter MeanPwr
        {
            get { return m_meanPwr; }
            set { m_meanPwr = value; }
        }

        public Keysight.SA.Data.IAmplitudeParameter PeakToMean
        {
            get { return m_peakToMean; }
            set { m_peakToMean = value; }
        }

        public Keysight.SA.Data.IDoubleParameter MaxPhase
        {
            get { return m_maxPhase; }
            set { m_maxPhase = value; }
        }
        #endregion public properties
    }

    /// <summary>
    /// Display names of Controls
    /// </summary>
    public class NameStringDisplay
    {
        /// <summary>
        /// Every member is static, so an instance carries no state.
        /// </summary>
        public NameStringDisplay()
        {
        }

        /// <summary>
        /// Each string value is the identifier used for lookups. Where it differs from the field
        /// name, the string is what is matched.
        /// </summary>
        public static readonly string CommonImpedance = "CommonImpedance";

        /// <summary>
        /// The RF envelope and phase error views each get the same four X-axis settings (reference
        /// value, scale per division, reference position, auto scale), told apart by the suffix.
        /// </summary>
        public static readonly string XRefValue_RFEnv = "XRefValue_RFEnv";
        public static readonly string XScalePerDiv_RFEnv = "XScalePerDiv_RFEnv";
        public static readonly string XRefPosition_RFEnv = "XRefPosition_RFEnv";
        public static readonly string XAutoScale_RFEnv = "XAutoScale_RFEnv";
        
        /// <summary>
        /// These are the Y-axis counterparts of the four X-axis settings, again suffixed per view.
        /// </summary>
        public static readonly string YRefValue_RFEnv = "YRefValue_RFEnv";
        public static readonly string YScalePerDiv_RFEnv = "YScalePerDiv_RFEnv";
        public static readonly string YRefPosition_RFEnv = "YRefPosition_RFEnv";
        public static readonly string YAutoScale_RFEnv = "YAutoScale_RFEnv";

        public static readonly string XRefValue_PhaseErr = "XRefValue_PhaseErr";
        public static readonly string XScalePerDiv_PhaseErr = "XScalePerDiv_PhaseErr";
        public static readonly string XRefPosition_PhaseErr = "XRefPosition_PhaseErr";
        public static readonly string XAutoScale_PhaseErr = "XAutoScale_PhaseErr";

        public static readonly string YRefValue_PhaseErr = "YRefValue_PhaseErr";
        public static readonly string YScalePerDiv_PhaseErr = "YScalePerDiv_PhaseErr";
        public static readonly string YRefPosition_PhaseErr = "YRefPosition_PhaseErr";
        public static readonly string YAutoScale_PhaseErr = "YAutoScale_PhaseErr";

        public static readonly string ViewType = "ViewType";
        public static readonly string ViewTypeNum = "ViewTypeNum";

        /// <summary>
        /// The string value "ViewContainer" differs from the field name.
        /// </summary>
        public static readonly string PowerStepViewContainer = "ViewContainer";

        public static readonly string RFEnvelopeView = "RFEnvelopeView";
        /// <summary>
        /// This trace control maps to "RFEnvelopeGraphControl", not to the field name. The phase
        /// error trace control keeps its name unchanged.
        /// </summary>
        public static readonly string RFEnvelopeTraceControl = "RFEnvelopeGraphControl";
        public static readonly string RFEnvelopeMetricsControl = "RFEnvelopeMetricsControl";
        public static readonly string RFEnvelopeGraph = "RFEnvelopeGraph";
        public static readonly string RFEnvelopeMetrics = "RFEnvelopeMetrics";

        /// <summary>
        /// The identifier is the shortened "PhaseErrView", while the field is PhaseErrorView.
        /// </summary>
        public static readonly string PhaseErrorView = "PhaseErrView";
        public static readonly string PhaseErrTraceControl = "PhaseErrTraceControl";
        public static readonly string PhaseErrMetricsControl = "PhaseErrMetricsControl";
        public static readonly string PhaseErrGraph = "PhaseErrGraph";
        public static readonly string PhaseErrMetrics = "PhaseErrMetrics";
    }
}
