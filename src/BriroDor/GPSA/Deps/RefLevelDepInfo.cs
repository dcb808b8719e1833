/*
 * Computes the allowed range of the user-facing reference level and keeps the internal reference
 * level equal to the UI value minus the reference level offset. Adjust adds the attenuation,
 * offset, losses and gains to the mixer level limits, takes the lowest of several ceilings, and
 * writes the minimum and maximum to the UI parameter. Platform constants are read once from the
 * platform database during construction. Whenever one of the superiors changes, Adjust runs again,
 * so each new attenuation, preamp or gain setting moves the range.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.GPSA.Deps
{
    public class RefLevelDepInfo : DataObjDepInfo
    {
        private IAmplitudeParameter _refLevel;
        private IAmplitudeParameter _refLevelUI;
        private IRelativeAmplitudeParameter _mechAtten;
        private IRelativeAmplitudeParameter _totalAtten;
        private IBooleanParameter _mechAttenAuto;
        private IBooleanParameter _elecAttenOn;
        private IRelativeAmplitudeParameter _offsetUI;
        private IAmplitudeParameter _maxMxrLvl;
        private IEnumParameter _preampMode;
        private SweptIFGainEnumParam _sweptIFGain;
        private FftIFGainEnumParam _fftIFGain;
        private IBooleanParameter _sweptIFGainAuto;
        private IBooleanParameter _fftIFGainAuto;
        private SweepTypeHWEnumParam _sweepType;
        private IRelativeAmplitudeParameter _extGainPreampDb;
        private IEnumParameter _microwavePathControl;
        private IAmplitudeParameter _heatLimitedMaxRefLevel;
        private IRelativeAmplitudeParameter _rfIOLoss;
        private IEnumParameter _inputPort;


        //These are all for my max ref level calcs
        private double _rFPreampGainDb;
        private double _uWPreampGainDb;
        private double _maxMechAtten;
        private bool _singleAtten;
        private bool _singleLimitedAtten;
        private double _twodbstepMaxFreq;
        private IBooleanParameter _measPreset;
        private IBooleanParameter _usbPreampConnection;
        private IRelativeAmplitudeParameter _usbPreampGainDb;

        private IFrequencyParameter _centerFreq;
        private IFrequencyParameter _span;
        private IBooleanParameter _isHyraxBand;
        private IRelativeAmplitudeParameter _secondInputAtten;
        /// <summary>
        /// Keeps its default of 0.0 when the platform database has no MaxRefLevel_RF2mmWave entry.
        /// </summary>
        private double _MaxRefLevel_RF2mmWave;

        protected static System.Type[] s_superiors = new System.Type[]
        {
            typeof(MechAttenDepInfo), 
            typeof(ElecAttenDepInfo), 
            typeof(MechAttenAutoDepInfo), 
            typeof(ElecAttenOnDepInfo), 
            typeof(PreampModeDepInfo), 
            typeof(RefLevelOffsetDepInfo), 
            typeof(BriroDor.Measurements.RefLevelOffsetStateDepInfo),
            typeof(SignalInputDepInfo),
            typeof(MaxMixerLevelDepInfo),
            typeof(SweptIFGainDepInfo),
            typeof(FftIFGainDepInfo),
            typeof(SweptIFGainAutoDepInfo),
            typeof(FftIFGainAutoDepInfo),
            typeof(YScaleTypeDepInfo),
            typeof(ExtGainPreampDepInfo),
            typeof(SweepTypeHWDepInfo),
            typeof(BriroDor.Measurements.MicrowavePathControlDepInfo),
            typeof(HeatLimitedMaxRefLevelDepInfo),
            typeof(BriroDor.Measurements.UsbPreampConnectionDepInfo),
            typeof(TotalAttenDepInfo)
        };

        /// <summary>
        /// The UI parameter named by refLevelUIName becomes the external object; a null
        /// superiorList falls back to s_superiors.
        /// </summary>
        public RefLevelDepInfo(IDataDictionary info, string reflevelName, string refLevelUIName, System.Type[] superiorList = null)
            : base(info[refLevelUIName],
                   info,
                   superiorList == null ? s_superiors : superiorList)
        {
            Initialize(reflevelName);
        }

        /// <summary>
        /// Uses the default YRefValue UI entry over the ReferenceLevel internal entry.
        /// </summary>
        public RefLevelDepInfo(IDataDictionary info)
            : base(info["YRefValue"],
                   info,
                   s_superiors)
        {
            Initialize("ReferenceLevel");
        }

        private void Initialize(string reflevelName)
        {
            _refLevelUI = this._externalObj as IAmplitudeParameter;
            _mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _totalAtten = _data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            _mechAttenAuto = _data.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            _elecAttenOn = _data.SafeGet<IBooleanParameter>("Electrical Atten State");
            _offsetUI = _data.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            _maxMxrLvl = _data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            _preampMode = _data.SafeGet<IEnumParameter>("Internal Preamp Mode");
            _sweptIFGain = _data.SafeGet<SweptIFGainEnumParam>("Swept IF Gain");
            _extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            _refLevel = _data.SafeGet<IAmplitudeParameter>(reflevelName);
            // The as cast makes this null when the entry is not an IEnumParameter, instead of
            // failing as SafeGet might.
            _microwavePathControl = _data["Microwave Path Control"] as IEnumParameter;
            _sweptIFGainAuto = _data.SafeGet<IBooleanParameter>("Swept IF Gain Auto");
            _fftIFGainAuto = _data.SafeGet<IBooleanParameter>("FftIFGainAuto");
            _fftIFGain = _data.SafeGet<FftIFGainEnumParam>("FftIFGain");
            _sweepType = _data.SafeGet<SweepTypeHWEnumParam>("Sweep Type");
            _heatLimitedMaxRefLevel = _data.SafeGet<IAmplitudeParameter>("MaxRefLevel_HeatLimited");
            _rfIOLoss = _data.SafeGet<IRelativeAmplitudeParameter>("RFIO Loss");
            _inputPort = _data.SafeGet<IEnumParameter>("Input Port");
            System.Collections.Hashtable platformDatabase = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // These platform values are unboxed directly, so a missing key or a value of another
            // type throws during construction.
            _rFPreampGainDb = (double)platformDatabase["PreampLowBandGainDb"];
            _uWPreampGainDb = (double)platformDatabase["PreampHighBandGainDb"];
            _maxMechAtten = (double)platformDatabase["MaxMechAttenuation"];
            _singleAtten = (bool)platformDatabase["SingleAttenuator"];
            _singleLimitedAtten = (bool)platformDatabase["SingleLimitedAttenuator"];
            _twodbstepMaxFreq = (double)platformDatabase["TwodbStepMaxFrequency"];
            if (platformDatabase.ContainsKey("MaxRefLevel_RF2mmWave"))
            {
                _MaxRefLevel_RF2mmWave = (double)platformDatabase["MaxRefLevel_RF2mmWave"];
            }
            _usbPreampGainDb = _data.SafeGet<IRelativeAmplitudeParameter>("UsbPreampGainDb");
            _usbPreampConnection = _data.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            _centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _isHyraxBand = _data.SafeGet<IBooleanParameter>("IsHyraxBand");
            _secondInputAtten = _data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
            _measPreset = _data.SafeGet<IBooleanParameter>("MeasPresetState");
        }

        public override void FirstChange()
        {
            // A missing offset parameter counts as 0 dB, so the internal level then equals the UI
            // value.
            double tmpOffset = (_offsetUI != null) ? _offsetUI.Value : 0.0;
            _refLevel.Value = _refLevelUI.Value - tmpOffset;
            Visited = false;
        }	//End Of FirstChange

        public override void Adjust()
        {
            DependencyInfo ins = _dependencyResolver.Instigator;

            double ExtGainPreampDbAmeasValue = 0.0;
            double tmpOffset = (_offsetUI != null) ? _offsetUI.Value : 0.0;
            // External gain is subtracted from every limit only while its parameter is enabled;
            // otherwise it counts as 0.
            if (_extGainPreampDb.Enabled)
            {
                ExtGainPreampDbAmeasValue = _extGainPreampDb.Value; //external scalar gain
            }

            PreampMode pmode = (PreampMode)_preampMode.Value;
            bool bPreampOn = (pmode != PreampMode.Off);
            double rfjPreampGainDb = 0.0;
            // Any mode other than Off and Low_Band uses the high-band gain, and no preamp gain is
            // counted in the Hyrax band.
            if (bPreampOn && !_isHyraxBand.Value)
            {
                rfjPreampGainDb = ((pmode == PreampMode.Low_Band) ? _rFPreampGainDb : _uWPreampGainDb);
            }

            double IFGenGainDb;

            //When using USB Preamp, Agilent calculation already takes IF into account. For that reason, we won't adjust for same.
            if (_usbPreampConnection.Value)
            {
                IFGenGainDb = 0;
            }
            else
            {
                IFGenGainDb = StateHelpers.GetIFGainDb(_data, _sweepType, _fftIFGainAuto, _fftIFGain, _sweptIFGainAuto, _sweptIFGain,
                    _mechAttenAuto, _totalAtten, _preampMode, _inputPort);
            }

            // This lower bound follows the offset and external gain; with offset 5 and external
            // gain 10 it is -175.
            double maxRefLevel_0dBAtten = -170.0 + tmpOffset - ExtGainPreampDbAmeasValue;

            double totalAttenValue;     //read value for Hyrax will be 24
            if (IoUtils.AttenIsAvailable)
            {
                // With auto mechanical attenuation the limit is computed at the maximum mechanical
                // attenuation, or at 0 with a USB preamp, rather than at the current total.
                if ((_mechAttenAuto.Value.Equals(true)) && (!_isHyraxBand.Value))
                {
                    if (_usbPreampConnection.Value)
                    {
                        totalAttenValue = 0.0;
                    }
                    else
                    {
                        totalAttenValue = _maxMechAtten;
                    }
                }
                else
                {
                    totalAttenValue = _totalAtten.Value;
                }
            }
            else
            {
                totalAttenValue = 70.0;
            }

            // The microwave path gain is subtracted only in the mixer-level limit at 549; the
            // limit at 548 subtracts the USB preamp gain instead.
            double microwavePathControlGainDb = _isHyraxBand.Value ? 0 : StateHelpers.MicrowavePathCtrlGain(this._microwavePathControl);

            double maxRefLevel_HeatLimited = _heatLimitedMaxRefLevel.Value + tmpOffset - ExtGainPreampDbAmeasValue;

            // Let's start with the max mixer level parameter and work back up
            // Take all our fudge factors back into account because the limits we
            // calc here are exclusive of all of them.
            double usbPreampGain = _usbPreampGainDb.Value;

            // Worked example: mixer maximum 10, attenuation 30, offset 0, external gain 0, loss 2,
            // preamp 0, IF gain 0 and USB gain 0 give 42.
            double maxRefLevel = _maxMxrLvl.MaxValue + totalAttenValue + tmpOffset - ExtGainPreampDbAmeasValue + _rfIOLoss.Value - rfjPreampGainDb - IFGenGainDb - usbPreampGain;
            // Same sum as above but starting from the current max mixer level instead of its
            // maximum.
            double maxMxrRefLevel = _maxMxrLvl.Value + totalAttenValue + tmpOffset - ExtGainPreampDbAmeasValue + _rfIOLoss.Value - rfjPreampGainDb - IFGenGainDb - microwavePathControlGainDb;

            // Check for RF2/2.9mm Options
            if (IoUtils.RFInput2mmWaveAvailableAndRF2Selected)
            {
                // On the RF2 input the heat limit is replaced by the platform value plus the
                // second input attenuation and the offset.
                maxRefLevel_HeatLimited = _MaxRefLevel_RF2mmWave + _secondInputAtten.Value + tmpOffset;
            }

            // The overall maximum is the lowest of the heat, maximum-mixer and current-mixer
            // ceilings.
            double maxRefLevel_overall = Math.Min(maxRefLevel_HeatLimited, maxRefLevel);

            maxRefLevel_overall = Math.Min(maxRefLevel_overall, maxMxrRefLevel);

            if (_singleAtten)
            {
                double singleAttenValue;
                if (_singleLimitedAtten)
                {
                    // Convert.ToInt32 rounds to the nearest integer, ties to even, before integer
                    // division truncates to a 10 dB step: 24.6 becomes 25 and then 20.
                    if (AttenDepInfoUtil.GetStopFrequency(_centerFreq, _span) < _twodbstepMaxFreq)
                        singleAttenValue = (Convert.ToInt32(totalAttenValue) / 10) * 10;  //Step is 10dB
                    else
                        singleAttenValue = totalAttenValue; //step is 2dB
                }
                else
                    singleAttenValue = (totalAttenValue < 20.0) ? (0.0) : (20.0);   //Step = 20dB
                // The single attenuator limit is 18 dB above the stepped attenuation, shifted by
                // the offset, external gain and loss.
                double refLevelSingleAttenLimit = 18.0 + singleAttenValue + tmpOffset - ExtGainPreampDbAmeasValue + _rfIOLoss.Value;
                maxRefLevel_overall = Math.Min(maxRefLevel_overall, refLevelSingleAttenLimit);
            }
            else
            {
                if (_elecAttenOn.Value)  //need to check this because the elec atten is fixed at 18dBm!!
                {
                    // Applies only with two attenuators, and uses the mechanical attenuation
                    // instead of the total.
                    double refLevelMechAttenLimit = 18.0 + _mechAtten.Value + tmpOffset - ExtGainPreampDbAmeasValue + _rfIOLoss.Value;
                    maxRefLevel_overall = Math.Min(maxRefLevel_overall, refLevelMechAttenLimit);
                }
            }


            // When the new maximum is below the current minimum, the minimum is lowered first so
            // the maximum is never set beneath it; otherwise the maximum is raised first.
            if (maxRefLevel_overall < _refLevelUI.MinValue)
            {
                _refLevelUI.MinValue = maxRefLevel_0dBAtten;
                _refLevelUI.MaxValue = maxRefLevel_overall;
            }
            else
            {
                _refLevelUI.MaxValue = maxRefLevel_overall;
                _refLevelUI.MinValue = maxRefLevel_0dBAtten;
            }

            // After an offset or offset state change, or while MeasPresetState is set, the UI
            // value is rebuilt from the internal level so the internal level holds and the shown
            // value moves by the offset.
            if ((ins is RefLevelOffsetDepInfo) || (bool)_measPreset.Value || (ins is BriroDor.Measurements.RefLevelOffsetStateDepInfo))
            {
                _refLevelUI.Value = _refLevel.Value + tmpOffset;
            }
            //***THIS CAN NEVER BE COMMENTED OUT***
            //We need to do this at the end, since setting _refleveui.value changes _refLevel.value through the fudge factor
            _refLevel.Value = _refLevelUI.Value - tmpOffset;
        }
    }
}  //namespace BriroDor.GPSA.Deps
