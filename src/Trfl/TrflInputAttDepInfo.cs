using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using Agilent.TMFramework;
using System;
using BriroDor.Measurements.NoiseFigure;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.Trfl
{
    /// <summary>
    /// This class is the dependency info class for TR/FL Input Attenuation
    /// </summary>
    public class TrflInputAttDepInfo : DataObjDepInfo
    {
        private IIntParameter _tunedRange;
        private IBooleanParameter _rfInputRangingMode;
        private IRelativeAmplitudeParameter _inputAtt;
        private IBooleanParameter _range1RfInputRanging;
        private IRelativeAmplitudeParameter _range1InputAtten;
        private static string[] _sups = new string[] { "TunedRange", "Range1Attenuation" };

        public TrflInputAttDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten"),dic, _sups)
        {
            _tunedRange = dic.SafeGet<IIntParameter>("TunedRange");
            _rfInputRangingMode = dic.SafeGet<IBooleanParameter>("MmrRfInputAutoRange");
            _inputAtt = dic.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _range1RfInputRanging = dic.SafeGet<IBooleanParameter>("Range1RfInputRanging");
            _range1InputAtten = dic.SafeGet<IRelativeAmplitudeParameter>("Range1Attenuation");            
        }

        /// <summary>
        /// Overridden FirstChange method to synchronize the input att keys with the range 1 input att keys.
        /// </summary>
        public override void FirstChange()
        {
            // Auto ranging is switched off before the copy, so range 1 always stores the manual
            // setting.
            if (_tunedRange.Value == 1 /* Range 1*/)
            {
                if(_rfInputRangingMode.Value)
                {
                    _rfInputRangingMode.Value = false;
                }
                SyncKeysToRange1Keys();
            }
        }

        /// <summary>
        /// Overridden Adjust method to update the limits and enable/disable the
        /// input att keys based on the range 1 input att keys
        /// </summary>
        public override void Adjust()
        {
            // Range 1 lets the user set attenuation, while ranges 2 and 3 force auto ranging and
            // lock the keys; any other value changes nothing.
            switch (_tunedRange.Value)
            {
                case 1: /* Range 1*/
                    EnableInputAtt();
                    // With auto ranging on in range 1, the stored range 1 values are copied back
                    // onto the live keys.
                    if (_rfInputRangingMode.Value)
                    {
                        SyncRange1KeysToKeys();
                    }
                    break;

                case 2: /* Range 2*/
                case 3: /* Range 3*/
                    DisableInputAtt();
                    break;
            }
        }

        /// <summary>
        /// Used to synchronize the state of the range 1 input att 
        /// keys with that of the input att keys.
        /// </summary>
        private void SyncKeysToRange1Keys()
        {
            _range1RfInputRanging.Value = _rfInputRangingMode.Value;
            _range1InputAtten.Value = _inputAtt.Value;
        }

        /// <summary>
        /// Used to synchronize the state of the input att keys with
        /// that of the range 1 input att keys.
        /// </summary>
        private void SyncRange1KeysToKeys()
        {
            _rfInputRangingMode.Value = _range1RfInputRanging.Value;
            _inputAtt.Value = _range1InputAtten.Value;
        }

        /// <summary>
        /// Used to enable the input att keys.
        /// </summary>
        private void EnableInputAtt()
        {
            _rfInputRangingMode.Enabled = true;
            _inputAtt.Enabled = true;
        }

        /// <summary>
        /// Used to disable the input att keys.
        /// </summary>
        private void DisableInputAtt()
        {
            // Auto ranging is forced on before the keys are disabled, so the attenuation stays
            // under automatic control while the user cannot change it.
            _rfInputRangingMode.Value = true;
            string message = ApplicationResourceHelper.GetMessage(CommonResources.ERR_KEYINFO_DISABLED_CAUSE_RFI_AUTORANGE);
            _rfInputRangingMode.Enabled = false;
            _rfInputRangingMode.DisabledErrorMessage = message;
            _inputAtt.Enabled = false;
            _inputAtt.DisabledErrorMessage = message;
        }
    }

    /// <summary>
    /// This class is the dependency info class for TR/FL RF Input Ranging
    /// </summary>
    public class TrflRfInputRangingDepInfo : DataObjDepInfo
    {
        private IIntParameter _tunedRange;
        private IBooleanParameter _rfInputRangingMode;
        private IRelativeAmplitudeParameter _inputAtt;
        private IBooleanParameter _range1RfInputRanging;

        public TrflRfInputRangingDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MmrRfInputAutoRange"),dic)
        {
            _tunedRange = dic.SafeGet<IIntParameter>("TunedRange");
            _rfInputRangingMode = dic.SafeGet<IBooleanParameter>("MmrRfInputAutoRange");
            _inputAtt = dic.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _range1RfInputRanging = dic.SafeGet<IBooleanParameter>("Range1RfInputRanging");
        }

        /// <summary>
        /// Overridden FirstChange method to synchronize the range 1 rf input ranging
        /// key with the rf input ranging key.
        /// </summary>
        public override void FirstChange()
        {
            // Only in range 1 does the rf input ranging key stand for range 1, so the copy is
            // skipped in other ranges.
            if (_tunedRange.Value == 1 /* Range 1*/)
            {
                _range1RfInputRanging.Value = _rfInputRangingMode.Value;
            }
        }
    }

    /// <summary>
    /// This class is dependency function implementation for the MAC and MAC/TRF hybrid Measurements
    /// </summary>
    public class MacMeasDepInfo : SADepInfo
    {
        IEnumParameter<ManualAuto> _rangeSwitchingMode;
        IBooleanParameter _measRecal;

        IBooleanParameter _rangeHold;
        IEnumParameter<FmtAmplitudeType> _measMode;

        TunedRfLvlBaseMeasurement _meas;

        private static string[] _sups = new string[] { "RangeSwitchingMode", "RangeHoldState", "MeasurementMode" };

        public MacMeasDepInfo(IMeasurement meas)
            : base(_sups)
        {
            _meas = (TunedRfLvlBaseMeasurement)meas;

            _rangeSwitchingMode = meas.DataDictionary.SafeGet<IEnumParameter<ManualAuto>>("RangeSwitchingMode");
            _measRecal = meas.DataDictionary.SafeGet<IBooleanParameter>("MeasRecal");


            _rangeHold = meas.DataDictionary.SafeGet<IBooleanParameter>("RangeHoldState");
            _measMode = meas.DataDictionary.SafeGet<IEnumParameter<FmtAmplitudeType>>("MeasurementMode");

        }

        public override void Adjust()
        {
            _meas.MacMeas.AutoRangeSwitching = (_rangeSwitchingMode.Value == ManualAuto.Automatic);
            // Automatic switching clears the recal request, since the range is then picked without
            // user action.
            if (_rangeSwitchingMode.Value == ManualAuto.Automatic)
            {
                _measRecal.Value = false;
            }
            _meas.MacMeas.RangeHold = _rangeHold.Value;
            _meas.MacMeas.MeasurementMode = _measMode.Value;

            // Any change to the switching mode, range hold or measurement mode drops a pending CF1
            // calibration.
            _meas.AbandonCf1Cal();
        }
    }

    public class TrackingTrfRbwDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _rbw = null;
        private IFrequencyParameter _trackRange = null;

        private static string[] _sups = new string[] { "TrackRange"};

        public TrackingTrfRbwDepInfo(IDataDictionary dic)
            : base (dic.SafeGet<IFrequencyParameter>("Resolution Band Width"), dic, _sups)
        {
            _rbw = dic.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _trackRange = dic.SafeGet<IFrequencyParameter>("TrackRange");
        }

        public override void Adjust()
        {
            // RBW is kept at 1/50 of the track range; for example a 50 kHz track range gives 1
            // kHz.
            _rbw.Value = _trackRange.Value / 50.0;
        }
    }

    public class TrackRangeDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _integBw = null;
        private IFrequencyParameter _trackRange = null;

        private static string[] _sups = new string[] { "IntegBw" };

        public TrackRangeDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IFrequencyParameter>("TrackRange"), dic, _sups)
        {
            _integBw = dic.SafeGet<IFrequencyParameter>("IntegBw");
            _trackRange = dic.SafeGet<IFrequencyParameter>("TrackRange");
        }
        public override void Adjust()
        {
            // The track range may never be narrower than the integration bandwidth.
            _trackRange.MinValue = _integBw.Value;
        }
    }

    public class IntegBwDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _integBw = null;
        private IFrequencyParameter _trackRange = null;

        private static string[] _sups = new string[] { "TrackRange" };

        public IntegBwDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IFrequencyParameter>("IntegBw"), dic, _sups)
        {
            _integBw = dic.SafeGet<IFrequencyParameter>("IntegBw");
            _trackRange = dic.SafeGet<IFrequencyParameter>("TrackRange");
        }

        public override void Adjust()
        {
            // The integration bandwidth is held between TrackRange/50 and TrackRange, so 100 kHz
            // allows 2 kHz to 100 kHz.
            _integBw.MinValue = _trackRange.Value / 50.0;
            _integBw.MaxValue = _trackRange.Value;
        }
    }
}
