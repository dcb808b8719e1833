using System;
using System.Collections;
using System.IO;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Dsp.FourierTransform;
using BriroDor.BackusDsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog.files.Common;
using Agilent.TMFramework.InstrumentIO;
using Microsoft.Win32;
using Keysight.Ccl.Api;
using Xsa.Measurement.Core;
using static BriroDor.MAC.IFGainEnums;
using DateTime = System.DateTime;
using IFTypes = Agilent.Physics.IFTypes;
using Keysight.SA.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.ComplexSpectrum {
    /// <summary>
    /// Serves to setup the parameters for the MAC
    /// </summary>
    public class SetupMac 
    {
        #region Private Variables
        private MAC.ComplexSpectrum _MacMeas;
        private IDataDictionary _data;

        // Parameters
        private IFrequencyParameter _Span;
        private IBooleanParameter _DoYAutoScale_Spec;
        private IBooleanParameter _DoYAutoScale_IQ;

        private bool _useExtGainBtsMs;
        private bool _FastCaptureSupported;
        private bool _UseAutoIFType = true;

        private double _EstiPeakPower;
        private double _rfPowerRange;
        private double _CenterFrequency;
        private bool _useMPAdapter;
        private IBooleanParameter _MPAdapterPreamp;
        protected bool _AutoRangeState;    
    
        // Fe Gain Parameters
        protected IDoubleParameter _FeGain;
        protected IEnumParameter _FeGainMode;
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain.AutoRangeResults _AutoRangeResults;
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain _AutoFeGainMop;
        private const string _DebugDirectory = @"C:\Temp";     //Alias for directory where you can write.
        private ActiveIFDatabase _ActiveIFDB;

        private IMessageService _MessageService;

        private SetupAssistant _setupAssistant;

        #region Properties
        public double AmpCorrection { get; set; }
        public double MPARxAmpCorrection { get; set; }
        public MultiportAdapterInputPort MPAdapterGlobalInputPort { get; set; }


        #endregion
        #endregion
        /// <summary>
        /// Constructor creates an instance of the SetupMac using the Mac and the data dictionary.
        /// </summary>
        /// <param name="data">An instance of the interface IDataDictionary</param>
        /// <param name="macMeas">An instance of the MAC</param>
        /// <param name="measurementConfig">An instance of the Measuremebnt Config to be able to use the SetupAssistant.</param>
        /// 
        public SetupMac(MeasurementBase meas, MAC.ComplexSpectrum macMeas, IDataDictionary data, IMeasConfig measurementConfig) {
            // Initialize must run first because the SetupAssistant below is built from _MacMeas,
            // which Initialize assigns.
            Initialize(macMeas, data, measurementConfig);

            _setupAssistant = new SetupAssistant(meas, _MacMeas);

            if (meas.MeasConfig.SupportAmpcor) {
                // Operations are added here but only run when SetMacOnSetup calls
                // _setupAssistant.Run(), after every direct MAC assignment.
                _setupAssistant.AddOperation(new AmpcorAssignOperation(_setupAssistant, _MacMeas.AmpcorHandler));
            }

            if (meas.MeasConfig.SupportMPAdapterAmpcor) {
                _setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(_setupAssistant, _MacMeas.MPAdapterAmpcorHandler));
            }

            if (IoUtils.RFInputPowerRangingAvailable) {
                _setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        /// <summary>
        /// Initialize the class.
        /// </summary>
        /// <param name="macMeas">The MAC setup by this mode.</param>
        /// <param name="data">DataDictionary the MAC will get some of its parameter values from.</param>
        /// <param name="measurementConfig">The measurement configuration.</param>
        private void Initialize(MAC.ComplexSpectrum macMeas, IDataDictionary data, IMeasConfig measurementConfig) {
            _MacMeas = macMeas;
            _data = data;
            _useExtGainBtsMs = measurementConfig.UseExtGainBtsMs;
            _UseAutoIFType = measurementConfig.UseAutoIFType;
            _FastCaptureSupported = measurementConfig.SupportFastCapture;

            _Span = _data.SafeGet<IFrequencyParameter>("SPEC_Span");

           _DoYAutoScale_Spec = _data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_Spec");
           _DoYAutoScale_IQ = _data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_IQ");
     
             // When auto front-end gain is not available, _AutoFeGainMop stays null, and
             // AutoFeGain checks for that before using it.
             if (IoUtils.AutoFeGainAvailable() == true) {
                _AutoFeGainMop = new AutoFeGain(_data);
            }
            
            _FeGainMode = _data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            _ActiveIFDB = _data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            _MessageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// SetupMac will setup the parameters of the FFT.
        /// </summary>
        public void SetMacOnSetup() {
            SetupOtherParameters();
            SetupIFBwParameters();
            SetupFftParams();
            double maxCurrentFftPwr = _data.SafeGetValue<double>("SPEC_MaxCurrentFftPwr"); //Initialize the FFT pwr with the highest FFT pwr acquired, so far.
            // The mode is read once so all branches below act on the same value. Off sets
            // attenuation and preamp. Manual sets the user's front-end gain and mode but no
            // attenuation. Any other mode runs the automatic front-end gain path.
            ManualAutoOff LocalFeGainMode = (ManualAutoOff) ((IDataObject) _FeGainMode).Value; //Store the current mode to see if it changes.
            if (LocalFeGainMode == ManualAutoOff.Off) {
                SetupAttenParameters();
            } else if (LocalFeGainMode != ManualAutoOff.Manual) {
                if (IoUtils.AutoFeGainAvailable() == true) {
                    SetupFeGainParameters();
                }
                   
                if (IoUtils.RFInputPowerRangingAvailable) {
                    // With RF input power ranging, the trigger setup gets the requested power
                    // range instead of the largest FFT power measured so far.
                    maxCurrentFftPwr = _rfPowerRange;
                }
            } else {
                _FeGain = _data.SafeGet<IDoubleParameter>("FrontEnd Gain");
                _MacMeas.FeGain = _FeGain.Value;
                _MacMeas.FeGainMode = LocalFeGainMode;
            }     
            // External gain goes to the MAC as negative attenuation, so an ExtGainDb of 10 becomes
            // an ExternalAtten of -10.
            _MacMeas.ExternalAtten = -1 * _data.SafeGetValue<double>("ExtGainDb");
            SetupIFGain();
            SetupBbiqRangeParams();
            // This runs after the gain and attenuation settings and receives whichever power
            // reference was chosen above.
            TriggerUtils.SetMacParameters(_MacMeas, _data, maxCurrentFftPwr);

            if (_FastCaptureSupported) {
                SetupFastCapture();
            }

            SetupDiagAcqParams();
            // This runs last so the added operations (amplitude corrections, RF range) act on a
            // fully configured MAC.
            _setupAssistant.Run();

            // Tell the graph not to auto scale in Y direction 
            _DoYAutoScale_Spec.Value = false;
            _DoYAutoScale_IQ.Value = false;
        }


        /// <summary>
        /// EstimateAcquisitionParameters sets some parameters that the MAC computed 
        /// after MAC.EstimateAcquisitionParameters(false) was called.
        /// </summary>
        public void SetupAfterPredictSettings() {

            // Need to adjust the ACQ PTS to fit maximum time capture?
            // Span is the only parameter that impacts the sample rate.
            // ResBw only impacts the Acq Pts.
            // Window Type is set from ResBw and its calculation uses Physics.
            double actualSampleRate = _data.SafeGet<IFrequencyParameter>("SPEC_SampleRate").Value;
            bool windowPointsTooBig = _data.SafeGet<IBooleanParameter>("SPEC_WindowPointsTooBig").Value;

            // Only LimitAcqPoints changes the resolution bandwidth. It does not change the sample
            // rate.
            if (windowPointsTooBig) {
                LimitAcqPoints(actualSampleRate);
            }

            // Are we limited by maximum sample rate?
            // This is only possible when the span increases
            // Note that the sample rate is only dependent on span for a given IFPath, and the above
            // antialias code won't adjust that.
            // Note: zero-span, in which the sample rate can also hit the max limit is handled on instrument
            if (!UnsupportedFeature.Enabled("ExternalDif_Sim") && _Span.Value > actualSampleRate) {
                LimitSpan(actualSampleRate);
            }

            // Set the FFT Length and Window Length.
            int fftWindowLength = _data.SafeGet<IIntParameter>("SPEC_FftWindowLength").Value;
            int maxAcqPoints = _data.SafeGet<IIntParameter>("SPEC_ActualAcqPoints").MaxValue;

            // The FFT window is clamped to the largest acquisition point count the parameter
            // allows. The user is warned because the points actually used differ from the
            // requested ones.
            if (fftWindowLength > maxAcqPoints) {
                fftWindowLength = maxAcqPoints;
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostWarningMsg(StatusQuestionableIntegrity.SettingModified.BitSetValue, "Point Quantities Limited");
            }

            // AcquisitionPoints and the window length get the clamped value. The FFT length is
            // read again from the dictionary.
            _MacMeas.AcquisitionPoints = fftWindowLength;
            _MacMeas.WindowLengthInPoints = fftWindowLength;
            _MacMeas.FftLengthInPoints = _data.SafeGet<IIntParameter>("SPEC_FftLengthInPoints").Value;
            // Runs again here with the sample rate settled by the predicted settings, after
            // SetupOtherParameters ran it with the earlier rate.
            AdjustHwAveragingPoints(actualSampleRate);

            // To make autorange more efficient, we want to start with a low maximum, then get more range as needed.
            _MacMeas.FftLengthInPointsMaximum = 524288;
        }

        // Set up several of the common MAC parameters
        private void SetupOtherParameters() {

            // Samples are delivered as separate real and imaginary values, which the complex
            // spectrum processing uses.
            _MacMeas.DataFormat = Agilent.SAPhysics.SweptBuckets.DataFormat.UnpackedRealImaginary;

            double sampleRate = ((IParameter<double>)_data.SafeGet<IFrequencyParameter>("SPEC_SampleRate")).Value;
            // Hardware averaging depends on the sample rate, so it is set up before the rest of
            // the acquisition.
            AdjustHwAveragingPoints(sampleRate);
            AssignOperationUtility.SetupCenterFrequency(_MacMeas, _data.SafeGet<IFrequencyParameter>("Center Frequency"));

            _MacMeas.VideoDecimation = _data.SafeGet<IIntParameter>("SPEC_Decimation").Value;
            _MacMeas.PreSelectorOffset = _data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;

            _MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(_data);
            _MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_data);
            _MacMeas.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(_data);

            if (_data.SafeGet<IBooleanParameter>("SPEC_AdcDitherState").Value) {
                _MacMeas.ADCDither = PhysicsEnums.AdcDither.Enabled;
            } else {
                _MacMeas.ADCDither = PhysicsEnums.AdcDither.Disabled;
            }

            IIntParameter lowphaseNoise = _data.SafeGet<IIntParameter>("Phase Noise Opt") as IIntParameter;

            Hashtable platformData = _data.SafeGet<Hashtable>("PlatformDatabase");
            // The platform database must contain an LOMapping entry, because the LO mode below is
            // computed from it.
            ILoMapping LoMapping = platformData["LOMapping"] as ILoMapping;

            _MacMeas.LoDither = _data.SafeGet<IBooleanParameter>("LoDither").Value;

            _MacMeas.LoMixingMode = _data.SafeGet<IEnumParameter<ImageShiftMixingLockEnum>>("LoMixingMode").Value;

            IMeasConfig config = _data.SafeGet<IMeasConfig>("MeasConfig");
            PNOMappingTable pnoMappingTable = config.PhaseNoiseOptionTable;
            // The LO mode comes from the installed phase noise option, mapped through the
            // measurement's option table for analyzing acquisitions.
            _MacMeas.LOMode = MacEnumConverter.ToMacEnum(LoMapping.Mapping(lowphaseNoise.Value, AcquisitionTech.Analyzing, 0, double.NaN, pnoMappingTable));
        }

        // Set up the IF Bw parameters
        private void SetupIFBwParameters() {

            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable) {
                _MacMeas.ArbitrarySampleRate = true;
            }
            double preFFTBw = _data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW").Value;

            //Set the IF Path
            IFPathSelection path = (IFPathSelection) ((IDataObject) _data.SafeGet<IEnumParameter>("IFPathSelection")).Value;
            // Each low-noise variant uses the same MAC IF type as its normal path. Invalid and
            // unlisted selections fall back to FastWideBand10MHz.
            switch (path) {
                case IFPathSelection.Path10MHz:
                case IFPathSelection.Path10MHzLowNoise:
                    _MacMeas.IFType = IFTypes.EMXx10;
                    break;
                case IFPathSelection.Path25MHz:
                case IFPathSelection.Path25MHzLowNoise:
                    _MacMeas.IFType = IFTypes.EMXx25;
                    break;
                case IFPathSelection.Wide:
                case IFPathSelection.WideLowNoise:
                case IFPathSelection.Wide_386kHz:
                    _MacMeas.IFType = IFTypes.Wide;
                    break;

                case IFPathSelection.Wide_50kHz:
                case IFPathSelection.Wide_50kHzLowNoise:
                    _MacMeas.IFType = IFTypes.Wide_50kHz;
                    break;

                case IFPathSelection.Path40MHz:
                case IFPathSelection.Path40MHzLowNoise:
                    _MacMeas.IFType = IFTypes.Path40;
                    break;

                case IFPathSelection.Invalid:
                default:
                    _MacMeas.IFType = IFTypes.FastWideBand10MHz;
                    break;
            }

            _MacMeas.ExtendIfFlatness = _data.SafeGet<IBooleanParameter>("SPEC_ExtendIfFlatness").Value;

            _MacMeas.Span = _data.SafeGet<IFrequencyParameter>("SPEC_Span").Value;
            _MacMeas.IFBW = preFFTBw;
            // This holds the channel filter bandwidth ratio, not an absolute bandwidth.
            _MacMeas.ChannelFilterBandwidth = _data.SafeGet<IDoubleParameter>("SPEC_ChannelFilterBwRatio").Value; //for channel filter shape only !

            ChannelFilterType iFFilterShape = (ChannelFilterType) ( (IDataObject) _data.SafeGet<IEnumParameter>("SPEC_IFFilterShape")).Value;

            // Only one shape is set. With the channel filter active it gets the channel filter
            // shape, otherwise the RBW filter shape is set.
            if (IFPathStateHelpers.IsChannelFilterActive(_data)) {
                _MacMeas.ChannelFilterShape = EnumMappingUtils.MapChannelFilterTypeToMacChannelFilterShape(iFFilterShape);
            } else {
                _MacMeas.FilterShape = EnumMappingUtils.MapChannelFilterTypeToMacRBWType(iFFilterShape);
            }

            if (!_data.SafeGet<IBooleanParameter>("SPEC_PreAdcFilterState").Value) {
                _MacMeas.PreFilterEnable = PhysicsEnums.PreFilterEnable.Off;
            } else {
                _MacMeas.PreFilterEnable = PhysicsEnums.PreFilterEnable.On;
            }

            // Alpha only applies to the channel filter, so the MAC keeps its earlier alpha when no
            // channel filter is active.
            if (IFPathStateHelpers.IsChannelFilterActive(_data)) {
                _MacMeas.ChannelFilterAlpha = _data.SafeGet<IDoubleParameter>("FilterAlpha").Value;
            }
        }

        // Set up the FFT parameters...
        private void SetupFftParams() {
            _MacMeas.WindowDelay = _data.SafeGet<IDoubleParameter>("SPEC_FftWindowDelay").Value;
            _MacMeas.WindowShape = (WindowShape) ( (IDataObject) _data.SafeGet<IEnumParameter>("SPEC_FftWindowType")).Value;
            _MacMeas.MagPhsDeltaEnable = _data.SafeGet<IBooleanParameter>("SPEC_MagPhsDeltaEnabled").Value;
        }
        
        // Set up various front end gain parameters
        private void SetupFeGainParameters() {
            _FeGain = _data.SafeGet<IDoubleParameter>("FrontEnd Gain");

            _rfPowerRange = ((IParameter<double>)_data.SafeGet<IAmplitudeParameter>("RangeInDbm")).Value;
            _useMPAdapter = _data.SafeGet<IBooleanParameter>("Multiport Adapter Used").Value;
            _MPAdapterPreamp = _data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
            MPAdapterGlobalInputPort = (MultiportAdapterInputPort)((IDataObject)_data.SafeGet<IEnumParameter>("Multiport Adapter Input Port")).Value;

            // AutoFeGain may overwrite _FeGain.Value, so it has to run before the gain is copied
            // to the MAC.
            AutoFeGain();

            _MacMeas.FeGain = _FeGain.Value;
            _MacMeas.FeGainMode = (ManualAutoOff)((IDataObject)_FeGainMode).Value;
        }

        // For Auto FeGain (Internal Auto Range), turn on the Preselector and setup FeGainAutoOnce 
        private void AutoFeGain() {
            RfInputPort rfInputPort = (RfInputPort) ( (IDataObject) _data.SafeGet<IEnumParameter>("RF Input Port")).Value;

            AmpCorrection = 0;
            MPARxAmpCorrection = 0;

            // Only one correction is computed: the analyzer input correction without the multiport
            // adapter, or the adapter correction with it. The other stays 0.
            if (_useMPAdapter != true) {
                AmplitudeCorrections ampCorrections = new AmplitudeCorrections();
                AmpCorrection = ampCorrections.GetAmplitudeCorrection(_MacMeas.CenterFrequency, rfInputPort);
            } else {
                MPAdapterAmplitudeCorrections MPAdapterampCorrections = new MPAdapterAmplitudeCorrections();
                MultiportAdapterInputPort mpAdapterInputPort = MPAdapterGlobalInputPort;
                MPARxAmpCorrection = MPAdapterampCorrections.GetMPAdapterAmplitudeCorrection(_MacMeas.CenterFrequency, mpAdapterInputPort);
            }

            double AmpCorrs = AmpCorrection + MPARxAmpCorrection;
            double extGain = _data.SafeGetValue<double>("ExtGainDb");
            // The estimated peak is the requested range minus corrections and external gain. For
            // example, 0 dBm range, 2 dB correction and 10 dB external gain give -12 dBm.
            _EstiPeakPower = _rfPowerRange - AmpCorrs - extGain;
            _CenterFrequency = _data.SafeGet<IDoubleParameter>("Center Frequency").Value;
            // Without the auto gain operation, only an assert fires. The front-end gain, adapter
            // preamp and range state keep their previous values.
            if (_AutoFeGainMop == null) {
                AssertUtil.DebugAssert("Unable to create _AutoFeGainMop in the ComplexSpectrumMeas.", (_AutoFeGainMop != null), "", "", null);
            } else {
                // The centre frequency and the gain calculation are done under the shared data
                // lock so they use one consistent set of parameters.
                lock (Keysight.SA.Data.DataObject.SyncRoot) {
                    _AutoFeGainMop.CentFreq = _CenterFrequency;
                    _AutoRangeResults = _AutoFeGainMop.CalcFeGain(_EstiPeakPower);
                }

                _FeGain.Value = _AutoRangeResults.FeGain;
                _MPAdapterPreamp.Value = _AutoRangeResults.MpaPreAmpState;
                // Records whether the gain search found a setting that covers the estimated peak.
                _AutoRangeState = _AutoRangeResults.RangeSuccess;
            }
        }

        // Setup the attenuaton parameters
        private void SetupAttenParameters() {
            _MacMeas.MechAttenuation = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            _MacMeas.ElecAttenuation = _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;
            _MacMeas.ElecAttBypass = _data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;

            IRelativeAmplitudeParameter secondAtten = _data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
            // A disabled second attenuator is not written, so the MAC keeps its earlier value.
            if (secondAtten.Enabled) {
                _MacMeas.SecondInputAttenuation = ((IParameter<double>)secondAtten).Value;
            }
            bool preampState = _data.SafeGet<IBooleanParameter>("Internal Preamp").Value;
            PreampBand preampBand = (PreampBand) ( (IDataObject) _data.SafeGet<IEnumParameter>("Internal Preamp Band")).Value;
            // The preamp is switched on only for a known band. A disabled preamp or an unlisted
            // band both give Off.
            if (preampState) {
                switch (preampBand) {
                    case PreampBand.Low_Band:
                        _MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Low;
                        break;
                    case PreampBand.High_Band:
                        _MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.High;
                        break;
                    default:
                        _MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
                        break;
                }
            } else {
                _MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
            }
        }
        // Setup the BBIQ range parameters
        private void SetupBbiqRangeParams() {
            _MacMeas.BbiqIRange = (BbiqGainRange) ( (IDataObject) _data.SafeGet<IEnumParameter>("BBIQ I Range")).Value;
            _MacMeas.BbiqQRange = (BbiqGainRange) ( (IDataObject) _data.SafeGet<IEnumParameter>("BBIQ Q Range")).Value;
        }
        // Setup the IF Gain parameters
        private void SetupIFGain() {
            IBooleanParameter ifGainUse = _data.SafeGet<IBooleanParameter>("SPEC_IFGainHW");
            IEnumParameter ifGainState = _data.SafeGet<IEnumParameter>("SPEC_IFGainState") as IEnumParameter;
            IRelativeAmplitudeParameter ifGainOffset = _data.SafeGet<IRelativeAmplitudeParameter>("IFGainOffset");
          
            // Unlisted IF gain states are treated as Autorange.
            switch ((AutoIfGainState) ((IDataObject)ifGainState).Value) {
                case AutoIfGainState.High:
                    _MacMeas.IFGainState = IFGainState.UseHighHwGainState;
                    break;
                case AutoIfGainState.Low:
                    _MacMeas.IFGainState = IFGainState.UseLowHwGainState;
                    break;
                case AutoIfGainState.Autorange:  
                default:
                    _MacMeas.IFGainState = IFGainState.Autorange;
                    break;
            }
            _MacMeas.IFGainOffset = _data.SafeGet<IRelativeAmplitudeParameter>("IFGainOffset").Value;
        }

        // Set up the fast capture parameters...
        private void SetupFastCapture() {
            _MacMeas.FastCaptureActivated = _data.SafeGet<IBooleanParameter>("FastCaptureActivated").Value;
            _MacMeas.FastCaptureLength = _data.SafeGet<IInt64Parameter>("FastCaptureLength").Value;
            IEnumParameter fastCaptureDataFormat = _data.SafeGet<IEnumParameter>("FastCaptureDataFormat");
            IFrequencyParameter preFFTBw = _data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
            _MacMeas.FastCaptureDataFormat = FastCaptureCommon.GetFastCaptureDataFormat(fastCaptureDataFormat, preFFTBw);
        }

        // Set up the diagnostic file parameters.
        private void SetupDiagAcqParams() {
            _MacMeas.DataSourceLocationType = (PhysicsEnums.LocationType)((IDataObject)_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType)).Value;
            _MacMeas.DataSourceLocation = _data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            _MacMeas.DataSourceSimulationType = (PhysicsEnums.SimulationType)((IDataObject)_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType)).Value;
        }

        // In some cases, we need to adjust window length so the resulting FFT size will be up to our usual 8192 points.
        // ACQ pts is more than the FFT can use so we need to reduce the ACQ points to let all ACQ points be used
        // for FFT. This is a work around to accommodate the large number of points imposed by our PRsr Normal resolution bandwidth
        // asssumption.
        private void LimitAcqPoints(double sampleRate) {
            IFrequencyParameter resBw = _data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
            IEnumParameter WindowShape = _data.SafeGet<IEnumParameter>("SPEC_FftWindowType");
            double WindowShapeFactor = GetWindowShapeFactor(WindowShape);
            double sweepTime = _data.SafeGet<ITimeParameter>("SPEC_SweepTime").Value;

            IBooleanParameter deferRestart = _data.SafeGet<IBooleanParameter>("SPEC_DeferRestart");
            // The deferred-restart flag is raised before the resolution bandwidth is rewritten.
            // LimitSpan raises the same flag.
            deferRestart.Value = true;

            // The RBW is set so that one window fills the sweep time. For example, a factor of 1.5
            // and a 1 ms sweep give 1.5 kHz.
            resBw.Value = (WindowShapeFactor) / sweepTime;
        }

        // If using HW vector averaging, we need to adjust the number of points to be integer multiple of ratio of point rate to sweep time.
        private void AdjustHwAveragingPoints(double sampleRate) {
            //Only when HW vector averaging is available for the current path.
            if (IFPathStateHelpers.IsHWVectorAverageAvailableForCurPath(_data)) {
                int hwAvg = _data.SafeGet<IIntParameter>("HwAveraging").Value;
                // An averaging count of 0 or 1 means plain sampling with one accumulation.
                if (hwAvg <= 1) {
                    _MacMeas.AccumulationCount = 1;
                    _MacMeas.AccumulationMode = MAC.AccumulationMode.Sample;
                    return;
                }
                // When the averaging condition fails, an advisory is posted and the accumulation
                // settings written earlier are left unchanged.
                if (HwAvgUtilities.CheckHwAvgCondition(_data, "SPEC_SampleRate", "SPEC_SweepTime") == false) {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.HwAvgValueReduced));
                    return;
                }
                _MacMeas.AccumulationMode = MAC.AccumulationMode.Period;
                _MacMeas.AccumulationCount = hwAvg;

                ActiveIFDatabase activeIFDB = _data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
                int HwAvgAcqPointLimit = activeIFDB.GetHwAvgAcqPointLimit();
                double sweepTime = _data.SafeGet<ITimeParameter>("SPEC_SweepTime").Value;
                TriggerSource triggerSource = (TriggerSource) ((IDataObject) _data.SafeGet<IEnumParameter>("TriggerSource")).Value;
                ITimeParameter periodicIntervalParam = _data.SafeGet<ITimeParameter>("Periodic Timer Period");

                // When not in Free-Run mode, set the Periodic Timer Period equal to the sweep time.
                if (triggerSource != TriggerSource.Free_Run &&
                    !CompareUtil.CompareEqualsEps(periodicIntervalParam.Value, sweepTime)) {
                    periodicIntervalParam.Value = sweepTime;
                }

                // calculate the expected sweep points
                double expectedPts = periodicIntervalParam.Value * sampleRate;
                int expectedSweepPoints = ConvertUtil.SafeConvertToInt32(expectedPts); // result is rounded
                double diff = expectedPts - Math.Truncate(expectedPts);
                _MacMeas.AccumulationPeriod = expectedSweepPoints;
                return;
            }
        }


        // Get the shape factor for the current FFT window
        private double GetWindowShapeFactor(IEnumParameter WindowShape) {
            double WindowShapeBw3dB = 0.0;

            // The window enum value indexes WindowBw3dB directly, so the enum order must match the
            // table order.
            WindowShapeBw3dB = Constants.WindowBw3dB[(int) ( (IDataObject) WindowShape).Value];

            return WindowShapeBw3dB;
        }

        // Work around for the zero span max sample rate HW limitation.
        private void LimitSpan(double sampleRate) {
            // The old span is captured before it is overwritten so the debug dump can report it.
            double prevSpan = _Span.Value;
            bool doDebug = false;
            if (doDebug) {
                DebugLimitSpan(prevSpan);
            }

            _Span.Value = (sampleRate);

            // We need to set the MAC Span again so the if path remains appropriate for the span.
            _MacMeas.Span = _Span.Value;

            IBooleanParameter deferRestart = _data.SafeGet<IBooleanParameter>("SPEC_DeferRestart");
            deferRestart.Value = true;

            // The message shows the formatted span after clamping.
            _MessageService.PostWarningMsg(ScpiStatusNumber.Settings_Change_Adjustment, "Span limited to " + _Span.FormattedValue);

        }

        private void DebugLimitSpan(double prevSpan) {
            Hashtable physicsVariables = _MacMeas.GetVariables();
            string now = DateTime.Now.ToString("MMMdd_HH.mm");
            // The file name holds month, day, hour and minute. Two dumps in the same minute reuse
            // one name, and CreateText overwrites the earlier file.
            string fileName = _DebugDirectory + "\\SPEC_" + now + ".txt";
            StreamWriter spanFile = File.CreateText(fileName);
            try {
                spanFile.WriteLine("Previous Span: " + prevSpan);
                spanFile.WriteLine("MAC SampleInterval : " + _MacMeas.SampleInterval);
                spanFile.WriteLine("MAC SampleInterval : " + _MacMeas.SampleInterval);
                spanFile.WriteLine("MAC CenterFreq : " + _MacMeas.CenterFrequency);
                spanFile.WriteLine("MAC IFBw : " + _MacMeas.IFBW);
                spanFile.WriteLine("MAC MechAtten : " + _MacMeas.MechAttenuation);
                IFrequencyParameter preFftBwParam = _data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
                spanFile.WriteLine("IFBw Value: " + preFftBwParam.Value);
                spanFile.WriteLine("IFBw MaxValue: " + preFftBwParam.MaxValue);
                                
                ActiveIFDatabase activeIFDB = _data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
                string name = (string) activeIFDB.CurrentPath["Name"];
                spanFile.WriteLine("ActiveIFDB Current Path : " + name);
                double IFBw = (double) activeIFDB.CurrentPath["MaxIFBw"];
                spanFile.WriteLine("ActiveIFDB DIF_MaxIFBw : " + IFBw);
                
               
                IEnumParameter testP = _data.SafeGet<IEnumParameter>("IFPathSelection");
                spanFile.WriteLine("IFPathSelection : " + ((IDataObject)testP).Value);

                spanFile.WriteLine("======== DataDictionary Params ==========");
                foreach (string s in _data.Keys) {
                    // Null entries are skipped because ToString cannot be called on them.
                    if (_data[s] != null) {
                        spanFile.WriteLine(s + "," + _data[s].ToString());
                    }
                }

                spanFile.WriteLine("======== Physics Params ==========");
                foreach (Object key in physicsVariables.Keys) {
                    if (physicsVariables[key] != null) {
                        spanFile.WriteLine(key.ToString() + "," + physicsVariables[key].ToString());
                    }
                }
            } finally {
                // The file is closed even if a write throws partway through.
                spanFile.Close();
            }
        }
    }
}
