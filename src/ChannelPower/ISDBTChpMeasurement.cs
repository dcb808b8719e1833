/*
 * Extends a channel power measurement with a shoulder-attenuation analysis and a second set of
 * sweep settings for the ISDBT measurement mode. Initialize registers state factories and per-view
 * defaults, builds the NaN-initialized result parameters, and hooks the view-change handler;
 * BindModeSetupDataObjectsForEachMode binds the radio-standard and segment-count parameters only
 * in ISDBT mode. Switching views saves the live sweep settings into one set of per-view copies and
 * loads the other. Each result pass in the shoulder view scans the spectrum trace for the
 * in-channel peak and the two shoulder peaks, then fills the result parameters.
 * UpdateMeasReadFetchData serves these results, and the trace slices outside the channel baseline,
 * to SCPI read and fetch queries by index.
 */
#region
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Serialize;
using Agilent.Common.MemoryManager;
#endregion

namespace BriroDor.Measurements.ChannelPower
{
    using TraceType = BriroDor.Types.TraceType;
    /// <summary>
    /// Channel power measurement that adds shoulder attenuation results and keeps separate sweep
    /// settings for the RF spectrum view and the shoulder attenuation view, switching between them
    /// when the current view changes.
    /// </summary>
    public class ISDBTChpMeasurement : ChpMeasurement
    {
        #region member var
        //Redundancy
        private const double REDUNDANCY_ISDBT_SHOULDERATTEN = 500e3;//500 kHZ

        /// <summary>
        /// Bound in BindModeSetupDataObjectsForEachMode and set to null whenever the mode is not
        /// ISDBT; the handlers below test the mode before they read it.
        /// </summary>
        private IEnumParameter m_ISDBTRadioStandard;
        /// <summary>
        /// Segment count, bound and cleared together with the radio standard. Only the ISDBTsb
        /// branch of RadioStandard_ValueChanged reads it.
        /// </summary>
        private IIntParameter m_ISDBTSegNumber;
        /// <summary>
        /// Selects RF spectrum or shoulder attenuation. Its ValueChanged event drives the settings
        /// swap in ISDBTCurrentView_ValueChanged, and its value gates both the shoulder calculation
        /// and fetch indices 3 to 5.
        /// </summary>
        private IEnumParameter m_ISDBTCurrentView;
        /// <summary>
        /// Channel width used to find the in-channel points and the edge-line points.
        /// RadioStandard_ValueChanged sets it to 6e6 for ISDBT and to 1e6 for ISDBTsb with 1 or 3
        /// segments.
        /// </summary>
        private IFrequencyParameter m_ISDBTUsefulSignalBW;

        /// <summary>
        /// Shoulder offset nearer the carrier, measured from the center frequency. The calculation
        /// uses it for both the lower and the upper shoulder. Default 3.3e6, set in Initialize.
        /// </summary>
        private IFrequencyParameter m_ISDBTShoulderOffsetStartFreq;
        /// <summary>
        /// Shoulder offset farther from the carrier, default 3.5e6. Together with the start offset
        /// it bounds the band searched on each side for the shoulder peak.
        /// </summary>
        private IFrequencyParameter m_ISDBTShoulderOffsetStopFreq;

        /// <summary>
        /// Holds, in element 0, the trace points from index 0 up to the lower baseline point. Fetch
        /// index 4 returns it in the shoulder view. The array is sized to 1 in Initialize and is
        /// always saved and recalled.
        /// </summary>
        private SAListParameterArray<float> m_ISDBTLeftShoulderTraceDataObjects;    //Save data for left view in Spectrum View
        /// <summary>
        /// Holds, in element 0, the trace points from the upper baseline point to the last point.
        /// Fetch index 5 returns it in the shoulder view.
        /// </summary>
        private SAListParameterArray<float> m_ISDBTRightShoulderTraceDataObjects;    //Save data for right view in Spectrum View

        /// <summary>
        /// The smaller of the lower and upper attenuation, chosen in
        /// CalculateShoulderAttenuationForISDBT. Fetch index 3 reports it first.
        /// </summary>
        private IDoubleParameter m_overallShouAttenResult;
        /// <summary>
        /// In-channel peak level minus lower shoulder peak level, in the same units as the trace.
        /// </summary>
        private IDoubleParameter m_lowerShouAttenResult;
        /// <summary>
        /// In-channel peak level minus upper shoulder peak level.
        /// </summary>
        private IDoubleParameter m_upperShouAttenResult;

        /// <summary>
        /// Highest trace level found in the lower shoulder band. It is formatted in dBm, rebound to
        /// the Y-axis unit in MappingYAxisUnitParam, and converted from dBm when fetched.
        /// </summary>
        private IAmplitudeParameter m_lowerMaxShouPowerResult;
        /// <summary>
        /// Frequency of the lower shoulder peak, rebuilt from its point index as centerFreq -
        /// stepFreq * (oneHalfSpan - index).
        /// </summary>
        private IDoubleParameter m_lowerMaxShouFreqResult;
        /// <summary>
        /// Highest trace level found in the upper shoulder band, handled like the lower one.
        /// </summary>
        private IAmplitudeParameter m_upperMaxShouPowerResult;
        /// <summary>
        /// Frequency of the upper shoulder peak, centerFreq + stepFreq * (index - oneHalfSpan).
        /// </summary>
        private IDoubleParameter m_upperMaxShouFreqResult;

        /// <summary>
        /// Edge-line endpoints: frequency at centerFreq ± (signalBW / 2 - 500 kHz), with the
        /// in-channel peak level as power on both sides.
        /// </summary>
        private IDoubleParameter m_lowerEdgeFreqResult;
        private IDoubleParameter m_lowerEdgePowerResult;
        private IDoubleParameter m_upperEdgeFreqResult;
        private IDoubleParameter m_upperEdgePowerResult;

        /// <summary>
        /// Three points (begin, mid, end) of a horizontal line over the lower shoulder band, drawn
        /// at the lower shoulder peak level; begin is the far offset, end the near one.
        /// </summary>
        private IDoubleParameter m_lowerParallelLineBeginFreq;
        private IDoubleParameter m_lowerParallelLineBeginPower;
        private IDoubleParameter m_lowerParallelLineEndFreq;
        private IDoubleParameter m_lowerParallelLineEndPower;
        private IDoubleParameter m_lowerParallelLineMidFreq;
        private IDoubleParameter m_lowerParallelLineMidPower;

        /// <summary>
        /// Upper shoulder line points, ordered from the near offset to the far offset and drawn at
        /// the upper shoulder peak level.
        /// </summary>
        private IDoubleParameter m_upperParallelLineBeginFreq;
        private IDoubleParameter m_upperParallelLineBeginPower;
        private IDoubleParameter m_upperParallelLineEndFreq;
        private IDoubleParameter m_upperParallelLineEndPower;
        private IDoubleParameter m_upperParallelLineMidFreq;
        private IDoubleParameter m_upperParallelLineMidPower;

        /// <summary>
        /// Created in Initialize after base.Initialize and handed to the marker state factory. It
        /// is null until Initialize has run.
        /// </summary>
        private ISDBTChpMarkerDataHandler m_markerDataHandler;
        public ISDBTChpMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Working buffers for the trace slices outside the baseline. PrepareResources allocates
        /// them for the largest sweep-point count and resizes them to zero, and every shoulder
        /// calculation resizes them to the slice length before it copies the slice in.
        /// </summary>
        private ArraySegmentEx<float> m_lowerSpecArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_upperSpecArraySegment = new ArraySegmentEx<float>();

        /// <summary>
        /// Registered in the constructor under DataContainerType.FilterDatas; it is built with this
        /// measurement's data dictionary and the application's SCPI name.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;        
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the read/fetch handler with UpdateMeasReadFetchData as the callback that supplies
        /// each query index's values, then registers the channel plan serializer.
        /// </summary>
        public ISDBTChpMeasurement(BriroDor.Application.IApplication parent,
                                   Xsa.Measurement.Core.IMeasConfig measConfig,
                                   BriroDor.Measurements.MeasMode measMode)
            :
            base(parent, measConfig, measMode)
        {
            // Every read or fetch index is answered through the UpdateMeasReadFetchData override
            // below.
            _measReadFetch = new MeasReadFetch(this.ScpiName, 6, false,
                new MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));
            // The data dictionary is cast to the concrete Keysight.SA.Data.DataDictionary that the
            // serializer constructor takes.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            // base.DataSerializers receives this serializer under its own container type, separate
            // from the measurement-results serializer that ConstructMeasResults adds.
            base.DataSerializers.Add(DataContainerType.FilterDatas, m_ChanPlanSerializer);
        }

        #endregion

        #region methods
        /// <summary>
        /// Registers a result serializer that writes these setting keys with the results: the
        /// common sweep, filter and unit settings, plus the two shoulder offsets and the current
        /// view.
        /// </summary>
        protected override void ConstructMeasResults()
        {
            // Order and membership of this array set which settings go out with the results; the
            // last three keys are specific to this measurement.
            string[] keys = new string[]{
                        ParamKeys.CENTER_FREQUENCY,
                        ParamKeys.SPAN,
                        ParamKeys.INTERNAL_PREAMP,
                        ParamKeys.INTERNAL_PREAMP_BAND,
                        ParamKeys.SPECTRUMDETECTOR,
                        ParamKeys.TRACETYPE,
                        ParamKeys.RESBW,
                        ParamKeys.RESBWSHAPE,
                        ParamKeys.VIDEOBW,
                        ParamKeys.AVERAGENUM,
                        ParamKeys.AVERAGE_STATE,
                        ParamKeys.AVERAGE_MODE,
                        ParamKeys.INTEG_BW,
                        ParamKeys.IFGAINAUTO,
                        ParamKeys.IFGAIN,
                        ParamKeys.RRCFILTERONOFF,
                        ParamKeys.RRCFILTERBW,
                        ParamKeys.RRCFILTERALPHA,
                        ParamKeys.PSD_UNIT,
                        ParamKeys.TRIGGERSOURCE,
                        ParamKeys.DIGITALSWEEPTIME,
                        ParamKeys.SWEEPTIMEAUTOMAN,
                        ParamKeys.RULE_OF_AUTOSWEEPTIME,
                        ParamKeys.DIGITALSWEEPPOINTS,
                        ParamKeys.YSCALEUNIT,
                        ParamKeys.IMPEDANCE_OHM,
                        CHPConstants.SHOULDEROFFSETSTARTFREQUENCYKEY,
                        CHPConstants.SHOULDEROFFSETSTOPFREQUENCYKEY,
                        CHPConstants.ISDBTCURRENTVIEW
                        };

            // Shares the measurement's SyncRoot, so serialization is serialized with other users
            // of that lock; the "CHP" string is passed through to the serializer.
            ISDBTChpMeasResultSerializer measResultSerializer = new ISDBTChpMeasResultSerializer(SyncRoot, keys, (Keysight.SA.Data.DataDictionary)DataDictionary,
                                                                                              ParentApplication.ApplicationInfo.ScpiName, "CHP");
            // Stored under MeasurementResults, next to the FilterDatas serializer added by the
            // constructor.
            this.DataSerializers.Add(DataContainerType.MeasurementResults, measResultSerializer);
        }

        /// <summary>
        /// Order matters here: state factories and per-view defaults come first, result parameters
        /// are created before base.Initialize, parameter lookups and SCPI bindings follow it, and
        /// the marker handler is built last and then initialized.
        /// </summary>
        protected override void Initialize()
        {
            //Initialize StateFactoryManager

            StateFactoryManager stateFactoryMgr = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Each factory is added with true; the DVB common, DVB channel power common, and
            // ISDBT-specific factories are added in that order before the per-view defaults are
            // set on the parameters they provide.
            stateFactoryMgr.Add(new DVBCommonStateFactory(DataDictionary), true);
            stateFactoryMgr.Add(new DVBChpCommonStateFactory(), true);
            stateFactoryMgr.Add(new ISDBTChpStateFactory(MeasMode.ISDBT), true);

            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSPECVIEW)).DefaultValue = 10e6;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSPECVIEW)).DefaultValue = Detector.Average;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSPECVIEW)).DefaultValue = false;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSPECVIEW)).DefaultValue = TraceType.Clear_Write;
            ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSPECVIEW)).DefaultValue = 2001;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSPECVIEW)).DefaultValue = 30E3;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSPECVIEW)).DefaultValue = false;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSPECVIEW)).DefaultValue = 300e3;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSPECVIEW)).DefaultValue = true;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSPECVIEW)).DefaultValue = 5.6e6;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSPECVIEW)).DefaultValue = false;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSPECVIEW)).DefaultValue = 5.6e6;
            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSPECVIEW)).DefaultValue = 0.22;

            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSHOUVIEW)).DefaultValue = 10e6;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSHOUVIEW)).DefaultValue = Detector.Sample;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSHOUVIEW)).DefaultValue = false;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSHOUVIEW)).DefaultValue = TraceType.Max_Hold;
            ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSHOUVIEW)).DefaultValue = 4001;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSHOUVIEW)).DefaultValue = 10E3;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSHOUVIEW)).DefaultValue = false;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSHOUVIEW)).DefaultValue = 1000;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSHOUVIEW)).DefaultValue = false;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSHOUVIEW)).DefaultValue = 5.6e6;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSHOUVIEW)).DefaultValue = false;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSHOUVIEW)).DefaultValue = 5.6e6;
            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSHOUVIEW)).DefaultValue = 0.22;

            // Creates the result parameters and the two shoulder trace arrays. The arrays must
            // exist before their Size is set to 1 further down, and the parameters must exist
            // before base.Initialize runs.
            CreateNewStateFactories();

            // After the base initialization the detector default is overridden to Average and
            // applied at once, so the live value matches the new default.
            base.Initialize();
            ((IDataObject)m_DetectorType).DefaultValue = Detector.Average;
            ((IDataObject)m_DetectorType).Value = ((IDataObject)m_DetectorType).DefaultValue;

            // Both offset parameters come from the dictionary with SafeGet; they are then given
            // SCPI command and query bindings and defaults of 3.3 MHz and 3.5 MHz.
            this.m_ISDBTShoulderOffsetStartFreq = this.DataDictionary.SafeGet<IFrequencyParameter>(CHPConstants.SHOULDEROFFSETSTARTFREQUENCYKEY);
            this.m_ISDBTShoulderOffsetStopFreq = this.DataDictionary.SafeGet<IFrequencyParameter>(CHPConstants.SHOULDEROFFSETSTOPFREQUENCYKEY);

            // The same SCPI name serves as both the setter command and the query for the start
            // offset.
            ScpiExtender.SetScpiCommand(m_ISDBTShoulderOffsetStartFreq, CHPConstants.SHOULDEROFFSETSTARTFREQ);
            ScpiExtender.SetScpiQuery(m_ISDBTShoulderOffsetStartFreq, CHPConstants.SHOULDEROFFSETSTARTFREQ);
            ((IParameter<double>)m_ISDBTShoulderOffsetStartFreq).DefaultValue = 3.3e6;
            ((IParameter<double>)m_ISDBTShoulderOffsetStartFreq).Value = ((IParameter<double>)m_ISDBTShoulderOffsetStartFreq).DefaultValue;

            // The stop offset gets its own command and query name. Its default, 3.5e6, sits above
            // the start default of 3.3e6.
            ScpiExtender.SetScpiCommand(m_ISDBTShoulderOffsetStopFreq, CHPConstants.SHOULDEROFFSETSTOPFREQ);
            ScpiExtender.SetScpiQuery(m_ISDBTShoulderOffsetStopFreq, CHPConstants.SHOULDEROFFSETSTOPFREQ);
            ((IParameter<double>)m_ISDBTShoulderOffsetStopFreq).DefaultValue = 3.5e6;
            ((IParameter<double>)m_ISDBTShoulderOffsetStopFreq).Value = ((IParameter<double>)m_ISDBTShoulderOffsetStopFreq).DefaultValue;

            // The view handler is attached once, here. It swaps sweep settings on every view
            // change but returns at once outside ISDBT mode.
            this.m_ISDBTCurrentView = this.DataDictionary.SafeGet<IEnumParameter>(CHPConstants.ISDBTCURRENTVIEW);
            ((IDataObject)m_ISDBTCurrentView).ValueChanged += new EventHandler(ISDBTCurrentView_ValueChanged);
            
            // The useful bandwidth is looked up but not set here; RadioStandard_ValueChanged
            // assigns its value per standard.
            this.m_ISDBTUsefulSignalBW = this.DataDictionary.SafeGet<IFrequencyParameter>(CHPConstants.ISDBTUSEFULSIGBW);

            ((ParameterArray)m_ISDBTLeftShoulderTraceDataObjects).Size = 1;
            ((ParameterArray)m_ISDBTRightShoulderTraceDataObjects).Size = 1;

            // MARKER_NUM sets the marker count for both the handler and the marker state factory,
            // so the two agree.
            m_markerDataHandler = new ISDBTChpMarkerDataHandler(
                MeasMode.ISDBT,
                BriroDor.Measurements.ChannelPower.ISDBTChpMarkerDataHandler.MARKER_NUM,
                this.DataDictionary);

            // The marker state factory is registered on the same manager as the earlier factories,
            // after the marker handler it wraps exists.
            stateFactoryMgr.Add(new ISDBTChpMarkerParamsStateFactory(this, ISDBTChpMarkerDataHandler.MARKER_NUM,
                this.m_markerDataHandler,this.ScpiName, DataDictionary), true);

            //Init marker data handler
            m_markerDataHandler.Initialize();
        }

        /// <summary>
        /// Binds the radio standard and segment count only in ISDBT mode, then subscribes
        /// RadioStandard_ValueChanged to both, so a change to the segment count also reapplies the
        /// standard's presets.
        /// </summary>
        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // The base binding runs first, so m_measMode holds the mode being bound when it is
            // tested below.
            base.BindModeSetupDataObjectsForEachMode();

            //Bind ISDBT Mode Param
            if (MeasMode.ISDBT == (MeasMode)((IDataObject)m_measMode).Value)
            {
                // In ISDBT mode both parameters come from the dictionary under the CHPConstants
                // keys.
                this.m_ISDBTRadioStandard = this.DataDictionary.SafeGet<IEnumParameter>(CHPConstants.ISDBTRADIOSTANDARD);
                this.m_ISDBTSegNumber = this.DataDictionary.SafeGet<IIntParameter>(CHPConstants.ISDBTSEGNUMBER);
            }
            else
            {
                // Outside ISDBT mode both fields are cleared. RadioStandard_ValueChanged and the
                // null checks below depend on this.
                this.m_ISDBTRadioStandard = null;
                this.m_ISDBTSegNumber = null;
            }

            // Subscription is skipped when the field was cleared above.
            if (null != m_ISDBTRadioStandard)
            {
                ((IDataObject)m_ISDBTRadioStandard).ValueChanged += new EventHandler(RadioStandard_ValueChanged);
            }
            // The segment count uses the same handler as the radio standard, because the ISDBTsb
            // presets depend on the segment count.
            if (null != m_ISDBTSegNumber)
            {
                ((IDataObject)m_ISDBTSegNumber).ValueChanged += new EventHandler(RadioStandard_ValueChanged);
            }
        }

        //Dynamically add result and state factory
        private void CreateNewStateFactories()
        {
            //Create new parameters
            m_overallShouAttenResult = new DoubleParameter();
            ((ISetting)m_overallShouAttenResult).Key = CHPConstants.OVERALLISDBTSHOUALLATENRESULT;
            ((ISetting)m_overallShouAttenResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_overallShouAttenResult).NanAllowed = true;
            ((IParameter<double>)m_overallShouAttenResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_overallShouAttenResult).Value = ((IParameter<double>)m_overallShouAttenResult).DefaultValue;

            // Every result parameter built here follows one pattern: a dictionary key,
            // SaveRecallType.Never so results are not stored with a saved state, NanAllowed, and a
            // NaN default applied as the value, so a result reads NaN until a shoulder calculation
            // writes it.
            m_lowerShouAttenResult = new DoubleParameter();
            ((ISetting)m_lowerShouAttenResult).Key = CHPConstants.LOWERSHOUALLATENRESULT;
            ((ISetting)m_lowerShouAttenResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerShouAttenResult).NanAllowed = true;
            ((IParameter<double>)m_lowerShouAttenResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerShouAttenResult).Value = ((IParameter<double>)m_lowerShouAttenResult).DefaultValue;

            m_upperShouAttenResult = new DoubleParameter();
            ((ISetting)m_upperShouAttenResult).Key = CHPConstants.UPPERSHOUALLATENRESULT;
            ((ISetting)m_upperShouAttenResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperShouAttenResult).NanAllowed = true;
            ((IParameter<double>)m_upperShouAttenResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperShouAttenResult).Value = ((IParameter<double>)m_upperShouAttenResult).DefaultValue;

            // Amplitude results also get a two-decimal dBm format string; MappingYAxisUnitParam
            // later binds them to the Y-axis unit and impedance.
            m_lowerMaxShouPowerResult = new AmplitudeParameter();
            ((ISetting)m_lowerMaxShouPowerResult).Key = CHPConstants.LOWERMAXSHOUPOWERRESULT;
            ((ISetting)m_lowerMaxShouPowerResult).SaveRecallType = SaveRecallType.Never;
            ((IDataObject)m_lowerMaxShouPowerResult).FormatString = "{0:F2}dBm";
            ((IFloatingPointParameter<double>)m_lowerMaxShouPowerResult).NanAllowed = true;
            ((IParameter<double>)m_lowerMaxShouPowerResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerMaxShouPowerResult).Value = ((IParameter<double>)m_lowerMaxShouPowerResult).DefaultValue;

            // Frequencies of the shoulder peaks are plain doubles with no unit binding, so fetch
            // index 3 reports them unconverted.
            m_lowerMaxShouFreqResult = new DoubleParameter();
            ((ISetting)m_lowerMaxShouFreqResult).Key = CHPConstants.LOWERMAXSHOUFREQRESULT;
            ((ISetting)m_lowerMaxShouFreqResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerMaxShouFreqResult).NanAllowed = true;
            ((IParameter<double>)m_lowerMaxShouFreqResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerMaxShouFreqResult).Value = ((IParameter<double>)m_lowerMaxShouFreqResult).DefaultValue;

            m_upperMaxShouPowerResult = new AmplitudeParameter();
            ((ISetting)m_upperMaxShouPowerResult).Key = CHPConstants.UPPERMAXSHOUPOWERRESULT;
            ((ISetting)m_upperMaxShouPowerResult).SaveRecallType = SaveRecallType.Never;
            ((IDataObject)m_upperMaxShouPowerResult).FormatString = "{0:F2}dBm";
            ((IFloatingPointParameter<double>)m_upperMaxShouPowerResult).NanAllowed = true;
            ((IParameter<double>)m_upperMaxShouPowerResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperMaxShouPowerResult).Value = ((IParameter<double>)m_upperMaxShouPowerResult).DefaultValue;
 
            m_upperMaxShouFreqResult = new DoubleParameter();
            ((ISetting)m_upperMaxShouFreqResult).Key = CHPConstants.UPPERMAXSHOUFREQRESULT;
            ((ISetting)m_upperMaxShouFreqResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperMaxShouFreqResult).NanAllowed = true;
            ((IParameter<double>)m_upperMaxShouFreqResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperMaxShouFreqResult).Value = ((IParameter<double>)m_upperMaxShouFreqResult).DefaultValue;

            // Edge power and frequency results are plain doubles; they carry the in-channel peak
            // level and the baseline frequencies.
            m_lowerEdgePowerResult = new DoubleParameter();
            ((ISetting)m_lowerEdgePowerResult).Key = CHPConstants.LOWEREDGEPOWERRESULT;
            ((ISetting)m_lowerEdgePowerResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerEdgePowerResult).NanAllowed = true;
            ((IParameter<double>)m_lowerEdgePowerResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerEdgePowerResult).Value = ((IParameter<double>)m_lowerEdgePowerResult).DefaultValue;

            m_lowerEdgeFreqResult = new DoubleParameter();
            ((ISetting)m_lowerEdgeFreqResult).Key = CHPConstants.LOWEREDGEFREQRESULT;
            ((ISetting)m_lowerEdgeFreqResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerEdgeFreqResult).NanAllowed = true;
            ((IParameter<double>)m_lowerEdgeFreqResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerEdgeFreqResult).Value = ((IParameter<double>)m_lowerEdgeFreqResult).DefaultValue;

            m_upperEdgePowerResult = new DoubleParameter();
            ((ISetting)m_upperEdgePowerResult).Key = CHPConstants.UPPEREDGEPOWERRESULT;
            ((ISetting)m_upperEdgePowerResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperEdgePowerResult).NanAllowed = true;
            ((IParameter<double>)m_upperEdgePowerResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperEdgePowerResult).Value = ((IParameter<double>)m_upperEdgePowerResult).DefaultValue;

            m_upperEdgeFreqResult = new DoubleParameter();
            ((ISetting)m_upperEdgeFreqResult).Key = CHPConstants.UPPEREDGEFREQRESULT;
            ((ISetting)m_upperEdgeFreqResult).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperEdgeFreqResult).NanAllowed = true;
            ((IParameter<double>)m_upperEdgeFreqResult).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperEdgeFreqResult).Value = ((IParameter<double>)m_upperEdgeFreqResult).DefaultValue;

            // Parallel-line results are display points for the shoulder lines; fetch index 3 does
            // not report them.
            m_lowerParallelLineBeginPower = new DoubleParameter();
            ((ISetting)m_lowerParallelLineBeginPower).Key = CHPConstants.LOWERPARALLELLINEBEGINPOWER;
            ((ISetting)m_lowerParallelLineBeginPower).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerParallelLineBeginPower).NanAllowed = true;
            ((IParameter<double>)m_lowerParallelLineBeginPower).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerParallelLineBeginPower).Value = ((IParameter<double>)m_lowerParallelLineBeginPower).DefaultValue;

            m_lowerParallelLineBeginFreq = new DoubleParameter();
            ((ISetting)m_lowerParallelLineBeginFreq).Key = CHPConstants.LOWERPARALLELLINEBEGINFREQ;
            ((ISetting)m_lowerParallelLineBeginFreq).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerParallelLineBeginFreq).NanAllowed = true;
            ((IParameter<double>)m_lowerParallelLineBeginFreq).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerParallelLineBeginFreq).Value = ((IParameter<double>)m_lowerParallelLineBeginFreq).DefaultValue;

            m_lowerParallelLineEndPower = new DoubleParameter();
            ((ISetting)m_lowerParallelLineEndPower).Key = CHPConstants.LOWERPARALLELLINEENDPOWER;
            ((ISetting)m_lowerParallelLineEndPower).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerParallelLineEndPower).NanAllowed = true;
            ((IParameter<double>)m_lowerParallelLineEndPower).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerParallelLineEndPower).Value = ((IParameter<double>)m_lowerParallelLineEndPower).DefaultValue;

            m_lowerParallelLineEndFreq = new DoubleParameter();
            ((ISetting)m_lowerParallelLineEndFreq).Key = CHPConstants.LOWERPARALLELLINEENDFREQ;
            ((ISetting)m_lowerParallelLineEndFreq).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerParallelLineEndFreq).NanAllowed = true;
            ((IParameter<double>)m_lowerParallelLineEndFreq).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerParallelLineEndFreq).Value = ((IParameter<double>)m_lowerParallelLineEndFreq).DefaultValue;

            m_lowerParallelLineMidPower = new DoubleParameter();
            ((ISetting)m_lowerParallelLineMidPower).Key = CHPConstants.LOWERPARALLELLINEMIDPOWER;
            ((ISetting)m_lowerParallelLineMidPower).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerParallelLineMidPower).NanAllowed = true;
            ((IParameter<double>)m_lowerParallelLineMidPower).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerParallelLineMidPower).Value = ((IParameter<double>)m_lowerParallelLineMidPower).DefaultValue;

            m_lowerParallelLineMidFreq = new DoubleParameter();
            ((ISetting)m_lowerParallelLineMidFreq).Key = CHPConstants.LOWERPARALLELLINEMIDFREQ;
            ((ISetting)m_lowerParallelLineMidFreq).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_lowerParallelLineMidFreq).NanAllowed = true;
            ((IParameter<double>)m_lowerParallelLineMidFreq).DefaultValue = double.NaN;
            ((IParameter<double>)m_lowerParallelLineMidFreq).Value = ((IParameter<double>)m_lowerParallelLineMidFreq).DefaultValue;

            m_upperParallelLineBeginPower = new DoubleParameter();
            ((ISetting)m_upperParallelLineBeginPower).Key = CHPConstants.UPPERPARALLELLINEBEGINPOWER;
            ((ISetting)m_upperParallelLineBeginPower).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperParallelLineBeginPower).NanAllowed = true;
            ((IParameter<double>)m_upperParallelLineBeginPower).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperParallelLineBeginPower).Value = ((IParameter<double>)m_upperParallelLineBeginPower).DefaultValue;

            m_upperParallelLineBeginFreq = new DoubleParameter();
            ((ISetting)m_upperParallelLineBeginFreq).Key = CHPConstants.UPPERPARALLELLINEBEGINFREQ;
            ((ISetting)m_upperParallelLineBeginFreq).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperParallelLineBeginFreq).NanAllowed = true;
            ((IParameter<double>)m_upperParallelLineBeginFreq).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperParallelLineBeginFreq).Value = ((IParameter<double>)m_upperParallelLineBeginFreq).DefaultValue;

            m_upperParallelLineEndPower = new DoubleParameter();
            ((ISetting)m_upperParallelLineEndPower).Key = CHPConstants.UPPERPARALLELLINEENDPOWER;
            ((ISetting)m_upperParallelLineEndPower).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperParallelLineEndPower).NanAllowed = true;
            ((IParameter<double>)m_upperParallelLineEndPower).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperParallelLineEndPower).Value = ((IParameter<double>)m_upperParallelLineEndPower).DefaultValue;

            m_upperParallelLineEndFreq = new DoubleParameter();
            ((ISetting)m_upperParallelLineEndFreq).Key = CHPConstants.UPPERPARALLELLINEENDFREQ;
            ((ISetting)m_upperParallelLineEndFreq).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperParallelLineEndFreq).NanAllowed = true;
            ((IParameter<double>)m_upperParallelLineEndFreq).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperParallelLineEndFreq).Value = ((IParameter<double>)m_upperParallelLineEndFreq).DefaultValue;

            m_upperParallelLineMidPower = new DoubleParameter();
            ((ISetting)m_upperParallelLineMidPower).Key = CHPConstants.UPPERPARALLELLINEMIDPOWER;
            ((ISetting)m_upperParallelLineMidPower).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperParallelLineMidPower).NanAllowed = true;
            ((IParameter<double>)m_upperParallelLineMidPower).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperParallelLineMidPower).Value = ((IParameter<double>)m_upperParallelLineMidPower).DefaultValue;

            m_upperParallelLineMidFreq = new DoubleParameter();
            ((ISetting)m_upperParallelLineMidFreq).Key = CHPConstants.UPPERPARALLELLINEMIDFREQ;
            ((ISetting)m_upperParallelLineMidFreq).SaveRecallType = SaveRecallType.Never;
            ((IFloatingPointParameter<double>)m_upperParallelLineMidFreq).NanAllowed = true;
            ((IParameter<double>)m_upperParallelLineMidFreq).DefaultValue = double.NaN;
            ((IParameter<double>)m_upperParallelLineMidFreq).Value = ((IParameter<double>)m_upperParallelLineMidFreq).DefaultValue;

            // Unlike the results, the shoulder trace arrays are saved with the state
            // (SaveRecallType.Always). Their size is set later, in Initialize.
            m_ISDBTLeftShoulderTraceDataObjects = new SAListParameterArray<float>();
            ((ParameterArray)m_ISDBTLeftShoulderTraceDataObjects).Key = CHPConstants.ISDBTLEFTSHOULDERTRACEDATA;
            ((ParameterArray)m_ISDBTLeftShoulderTraceDataObjects).SaveRecallType = SaveRecallType.Always;
            // The right-shoulder array mirrors the left one under its own key.
            m_ISDBTRightShoulderTraceDataObjects = new SAListParameterArray<float>();
            ((ParameterArray)m_ISDBTRightShoulderTraceDataObjects).Key = CHPConstants.ISDBTRIGHTSHOULDERTRACEDATA;
            ((ParameterArray)m_ISDBTRightShoulderTraceDataObjects).SaveRecallType = SaveRecallType.Always;
        }

        /// <summary>
        /// Empty override: the base step is not run for this measurement.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecallMarker()
        {
        }

        #region Mapping amplitude unit to results
        /// <summary>
        /// Binds the Y-axis unit and impedance to the reference level and to both shoulder peak
        /// power results, so those amplitudes follow the selected display unit.
        /// </summary>
        protected override void MappingYAxisUnitParam()
        {
            // The base mapping runs first, for the results it handles.
            base.MappingYAxisUnitParam();

            // Both are direct casts of the dictionary indexer; the bindings below run only when
            // both come back non-null.
            IAmplitudeUnitParameter ampUnit = (IAmplitudeUnitParameter)DataDictionary[ParamKeys.YSCALEUNIT];
            IImpedanceParameter impedance = (IImpedanceParameter)DataDictionary[ParamKeys.IMPEDANCE_OHM];
            if (ampUnit != null && impedance != null)
            {
                // The reference level is looked up and rebound here along with the two shoulder
                // power results.
                IAmplitudeParameter yRefValue = this.DataDictionary.SafeGet<IAmplitudeParameter>(ParamKeys.YREFVALUE);
                ((IAmplitudeBaseParameter)yRefValue).AmplitudeUnit = ampUnit;
                ((IAmplitudeBaseParameter)yRefValue).Impedance = impedance;

                // Looked up by key rather than through the field; this is the same parameter that
                // CreateNewStateFactories registered under this key.
                IAmplitudeParameter lowerMaxShouPowerResult = this.DataDictionary.SafeGet<IAmplitudeParameter>(CHPConstants.LOWERMAXSHOUPOWERRESULT);
                ((IAmplitudeBaseParameter)lowerMaxShouPowerResult).AmplitudeUnit = ampUnit;
                ((IAmplitudeBaseParameter)lowerMaxShouPowerResult).Impedance = impedance;

                // The upper peak power gets the same unit and impedance as the lower one.
                IAmplitudeParameter upperMaxShouPowerResult = this.DataDictionary.SafeGet<IAmplitudeParameter>(CHPConstants.UPPERMAXSHOUPOWERRESULT);
                ((IAmplitudeBaseParameter)upperMaxShouPowerResult).AmplitudeUnit = ampUnit;
                ((IAmplitudeBaseParameter)upperMaxShouPowerResult).Impedance = impedance;
            }
        }
        #endregion

        /// <summary>
        /// Mode-dependent defaults are written into this measurement's own dictionary.
        /// </summary>
        protected override void SetModeDependentDefaultValue()
        {
            // Delegates to SetDefaultValues.
            SetDefaultValues(DataDictionary);
        }

        /// <summary>
        /// For each setting it sets the default and then copies it into the value: 10 averages, 5.6
        /// MHz integration bandwidth, 10 MHz span, 30 kHz manual RBW, 300 kHz auto VBW, RRC filter
        /// off with 5.6 MHz and alpha 0.22, 2001 points, and a manual detector.
        /// </summary>
        private void SetDefaultValues(IDataDictionary dictionary)
        {
            ((IParameter<int>)dictionary.SafeGet<IIntParameter>(ParamKeys.AVG_NUM)).DefaultValue = 10;
            ((IParameter<int>)dictionary.SafeGet<IIntParameter>(ParamKeys.AVG_NUM)).Value = ((IParameter<int>)dictionary.SafeGet<IIntParameter>(ParamKeys.AVG_NUM)).DefaultValue;

            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.INTEG_BW)).DefaultValue = 5.6e6;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.INTEG_BW)).Value = ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.INTEG_BW)).DefaultValue;

            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.SPAN)).DefaultValue = 1e7;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.SPAN)).Value = ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.SPAN)).DefaultValue;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.RESBW)).DefaultValue = 3e4;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.RESBW)).Value = ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.RESBW)).DefaultValue;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.RBW_AUTOMAN)).DefaultValue = false;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.RBW_AUTOMAN)).Value = ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.RBW_AUTOMAN)).DefaultValue;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.VBW)).DefaultValue = 3e5;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.VBW)).Value = ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.VBW)).DefaultValue;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.VBW_AUTOMAN)).DefaultValue = true;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.VBW_AUTOMAN)).Value = ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.VBW_AUTOMAN)).DefaultValue;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.RRC_FILTER_BW)).DefaultValue = 5.6e6;
            ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.RRC_FILTER_BW)).Value = ((IParameter<double>)dictionary.SafeGet<IFrequencyParameter>(ParamKeys.RRC_FILTER_BW)).DefaultValue;
            ((IParameter<double>)dictionary.SafeGet<IDoubleParameter>(ParamKeys.RRC_FILTER_ALPHA)).DefaultValue = 0.22;
            ((IParameter<double>)dictionary.SafeGet<IDoubleParameter>(ParamKeys.RRC_FILTER_ALPHA)).Value = ((IParameter<double>)dictionary.SafeGet<IDoubleParameter>(ParamKeys.RRC_FILTER_ALPHA)).DefaultValue;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.RRC_FILTER_ONOFF)).DefaultValue = false;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.RRC_FILTER_ONOFF)).Value = ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.RRC_FILTER_ONOFF)).DefaultValue;
            ((IParameter<int>)dictionary.SafeGet<IIntParameter>(ParamKeys.SWEEPPOINTS)).DefaultValue = 2001;
            ((IParameter<int>)dictionary.SafeGet<IIntParameter>(ParamKeys.SWEEPPOINTS)).Value = ((IParameter<int>)dictionary.SafeGet<IIntParameter>(ParamKeys.SWEEPPOINTS)).DefaultValue;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.DETECTOR_AUTOMAN)).DefaultValue = false;
            ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.DETECTOR_AUTOMAN)).Value = ((IParameter<bool>)dictionary.SafeGet<IBooleanParameter>(ParamKeys.DETECTOR_AUTOMAN)).DefaultValue;
        }

        /// <summary>
        /// Adds dependency rules in order: shared DVB rules, ISDBT rules, the view-switch rule,
        /// then start- and stop-offset rules, with the base rules last. The offset rules receive
        /// the radio-standard field as it stands, which is null outside ISDBT mode.
        /// </summary>
        protected override void  InitDependencyResolver()
        {
            // DVB rules come first, ahead of the ISDBT-specific ones.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, this.DataDictionary);
            ISDBTUtilities.AddDependencyInfo(_dependencyResolver, this.DataDictionary, this);
            //Add Depedency Info
            _dependencyResolver.Add(new ISDBTChpViewSwitchDepInfo(DataDictionary));
            // The start-offset rule is given the stop offset, span, useful bandwidth, view and
            // radio standard it checks against.
            _dependencyResolver.Add(new ISDBTShoulderOffsetStartFreqDepInfo(
                this.m_ISDBTShoulderOffsetStartFreq,
                this.m_ISDBTShoulderOffsetStopFreq,
                this.Span,
                this.m_ISDBTUsefulSignalBW,
                this.m_ISDBTCurrentView,
                this.m_ISDBTRadioStandard));

            // The stop-offset rule takes the same inputs, with the two offsets in swapped order.
            _dependencyResolver.Add(new ISDBTShoulderOffsetStopFreqDepInfo(
                this.m_ISDBTShoulderOffsetStopFreq,
                this.m_ISDBTShoulderOffsetStartFreq,
                this.Span,
                this.m_ISDBTUsefulSignalBW,
                this.m_ISDBTCurrentView,
                this.m_ISDBTRadioStandard));
            // The base rules are added after the ISDBT rules.
            base.InitDependencyResolver();
        }

        /// <summary>
        /// Adds nothing; result processing is left to the base class.
        /// </summary>
        protected override void OnProcessResults()
        {
            // Calls the base processing.
            base.OnProcessResults();
        }

        /// <summary>
        /// Per-pass result step. In the shoulder view it checks the span, computes the shoulder
        /// results, and copies the two outer trace slices. Every path it reaches clears the
        /// pass/fail activation and the limits-fail flag, except the ISDBTmm return and a span
        /// adjustment.
        /// </summary>
        protected override void  DoProcessResultsForVideoApps()
        {
            // For ISDBTmm this step returns at once, so no shoulder results are computed and
            // neither flag is touched.
            if (ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm == (ISDBTModeParamStateFactory.enumRadioStd)((IDataObject)m_ISDBTRadioStandard).Value)
            {
                // Return for ISDBTmm.
                return;
            }

            // Fetched with as, so it is null when the key is absent or holds another type; both
            // branches test it before use.
            IBooleanParameter climitsFailParam = DataDictionary[ParamKeys.RESULT_CLIMITS_FAIL] as IBooleanParameter;

            // The shoulder calculation runs only in the shoulder attenuation view; the RF spectrum
            // view only clears the flags.
            if ((enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).Value == enumViewSelectISDBT.ShoulderAtten)
            {
                // When the span was below the standard's minimum, CheckSpanValue raises it and
                // this pass ends with no results computed. Example: ISDBT with a 5 MHz span
                // becomes 6 MHz and the next pass computes.
                if (CheckSpanValue())
                {
                    // Skips the calculation for a pass whose span was just changed.
                    return;
                }

                ((IParameter<bool>)m_activatePassFail).Value = false;

                // The two shoulder offsets go in as both the lower and the upper pair, so both
                // shoulders are searched at the same distance from center. The point count is the
                // length of the first spectrum trace.
                CalculateShoulderAttenuationForISDBT(
                    m_traceArraySegment,
                     ((IParameter<double>)CenterFrequency).Value,
                     ((IParameter<double>)Span).Value,
                     ((IParameter<double>)m_ISDBTUsefulSignalBW).Value,
                     ((IParameter<double>)m_ISDBTShoulderOffsetStartFreq).Value,
                     ((IParameter<double>)m_ISDBTShoulderOffsetStopFreq).Value,
                     ((IParameter<double>)m_ISDBTShoulderOffsetStartFreq).Value,
                     ((IParameter<double>)m_ISDBTShoulderOffsetStopFreq).Value,
                     ((ListValue)m_spectrumTraceDataObjects[0].Value).Length
                    );

                //Save 'Left View' and 'Right View' trace data in Spectrum View
                m_ISDBTLeftShoulderTraceDataObjects[0].Value = ListValueUtil.GetSAListValue<float>(m_lowerSpecArraySegment);
                // Each slice is wrapped in a list value and stored in element 0 of its array,
                // where fetch indices 4 and 5 read it. If the calculation returned early, the
                // slices hold whatever the buffers held before.
                m_ISDBTRightShoulderTraceDataObjects[0].Value = ListValueUtil.GetSAListValue<float>(m_upperSpecArraySegment);

                // The limits-fail flag is forced to false after the shoulder results are written.
                if (null != climitsFailParam)
                {
                    ((IParameter<bool>)climitsFailParam).Value = false;
                }
            }
            else
            {
                ((IParameter<bool>)m_activatePassFail).Value = false;
                // The RF spectrum view clears the same flag.
                if (null != climitsFailParam)
                {
                    ((IParameter<bool>)climitsFailParam).Value = false;
                } 
            }
        }

        /// <summary>
        /// Raises the span to a floor and reports whether it did: 6 MHz for ISDBT and 1 MHz for
        /// ISDBTsb. Any other standard leaves it unchanged and returns false.
        /// </summary>
        private bool CheckSpanValue()
        {
            bool isAdjusted = false;

            // The radio standard is unboxed and compared with Equals; this reads the field without
            // a null check, so it relies on ISDBT mode having bound it.
            if (((ISDBTModeParamStateFactory.enumRadioStd)((IDataObject)m_ISDBTRadioStandard).Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                // Example: a 4 MHz span with the ISDBT standard is set to 6 MHz and true is
                // returned.
                if (((IParameter<double>)Span).Value < 6e6)
                {
                    ((IParameter<double>)Span).Value = 6e6;
                    isAdjusted = true;
                }
            }
            else if (((ISDBTModeParamStateFactory.enumRadioStd)((IDataObject)m_ISDBTRadioStandard).Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb))
            {
                // ISDBTsb uses a 1 MHz floor.
                if (((IParameter<double>)Span).Value < 1e6)
                {
                    ((IParameter<double>)Span).Value = 1e6;
                    isAdjusted = true;
                }
            }

            // True only when one of the two branches changed the span.
            return isAdjusted;
        }

        /// <summary>
        /// Maps frequencies to trace indices around the center point, takes the peak inside the
        /// channel and inside each shoulder band, and writes attenuation, peak, edge-line and
        /// parallel-line results plus the two outer trace slices. Example: 10 MHz span, 2001
        /// points, 6 MHz bandwidth, offsets 3.3 and 3.5 MHz give step 5 kHz, center index 1000,
        /// channel 400..1600, lower shoulder 300..340 and upper shoulder 1660..1700.
        /// </summary>
        private void CalculateShoulderAttenuationForISDBT(
           ArraySegmentEx<float> signalSpecTraceArray,
           double centerFreq,
           double span,
           double signalBW,
           double lowerOffsetFreqA,
           double lowerOffsetFreqB,
           double upperOffsetFreqA,
           double upperOffsetFreqB,
           int numDataPoints
           )
        {
            //1 frequency per data point
            double stepFreq = span / (numDataPoints - 1);
            // Offset from center to left pt / data point
            // spectrum data center = ( numDataPoints-1 ) / 2
            double oneHalfSpan = (numDataPoints - 1) / 2.0;
            int centerDataPt = (int)Math.Ceiling(oneHalfSpan);
            // Channel Edge Point Offset
            double channelEdgePtOffset = signalBW / 2.0 / stepFreq;

            double leftEdgeDataPt = oneHalfSpan - channelEdgePtOffset;
            double rightEdgeDataPt = oneHalfSpan + channelEdgePtOffset;
            int currentLeftEdge = (int)Math.Ceiling(leftEdgeDataPt);
            int currentRightEdge = (int)Math.Ceiling(rightEdgeDataPt);
            int numPointsInSignal = currentRightEdge - currentLeftEdge + 1;


            // left shoulder edges
            double leftEdgeLowerDataPt = oneHalfSpan - lowerOffsetFreqA / stepFreq;
            double leftEdgeHighDataPt = oneHalfSpan - lowerOffsetFreqB / stepFreq;
            int currentLowerLeftEdge = (int)Math.Ceiling(leftEdgeLowerDataPt);
            int currentHighLeftEdge = (int)Math.Ceiling(leftEdgeHighDataPt);
            int numPointsLeftShoulder = currentLowerLeftEdge - currentHighLeftEdge + 1;

            // Returns before writing anything when the lower band would start before index 0 or
            // has a negative count, which happens when the start offset lies far enough beyond the
            // stop offset. Earlier results then stay in place.
            if ((currentHighLeftEdge < 0) || (numPointsLeftShoulder < 0))
            {
                // Early exit; the output parameters and buffers keep their previous contents.
                return;
            }

            // right shoulder edges
            double rightEdgeLowerDataPt = oneHalfSpan + upperOffsetFreqA / stepFreq;
            double rightEdgeHighDataPt = oneHalfSpan + upperOffsetFreqB / stepFreq;
            int currentRightLowerEdge = (int)Math.Ceiling(rightEdgeLowerDataPt);
            int currentRightHighEdge = (int)Math.Ceiling(rightEdgeHighDataPt);
            int numPointsRightShoulder = currentRightHighEdge - currentRightLowerEdge + 1;
            // Returns when the upper band would end past the last index, for example a 3.5 MHz
            // stop offset with a 6 MHz span (index 1000 + 700 > 2000). The lower results computed
            // so far are not written yet at this point.
            if ((currentRightHighEdge > numDataPoints - 1) || (numPointsRightShoulder < 0))
            {
                // Early exit for an out-of-range upper band.
                return;
            }

            // find max & min position in the channel
            double tempMaxChannelPoint = signalSpecTraceArray[currentLeftEdge];
            // Scans the channel points for the highest level. Because the comparison is <=, equal
            // values keep updating the running peak.
            for (int loop = 0; loop < numPointsInSignal; loop++)
            {
                if (tempMaxChannelPoint <= signalSpecTraceArray[currentLeftEdge + loop])
                {
                    tempMaxChannelPoint = signalSpecTraceArray[currentLeftEdge + loop];
                }
            }

            // Searches from the far offset toward the carrier. Since <= is used, the highest index
            // among equal peaks wins, which is the one nearest the carrier.
            double tempMaxLowerShoulderPoint = signalSpecTraceArray[currentHighLeftEdge];
            // Index of the lower peak, kept so its frequency can be rebuilt below. Example: a peak
            // at index 300 gives centerFreq - 5000 * (1000 - 300) = centerFreq - 3.5 MHz.
            int maxLowerShoulderPt = currentHighLeftEdge;
            // The loop runs numPointsLeftShoulder times: 41 for the example above.
            for (int loop = 0; loop < numPointsLeftShoulder; loop++)
            {
                if (tempMaxLowerShoulderPoint <= signalSpecTraceArray[currentHighLeftEdge + loop])
                {
                    tempMaxLowerShoulderPoint = signalSpecTraceArray[currentHighLeftEdge + loop];
                    // Updated on ties too, so it keeps the last equal peak.
                    maxLowerShoulderPt = currentHighLeftEdge + loop;
                }
            }

            ((IParameter<double>)m_lowerMaxShouFreqResult).Value = centerFreq - stepFreq * (oneHalfSpan - maxLowerShoulderPt);
            ((IParameter<double>)m_lowerMaxShouPowerResult).Value = tempMaxLowerShoulderPoint;

            // The upper band is searched from the near offset outward, so on ties the peak
            // farthest from the carrier wins.
            double tempMaxUpperShoulderPoint = signalSpecTraceArray[currentRightLowerEdge];
            // Example: a peak at index 1700 gives centerFreq + 5000 * (1700 - 1000) = centerFreq +
            // 3.5 MHz.
            int maxUpperShoulderPt = currentRightLowerEdge;
            // The loop covers numPointsRightShoulder points starting at currentRightLowerEdge.
            for (int loop = 0; loop < numPointsRightShoulder; loop++)
            {
                if (tempMaxUpperShoulderPoint <= signalSpecTraceArray[currentRightLowerEdge + loop])
                {
                    tempMaxUpperShoulderPoint = signalSpecTraceArray[currentRightLowerEdge + loop];
                    // Updated on ties, so the last equal peak is kept.
                    maxUpperShoulderPt = currentRightLowerEdge + loop;
                }
            }

            ((IParameter<double>)m_upperMaxShouFreqResult).Value = centerFreq + stepFreq * (maxUpperShoulderPt - oneHalfSpan);
            ((IParameter<double>)m_upperMaxShouPowerResult).Value = tempMaxUpperShoulderPoint;

            ((IParameter<double>)m_lowerShouAttenResult).Value = tempMaxChannelPoint - tempMaxLowerShoulderPoint;
            ((IParameter<double>)m_upperShouAttenResult).Value = tempMaxChannelPoint - tempMaxUpperShoulderPoint;
            // The overall result is the smaller attenuation, the worse shoulder. Example: lower 40
            // and upper 38 give 38; when they are equal the upper value is taken, which is the
            // same number.
            if (((IParameter<double>)m_lowerShouAttenResult).Value >= ((IParameter<double>)m_upperShouAttenResult).Value)
            {
                ((IParameter<double>)m_overallShouAttenResult).Value = ((IParameter<double>)m_upperShouAttenResult).Value;
            }
            else
            {
                ((IParameter<double>)m_overallShouAttenResult).Value = ((IParameter<double>)m_lowerShouAttenResult).Value;
            }

            // Left Edge Line
            double leftBaseLineDataPt = oneHalfSpan - (signalBW / 2.0 - REDUNDANCY_ISDBT_SHOULDERATTEN) / stepFreq;
            // Baseline points sit 500 kHz inside each channel edge. Example: (3e6 - 0.5e6) / 5000
            // = 500 points from center, so indices 500 and 1500.
            double rightBaseLineDataPt = oneHalfSpan + (signalBW / 2.0 - REDUNDANCY_ISDBT_SHOULDERATTEN) / stepFreq;
            // Ceiling is applied to both baseline positions, like the other edges, so a fractional
            // position rounds up to the next index.
            int currentLeftBaseLine = (int)Math.Ceiling(leftBaseLineDataPt);
            // The right baseline index is where the upper slice starts.
            int currentRightBaseLine = (int)Math.Ceiling(rightBaseLineDataPt);

            // Update base line result
            int leftNumPointsDataArray = currentLeftBaseLine + 1; // 0 ~ leftBaseLineDataPt
            // The upper slice runs from the right baseline to the last point inclusive. Example:
            // 2001 - 1 - 1500 + 1 = 501 points; the lower slice is also 501 points, indices
            // 0..500.
            int rightNumPointsDataArray = numDataPoints - 1 - currentRightBaseLine + 1; // rightBaseLineDataPt ~ numDataPoints-1

            // Resizes only when the length differs. The buffers come from PrepareResources, so
            // their capacity is the largest sweep-point count.
            if (null == m_lowerSpecArraySegment
                || m_lowerSpecArraySegment.Length != leftNumPointsDataArray)
            {
                // Resize to the exact slice length so that the list value built from the buffer
                // covers only the slice.
                m_lowerSpecArraySegment.Resize(leftNumPointsDataArray);
            }

            // Copies trace indices 0 through the left baseline.
            for(int i=0;i<leftNumPointsDataArray;i++)
            {
                // The element-by-element copy fills the reusable buffer in place; no new array is
                // made on each pass.
                m_lowerSpecArraySegment[i] = signalSpecTraceArray[i];
            }

            // Same length check for the upper buffer.
            if (null == m_upperSpecArraySegment
                || m_upperSpecArraySegment.Length != rightNumPointsDataArray)
            {
                // Resized to the upper slice length.
                m_upperSpecArraySegment.Resize(rightNumPointsDataArray);
            }

            // Copies from the right baseline to the end of the trace.
            for (int i = 0; i < rightNumPointsDataArray; i++)
            {
                // The source index is offset by the baseline so that element 0 of the buffer is
                // the baseline point.
                m_upperSpecArraySegment[i] = signalSpecTraceArray[currentRightBaseLine + i];
            }

            // Fill the left edge result
            ((IParameter<double>)m_lowerEdgeFreqResult).Value = centerFreq - (signalBW / 2.0 - REDUNDANCY_ISDBT_SHOULDERATTEN);
            ((IParameter<double>)m_upperEdgeFreqResult).Value = centerFreq + (signalBW / 2.0 - REDUNDANCY_ISDBT_SHOULDERATTEN);
            ((IParameter<double>)m_lowerEdgePowerResult).Value = tempMaxChannelPoint;
            ((IParameter<double>)m_upperEdgePowerResult).Value = tempMaxChannelPoint;

            // Fill the lower shoulder line
            ((IParameter<double>)m_lowerParallelLineBeginFreq).Value = centerFreq - lowerOffsetFreqB;
            ((IParameter<double>)m_lowerParallelLineBeginPower).Value = tempMaxLowerShoulderPoint;
            ((IParameter<double>)m_lowerParallelLineEndFreq).Value = centerFreq - lowerOffsetFreqA;
            ((IParameter<double>)m_lowerParallelLineEndPower).Value = tempMaxLowerShoulderPoint;
            ((IParameter<double>)m_lowerParallelLineMidFreq).Value = centerFreq - (lowerOffsetFreqA + lowerOffsetFreqB) / 2;
            ((IParameter<double>)m_lowerParallelLineMidPower).Value = tempMaxLowerShoulderPoint;

            // Fill the upper shoulder line
            ((IParameter<double>)m_upperParallelLineBeginFreq).Value = centerFreq + upperOffsetFreqA;
            ((IParameter<double>)m_upperParallelLineBeginPower).Value = tempMaxUpperShoulderPoint;
            ((IParameter<double>)m_upperParallelLineEndFreq).Value = centerFreq + upperOffsetFreqB;
            ((IParameter<double>)m_upperParallelLineEndPower).Value = tempMaxUpperShoulderPoint;
            ((IParameter<double>)m_upperParallelLineMidFreq).Value = centerFreq + (upperOffsetFreqA + upperOffsetFreqB) / 2;
            ((IParameter<double>)m_upperParallelLineMidPower).Value = tempMaxUpperShoulderPoint;
        }

        /// <summary>
        /// After the base preset, the radio-standard presets are reapplied so the live and per-view
        /// settings match the current standard.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            // The base preset runs first; the presets below then override what it set.
            base.OnPresetted(sender, e);
            // Called directly with an empty event; it still returns early outside ISDBT mode.
            this.RadioStandard_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Before the preset completes, every per-view copy for the spectrum, shoulder and mask
        /// views is reset to its default.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            // The base presetting step runs before the per-view reset.
            base.OnPresetting(sender, e);

            // Resets the saved copies; OnPresetted later overwrites some of them with the
            // standard's presets.
            this.ResetSpecialMeasurementParameterForISDBT();
        }

        /// <summary>
        /// Allocates the two shoulder-slice buffers at the largest sweep-point count, so a later
        /// resize to any valid count stays within capacity, then sets the unit-conversion format.
        /// </summary>
        public override void PrepareResources()
        {
            // Base resources are prepared first.
            base.PrepareResources();

            // Capacity is taken from the sweep-points maximum, not its current value.
            base.AllocSegment<float>(
                m_lowerSpecArraySegment,
                ((INumericParameter<int>)this.m_SweepPoints).MaxValue);
            // Starts empty; the first shoulder calculation sizes the buffer.
            m_lowerSpecArraySegment.Resize(0);

            // The upper buffer gets the same capacity.
            base.AllocSegment<float>(
                m_upperSpecArraySegment,
                ((INumericParameter<int>)this.m_SweepPoints).MaxValue);
            // Also starts empty.
            m_upperSpecArraySegment.Resize(0);
            
            // The format is set only when the unit-conversion entry exists.
            if (this.DataDictionary.Contains(ParamKeys.UNITCONVERSION_YSCALEUNIT))
            {
                // The format string is "{0:A4}" followed by the cached parameter's own amplitude
                // unit name.
                IAmplitudeParameter unitConversionCache = this.DataDictionary.SafeGet<IAmplitudeParameter>(ParamKeys.UNITCONVERSION_YSCALEUNIT);
                ((IDataObject)unitConversionCache).FormatString = "{0:A4}" + ((IAmplitudeBaseParameter)unitConversionCache).AmplitudeUnit.ToString();
            }
        }

        #region Event Handler
        /// <summary>
        /// Saves the live sweep settings into the copies of the view being left, then loads the
        /// copies of the view being entered. Resolution is deferred around the swap so dependency
        /// rules see the complete set.
        /// </summary>
        private void ISDBTCurrentView_ValueChanged(object sender, EventArgs e)
        {
            // Does nothing outside ISDBT mode, where the radio-standard field is null.
            if (MeasMode.ISDBT != (MeasMode)((IDataObject)m_measMode).Value)
            {
                return;
            }

            // ISDBTmm supports only the RF spectrum view: any other view is forced back, and the
            // method returns without swapping settings.
            if (ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm == (ISDBTModeParamStateFactory.enumRadioStd)((IDataObject)m_ISDBTRadioStandard).Value)
            {
                // Setting the view again from here can raise this event once more; that call also
                // takes this branch and returns.
                if (enumViewSelectISDBT.RFSpectrum != (enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).Value)
                {
                    ((IDataObject)m_ISDBTCurrentView).Value = enumViewSelectISDBT.RFSpectrum;
                }

                // Return for ISDBTmm.
                return;
            }
            // Return when the view parameter is null.
            if (null == m_ISDBTCurrentView)
            {
                return;
            }

            // True when no deferral was active, so this call owns it and must resolve at the end;
            // nested calls leave resolution to the caller that started it.
            bool resolveWasDeferred = !_dependencyResolver.IsDeferResolve;
            if (resolveWasDeferred)
            {
                // Starts the deferral that the matching Resolve call below ends.
                _dependencyResolver.DeferResolve();
            }

            // Saves into the view being left, read from PreviousValue. Any view other than the
            // shoulder view is treated as the RF spectrum view.
            switch ((enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).PreviousValue)
            {
                // The spectrum copies receive the live detector mode, span, detector, trace type,
                // points, RBW, VBW, integration bandwidth and RRC filter settings.
                case enumViewSelectISDBT.RFSpectrum:
                default:
                    {
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSPECVIEW)).Value = ((IParameter<bool>)m_DetectorTypeAutoMan).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSPECVIEW)).Value = ((IParameter<double>)Span).Value;
                        ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSPECVIEW)).Value = ((IDataObject)m_DetectorType).Value;
                        ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSPECVIEW)).Value = ((IDataObject)m_TraceType).Value;
                        ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSPECVIEW)).Value = ((IParameter<int>)m_SweepPoints).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSPECVIEW)).Value = ((IParameter<double>)m_ResBW).Value;
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSPECVIEW)).Value = ((IParameter<bool>)m_ResBWAutoMan).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSPECVIEW)).Value = ((IParameter<double>)m_videoBw).Value;
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSPECVIEW)).Value = ((IParameter<bool>)m_videoBwAutoMan).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSPECVIEW)).Value = ((IParameter<double>)m_IntegBW).Value;
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSPECVIEW)).Value = ((IParameter<bool>)m_RRCFilterOnOff).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSPECVIEW)).Value = ((IParameter<double>)m_RRCFilterBW).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSPECVIEW)).Value = ((IParameter<double>)m_RRCFilterAlpha).Value;
                    }
                    break;
                // The same set of live values goes into the shoulder-view copies.
                case enumViewSelectISDBT.ShoulderAtten:
                    {
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSHOUVIEW)).Value = ((IParameter<bool>)m_DetectorTypeAutoMan).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSHOUVIEW)).Value = ((IParameter<double>)Span).Value;
                        ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSHOUVIEW)).Value = ((IDataObject)m_DetectorType).Value;
                        ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSHOUVIEW)).Value = ((IDataObject)m_TraceType).Value;
                        ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSHOUVIEW)).Value = ((IParameter<int>)m_SweepPoints).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSHOUVIEW)).Value = ((IParameter<double>)m_ResBW).Value;
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSHOUVIEW)).Value = ((IParameter<bool>)m_ResBWAutoMan).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSHOUVIEW)).Value = ((IParameter<double>)m_videoBw).Value;
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSHOUVIEW)).Value = ((IParameter<bool>)m_videoBwAutoMan).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSHOUVIEW)).Value = ((IParameter<double>)m_IntegBW).Value;
                        ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSHOUVIEW)).Value = ((IParameter<bool>)m_RRCFilterOnOff).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSHOUVIEW)).Value = ((IParameter<double>)m_RRCFilterBW).Value;
                        ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSHOUVIEW)).Value = ((IParameter<double>)m_RRCFilterAlpha).Value;
                    }
                    break;

            }

            // Loads from the view being entered. Example after an ISDBT preset: entering the
            // shoulder view sets 2001 points, 10 kHz RBW, 1 kHz VBW, Sample detector and Max Hold.
            switch ((enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).Value)
            {
                // Unknown views load the spectrum copies, like the save step above.
                case enumViewSelectISDBT.RFSpectrum:
                default:
                    {
                        ((IParameter<bool>)m_DetectorTypeAutoMan).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSPECVIEW)).Value;
                        ((IDataObject)m_DetectorType).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSPECVIEW)).Value;
                        ((IDataObject)m_TraceType).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSPECVIEW)).Value;
                        ((IParameter<int>)m_SweepPoints).Value = ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSPECVIEW)).Value;
                        ((IParameter<double>)m_ResBW).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSPECVIEW)).Value;
                        ((IParameter<bool>)m_ResBWAutoMan).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSPECVIEW)).Value;
                        ((IParameter<double>)m_videoBw).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSPECVIEW)).Value;
                        ((IParameter<bool>)m_videoBwAutoMan).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSPECVIEW)).Value;
                        ((IParameter<double>)m_IntegBW).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSPECVIEW)).Value;
                        ((IParameter<double>)Span).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSPECVIEW)).Value;
                        ((IParameter<bool>)m_RRCFilterOnOff).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSPECVIEW)).Value;
                        ((IParameter<double>)m_RRCFilterBW).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSPECVIEW)).Value;
                        ((IParameter<double>)m_RRCFilterAlpha).Value = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSPECVIEW)).Value;
                    }
                    break;
                // Loads the shoulder-view copies, span included.
                case enumViewSelectISDBT.ShoulderAtten:
                    {
                        ((IParameter<bool>)m_DetectorTypeAutoMan).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSHOUVIEW)).Value;
                        ((IDataObject)m_DetectorType).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSHOUVIEW)).Value;
                        ((IDataObject)m_TraceType).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSHOUVIEW)).Value;
                        ((IParameter<int>)m_SweepPoints).Value = ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSHOUVIEW)).Value;
                        ((IParameter<double>)m_ResBW).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSHOUVIEW)).Value;
                        ((IParameter<bool>)m_ResBWAutoMan).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSHOUVIEW)).Value;
                        ((IParameter<double>)m_videoBw).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSHOUVIEW)).Value;
                        ((IParameter<bool>)m_videoBwAutoMan).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSHOUVIEW)).Value;
                        ((IParameter<double>)m_IntegBW).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSHOUVIEW)).Value;
                        ((IParameter<double>)Span).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSHOUVIEW)).Value;
                        ((IParameter<bool>)m_RRCFilterOnOff).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSHOUVIEW)).Value;
                        ((IParameter<double>)m_RRCFilterBW).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSHOUVIEW)).Value;
                        ((IParameter<double>)m_RRCFilterAlpha).Value = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSHOUVIEW)).Value;
                    }
                    break;
            }

            // Resolves only when this call started the deferral.
            if (resolveWasDeferred)
            {
                // Runs the dependency rules once on the complete swapped set.
                _dependencyResolver.Resolve();
            }

        }

        /// <summary>
        /// reset parameters to default
        /// </summary>
        private void ResetSpecialMeasurementParameterForISDBT()
        {
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSPECVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSPECVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSPECVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSPECVIEW)).DefaultValue;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSPECVIEW)).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSPECVIEW)).DefaultValue;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSPECVIEW)).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSPECVIEW)).DefaultValue;
            ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSPECVIEW)).Value = ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSPECVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSPECVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSPECVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSPECVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSPECVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSPECVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSPECVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSPECVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSPECVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSPECVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSPECVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSPECVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSPECVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSPECVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSPECVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSPECVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSPECVIEW)).DefaultValue;

            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSHOUVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSHOUVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSHOUVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSHOUVIEW)).DefaultValue;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSHOUVIEW)).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSHOUVIEW)).DefaultValue;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSHOUVIEW)).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSHOUVIEW)).DefaultValue;
            ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSHOUVIEW)).Value = ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSHOUVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSHOUVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSHOUVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSHOUVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSHOUVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSHOUVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSHOUVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSHOUVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSHOUVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSHOUVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSHOUVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSHOUVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSHOUVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSHOUVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSHOUVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSHOUVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSHOUVIEW)).DefaultValue;

            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORMASKVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORMASKVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORMASKVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORMASKVIEW)).DefaultValue;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORMASKVIEW)).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORMASKVIEW)).DefaultValue;
            ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORMASKVIEW)).Value = ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORMASKVIEW)).DefaultValue;
            ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORMASKVIEW)).Value = ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORMASKVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORMASKVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORMASKVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORMASKVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORMASKVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORMASKVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORMASKVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORMASKVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORMASKVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORMASKVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORMASKVIEW)).DefaultValue;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORMASKVIEW)).Value = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORMASKVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORMASKVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORMASKVIEW)).DefaultValue;
            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORMASKVIEW)).Value = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORMASKVIEW)).DefaultValue;
        }

        /// <summary>
        /// Applies the presets for the selected standard, in ISDBT mode only. ISDBT sets live and
        /// per-view settings; ISDBTsb sets the useful bandwidth and start-offset minimum per
        /// segment count; ISDBTmm forces the spectrum view and its own settings. Resolution is
        /// deferred around the changes.
        /// </summary>
        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // Returns outside ISDBT mode.
            if (MeasMode.ISDBT != (MeasMode)((IDataObject)m_measMode).Value)
            {
                return;
            }

            // Both fields are null outside ISDBT mode; with either one missing, nothing is
            // changed.
            if (null == m_ISDBTRadioStandard || null == m_ISDBTSegNumber)
            {
                return;
            }

            // Same ownership rule as the view handler: only the call that starts the deferral
            // resolves it.
            bool resolveWasDeferred = !(_dependencyResolver.IsDeferResolve);
            if (resolveWasDeferred)
            {
                _dependencyResolver.DeferResolve();
            }

            // Any other standard value falls through the switch and changes nothing.
            switch ((ISDBTModeParamStateFactory.enumRadioStd)((IDataObject)m_ISDBTRadioStandard).Value)
            {
                // ISDBT: 5.6 MHz integration bandwidth, span minimum 5.6 MHz and value 10 MHz, 6
                // MHz useful bandwidth, manual detector, and a 2 MHz minimum for the start offset.
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBT:
                    ((IParameter<double>)m_IntegBW).Value = 5.6e6;
                    ((INumericParameter<double>)Span).MinValue = 5.6e6;
                    ((IParameter<double>)Span).Value = 1e7;
                    ((IParameter<double>)m_ISDBTUsefulSignalBW).Value = 6e6;
                    ((IParameter<bool>)m_DetectorTypeAutoMan).Value = false;
                    ((INumericParameter<double>)m_ISDBTShoulderOffsetStartFreq).MinValue = 2e6;
                    // Live sweep settings follow the current view: shoulder view is 10 kHz RBW, 1
                    // kHz VBW, Sample and Max Hold; spectrum view is 30 kHz RBW, 300 kHz auto VBW,
                    // RMS and Clear Write, with 2001 points in both.
                    if ((enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).Value == enumViewSelectISDBT.ShoulderAtten)
                    {
                        ((IParameter<int>)m_SweepPoints).Value = 2001;
                        ((IParameter<double>)m_ResBW).Value = 10e3;
                        ((IParameter<bool>)m_ResBWAutoMan).Value = false;
                        ((IParameter<double>)m_videoBw).Value = 1e3;
                        ((IParameter<bool>)m_videoBwAutoMan).Value = false;
                        ((IDataObject)m_DetectorType).Value = Detector.Sample;
                        ((IDataObject)m_TraceType).Value = TraceType.Max_Hold;
                    }
                    else
                    {
                        ((IParameter<int>)m_SweepPoints).Value = 2001;
                        ((IParameter<double>)m_ResBW).Value = 30e3;
                        ((IParameter<bool>)m_ResBWAutoMan).Value = false;
                        ((IParameter<double>)m_videoBw).Value = 300e3;
                        ((IParameter<bool>)m_videoBwAutoMan).Value = true;
                        ((IDataObject)m_DetectorType).Value = Detector.RMS;
                        ((IDataObject)m_TraceType).Value = TraceType.Clear_Write;
                    }
                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSPECVIEW)).Value = 5.6e6;
                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.INTEGBWFORSHOUVIEW)).Value = 5.6e6;

                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSPECVIEW)).Value = 5.6e6;
                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RRCFILTERBWFORSHOUVIEW)).Value = 5.6e6;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSPECVIEW)).Value = false;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RRCFILTERONOFFFORSHOUVIEW)).Value = false;
                    ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSPECVIEW)).Value = 0.22;
                    ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>(DVBConstants.RRCFILTERALPHAFORSHOUVIEW)).Value = 0.22;

                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSPECVIEW)).Value = 10e6;
                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.SPANFORSHOUVIEW)).Value = 10e6;

                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSPECVIEW)).Value = 30e3;
                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.RESBWFORSHOUVIEW)).Value = 10e3;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSPECVIEW)).Value = false;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.RESBWSTATEFORSHOUVIEW)).Value = false;

                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSPECVIEW)).Value = 300e3;
                    ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameter>(DVBConstants.VIDEOBWFORSHOUVIEW)).Value = 1e3;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSPECVIEW)).Value = true;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.VIDEOBWSTATEFORSHOUVIEW)).Value = false;

                    ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSPECVIEW)).Value = 2001;
                    ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>(DVBConstants.SWEEPPOINTSFORSHOUVIEW)).Value = 2001;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSPECVIEW)).Value = false;
                    ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>(DVBConstants.DETECTORSTATEFORSHOUVIEW)).Value = false;
                    ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSPECVIEW)).Value = Detector.RMS;
                    ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.DETECTORFORSHOUVIEW)).Value = Detector.Sample;
                    ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSPECVIEW)).Value = TraceType.Clear_Write;
                    ((IDataObject)DataDictionary.SafeGet<IEnumParameter>(DVBConstants.TRACETYPEFORSHOUVIEW)).Value = TraceType.Max_Hold;

                    ((IParameter<bool>)m_SweepTimeAutoMan).Value = true;
                    // The per-view copies are also set, so a later view swap loads these values
                    // rather than older ones.
                    break;

                // ISDBTsb changes neither the span nor the sweep settings here; only the segment
                // count is consulted.
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb:
                    // Segment counts other than 1 and 3 leave the bandwidth and offset limits
                    // unchanged.
                    switch (((IParameter<int>)m_ISDBTSegNumber).Value)
                    {
                        // One segment: 1 MHz useful bandwidth and no lower limit on the start
                        // offset.
                        case 1:
                            ((IParameter<double>)m_ISDBTUsefulSignalBW).Value = 1e6;
                            ((INumericParameter<double>)m_ISDBTShoulderOffsetStartFreq).MinValue = 0;
                            break;

                        // Three segments: also 1 MHz useful bandwidth, with a 100 kHz minimum on
                        // the start offset.
                        case 3:
                            ((IParameter<double>)m_ISDBTUsefulSignalBW).Value = 1e6;
                            ((INumericParameter<double>)m_ISDBTShoulderOffsetStartFreq).MinValue = 100E3;
                            break;
                    }
                    // Ends the ISDBTsb case.
                    break;//end "case ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb":

                // ISDBTmm: forces the spectrum view, whose change handler returns early for this
                // standard, and sets 14.182 MHz integration bandwidth, span minimum and 15 MHz
                // value, 2001 points, 30 kHz RBW, 300 kHz auto VBW, RMS and Clear Write.
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm:
                    ((IDataObject)m_ISDBTCurrentView).Value = enumViewSelectISDBT.RFSpectrum;
                    ((IParameter<double>)m_IntegBW).Value = 1.4182e7;
                    ((INumericParameter<double>)Span).MinValue = 1.4182e7;
                    ((IParameter<double>)Span).Value = 1.5e7;
                    ((IParameter<bool>)m_DetectorTypeAutoMan).Value = false;
                    ((IParameter<int>)m_SweepPoints).Value = 2001;
                    ((IParameter<double>)m_ResBW).Value = 30e3;
                    ((IParameter<bool>)m_ResBWAutoMan).Value = false;
                    ((IParameter<double>)m_videoBw).Value = 300e3;
                    ((IParameter<bool>)m_videoBwAutoMan).Value = true;
                    ((IDataObject)m_DetectorType).Value = Detector.RMS;
                    ((IDataObject)m_TraceType).Value = TraceType.Clear_Write;
                    ((IParameter<bool>)m_SweepTimeAutoMan).Value = true;
                    // ISDBTmm does not set the per-view copies.
                    break;
            }

            // Resolves only when this call started the deferral.
            if (resolveWasDeferred)
            {
                // Dependency rules run once, after every preset above is in place.
                _dependencyResolver.Resolve();
            }
        }

        #region update MeasReadFetch Data
        /// <summary>
        /// Supplies SCPI read and fetch values by index: 1 channel power and/or density, 2 the
        /// spectrum trace, 3 the seven shoulder results, 4 and 5 the lower and upper outer slices.
        /// Any other index returns null.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                // Index 1 content depends on the sub-node: channel power alone, density alone, or
                // both.
                case 1: //Calculate Spectrum result
                    {
                        // Channel power sub-node: a single value.
                        if (m_subNode == MeasReadFetchSubNode.Chpower)
                        {
                            // The array is reused across calls and rebuilt only when its length is
                            // not the one this sub-node needs.
                            if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                            {
                                m_scpiIndex1 = new float[1];
                            }

                            // When a Y-axis unit key exists, the dBm result is converted to that
                            // unit with the current impedance; otherwise the raw dBm value is
                            // sent.
                            if (this.DataDictionary.Contains(ParamKeys.YSCALEUNIT))
                            {
                                m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(
                                ((IParameter<double>)m_chpResult).Value,
                                DataDictionary.SafeGet<IAmplitudeUnitParameter>(ParamKeys.YSCALEUNIT),
                                DataDictionary.SafeGet<IImpedanceParameter>(ParamKeys.IMPEDANCE_OHM));
                            }
                            else
                            {
                                // No unit key: channel power as stored, in dBm.
                                m_scpiIndex1[0] = (float)((IParameter<double>)m_chpResult).Value;
                            }
                        }
                        else if (m_subNode == MeasReadFetchSubNode.Density)
                        {
                            // Density sub-node: a single value, handled in the same way as channel
                            // power.
                            if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                            {
                                m_scpiIndex1 = new float[1];
                            }

                            if (this.DataDictionary.Contains(ParamKeys.YSCALEUNIT))
                            {
                                m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(
                                ((IParameter<double>)m_psdResult).Value,
                                DataDictionary.SafeGet<IAmplitudeUnitParameter>(ParamKeys.YSCALEUNIT),
                                DataDictionary.SafeGet<IImpedanceParameter>(ParamKeys.IMPEDANCE_OHM));
                            }
                            else
                            {
                                m_scpiIndex1[0] = (float)((IParameter<double>)m_psdResult).Value;
                            }
                        }
                        else
                        {
                            // Other sub-nodes return two values, channel power then density, so
                            // the array is rebuilt at length 2 when needed.
                            if (m_scpiIndex1 == null || m_scpiIndex1.Length != 2)
                            {
                                m_scpiIndex1 = new float[2];
                            }

                            // Both values are converted with the same unit and impedance.
                            if (this.DataDictionary.Contains(ParamKeys.YSCALEUNIT))
                            {
                                m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(
                                ((IParameter<double>)m_chpResult).Value,
                                DataDictionary.SafeGet<IAmplitudeUnitParameter>(ParamKeys.YSCALEUNIT),
                                DataDictionary.SafeGet<IImpedanceParameter>(ParamKeys.IMPEDANCE_OHM));

                                m_scpiIndex1[1] = (float)YAxisConversion.ConvertFromDbm(
                                ((IParameter<double>)m_psdResult).Value,
                                DataDictionary.SafeGet<IAmplitudeUnitParameter>(ParamKeys.YSCALEUNIT),
                                DataDictionary.SafeGet<IImpedanceParameter>(ParamKeys.IMPEDANCE_OHM));
                            }
                            else
                            {
                                // Without a unit key, both raw values are returned in the same
                                // order.
                                m_scpiIndex1[0] = (float)((IParameter<double>)m_chpResult).Value;
                                m_scpiIndex1[1] = (float)((IParameter<double>)m_psdResult).Value;
                            }
                        }

                        // Wraps the reused array as the query result.
                        return new ListValue(m_scpiIndex1);
                    }
                // Index 2: the first spectrum trace, or a single 0.0 when it has no value yet.
                case 2:
                    {
                        // Null check on the trace value before it is returned.
                        if (m_spectrumTraceDataObjects[0].Value != null)
                            return m_spectrumTraceDataObjects[0].Value;
                        else
                            return new ListValue(0.0);
                    }
                // Index 3: seven values from ScpiIndex3ResultsForISDBT, all -999 outside the
                // shoulder view.
                case 3: //Calculate Shoulder result
                    {
                        // Order: overall, lower and upper attenuation, lower peak power and
                        // frequency, upper peak power and frequency.
                        double[] tempResults = ScpiIndex3ResultsForISDBT();
                        return new ListValue(tempResults);
                    }
                // Index 4: the lower outer slice, available only in the shoulder view.
                case 4: // lower Channel spectrum data under Shoulder Atten View
                    {
                        // Any view other than the shoulder view returns the single -999 value.
                        switch ((enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).Value)
                        {
                            case enumViewSelectISDBT.RFSpectrum:
                            default:
                                {
                                    // -999 is returned for any view other than the shoulder view.
                                    return new ListValue(-999.0);
                                }

                            case enumViewSelectISDBT.ShoulderAtten:
                                {
                                    // Also -999 when no slice has been stored yet.
                                    if (m_ISDBTLeftShoulderTraceDataObjects[0].Value != null)
                                    {
                                        return m_ISDBTLeftShoulderTraceDataObjects[0].Value;
                                    }
                                    else
                                    {
                                        return new ListValue(-999.0);
                                    }
                                }
                        }
                    }
                // Index 5: the upper outer slice, with the same -999 rules as index 4.
                case 5: // Upper Channel spectrum data under Shoulder Atten View
                    {
                        switch ((enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).Value)
                        {
                            case enumViewSelectISDBT.RFSpectrum:
                            default:
                                {
                                    return new ListValue(-999.0);
                                }

                            case enumViewSelectISDBT.ShoulderAtten:
                                {
                                    // The slice is read from element 0 of the right-shoulder
                                    // array, which DoProcessResultsForVideoApps fills.
                                    if (m_ISDBTRightShoulderTraceDataObjects[0].Value != null)
                                    {
                                        return m_ISDBTRightShoulderTraceDataObjects[0].Value;
                                    }
                                    else
                                    {
                                        return new ListValue(-999.0);
                                    }
                                }
                        }
                    }
                // Index values outside 1 to 5 fall here.
                default:
                    // Null is returned for an index with no data.
                    return null;
            }
        }

        /// <summary>
        ///MeasReadFetchResults Returned AS CHPower Shoulder Atten Measurement Results
        /// </summary>
        internal double[] ScpiIndex3ResultsForISDBT()
        {
            // Fill value for every slot when the view is not the shoulder view.
            const int InvalidNumber = -999;
            // Seven slots, ordered as fetch index 3 returns them.
            double[] tempScpiResults = new double[7];

            // Unknown view values take the -999 branch, like the RF spectrum view.
            switch ((enumViewSelectISDBT)((IDataObject)m_ISDBTCurrentView).Value)
            {
                case enumViewSelectISDBT.RFSpectrum:
                default:
                    {
                        // All seven slots are set to -999.
                        tempScpiResults[0] = InvalidNumber;
                        tempScpiResults[1] = InvalidNumber;
                        tempScpiResults[2] = InvalidNumber;
                        tempScpiResults[3] = InvalidNumber;
                        tempScpiResults[4] = InvalidNumber;
                        tempScpiResults[5] = InvalidNumber;
                        tempScpiResults[6] = InvalidNumber;
                    }
                    break;

                case enumViewSelectISDBT.ShoulderAtten:
                    {
                        // With a unit key, only the two peak powers are converted from dBm;
                        // attenuations are level differences and the frequencies stay in hertz.
                        if (this.DataDictionary.Contains(ParamKeys.YSCALEUNIT))
                        {
                            tempScpiResults[0] = ((IParameter<double>)m_overallShouAttenResult).Value;
                            tempScpiResults[1] = ((IParameter<double>)m_lowerShouAttenResult).Value;
                            tempScpiResults[2] = ((IParameter<double>)m_upperShouAttenResult).Value;

                            // Converted with the current Y-axis unit and impedance.
                            tempScpiResults[3] = YAxisConversion.ConvertFromDbm(
                                ((IParameter<double>)m_lowerMaxShouPowerResult).Value,
                                DataDictionary.SafeGet<IAmplitudeUnitParameter>(ParamKeys.YSCALEUNIT),
                                DataDictionary.SafeGet<IImpedanceParameter>(ParamKeys.IMPEDANCE_OHM));

                            tempScpiResults[4] = ((IParameter<double>)m_lowerMaxShouFreqResult).Value;

                            tempScpiResults[5] = YAxisConversion.ConvertFromDbm(
                                ((IParameter<double>)m_upperMaxShouPowerResult).Value,
                                DataDictionary.SafeGet<IAmplitudeUnitParameter>(ParamKeys.YSCALEUNIT),
                                DataDictionary.SafeGet<IImpedanceParameter>(ParamKeys.IMPEDANCE_OHM));

                            tempScpiResults[6] = ((IParameter<double>)m_upperMaxShouFreqResult).Value;
                        }
                        else
                        {
                            // Without a unit key, all seven stored values are returned unchanged,
                            // NaN included for any result not yet computed.
                            tempScpiResults[0] = ((IParameter<double>)m_overallShouAttenResult).Value;
                            tempScpiResults[1] = ((IParameter<double>)m_lowerShouAttenResult).Value;
                            tempScpiResults[2] = ((IParameter<double>)m_upperShouAttenResult).Value;
                            tempScpiResults[3] = ((IParameter<double>)m_lowerMaxShouPowerResult).Value;
                            tempScpiResults[4] = ((IParameter<double>)m_lowerMaxShouFreqResult).Value;
                            tempScpiResults[5] = ((IParameter<double>)m_upperMaxShouPowerResult).Value;
                            tempScpiResults[6] = ((IParameter<double>)m_upperMaxShouFreqResult).Value;
                        }
                    }
                    break;
            }
            return tempScpiResults;
        }
        #endregion
        #endregion
        #endregion
    }
}
