/*
 * Builds one result state of eighteen parameters that hold occupied-bandwidth and x dB boundary
 * results. These are a maximum power, the center of the x dB range, the x dB reference power
 * frequency, and, for the lower and upper edges of both the OBW and x dB ranges, an offset
 * frequency, an absolute frequency and an absolute power, plus a relative power for each OBW edge.
 * All the work happens in the constructor. It creates each parameter and sets its key, save/recall
 * scope, NaN handling, default, unit, accuracy and display format. Every parameter is marked for
 * instrument-level save and recall and starts at its default value.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// Derives from StateFactoryBase and passes its own class name as the factory name; the fields
    /// are assigned only in the constructor.
    /// </summary>
    class ObwBoundariesResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Amplitude parameters carry their own dBm unit parameter, while the plain double
        /// parameters for relative power and the x dB range center carry no unit at all.
        /// </summary>
        private IAmplitudeParameter _maxPower;
        private IDoubleParameter _centerOfXdBRange;
        /// <summary>
        /// The reference power point and every edge point are kept twice, once as an absolute
        /// frequency and once as an offset frequency, each with its own key and format.
        /// </summary>
        private IFrequencyParameter _xdBReferencePowerAbsFrequency;
        private IFrequencyParameter _xdBReferencePowerOffsetFrequency;
        private IFrequencyParameter _lowerObwOffsetFrequency;
        private IFrequencyParameter _lowerObwAbsFrequency;
        private IAmplitudeParameter _lowerObwAbsPower;
        private IDoubleParameter _lowerObwRelPower;
        private IFrequencyParameter _upperObwOffsetFrequency;
        private IFrequencyParameter _upperObwAbsFrequency;
        private IAmplitudeParameter _upperObwAbsPower;
        private IDoubleParameter _upperObwRelPower;
        private IFrequencyParameter _lowerXdBOffsetFrequency;
        private IFrequencyParameter _lowerXdBAbsFrequency;
        private IAmplitudeParameter _lowerXdBAbsPower;
        private IFrequencyParameter _upperXdBOffsetFrequency;
        private IFrequencyParameter _upperXdBAbsFrequency;
        private IAmplitudeParameter _upperXdBAbsPower;
        
        /// <summary>
        /// Within each block the order matters: DefaultValue is set before Value is copied from it,
        /// so the copy takes the intended default rather than whatever the parameter held on
        /// creation.
        /// </summary>
        public ObwBoundariesResultStateFactory()
            : base("ObwBoundariesResultStateFactory")
        {
            _maxPower = new AmplitudeParameter();
            _maxPower.Key = "MaxPower";
            _maxPower.SaveRecallType = SaveRecallTypeEnum.Instrument;
            // Every parameter except the x dB range center uses NaN as its default, so NanAllowed
            // is switched on before the NaN default and value are assigned.
            _maxPower.NanAllowed = true;
            _maxPower.DefaultValue = Double.NaN;
            // Each amplitude parameter gets its own AmplitudeUnitParameter, built with a null
            // argument and fixed to dBm to agree with the dBm suffix in its format string; the
            // unit object is assigned before its Value is set so the setting lands on this
            // parameter's unit.
            _maxPower.AmplitudeUnit = new AmplitudeUnitParameter(null);
            _maxPower.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _maxPower.Value = _maxPower.DefaultValue;
            // Max power uses Fixed(2) accuracy, while the frequency parameters below use Fixed(0).
            _maxPower.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            _maxPower.FormatString = "{0:A3}dBm";
                       
            // Unlike every other parameter here, the default is the finite value -999.0 rather
            // than NaN, so an unset center reads as that number even though NaN is still accepted.
            // It has no unit or accuracy, only the standard F4 format, so -999.0 displays as
            // -999.0000.
            _centerOfXdBRange = new DoubleParameter();
            _centerOfXdBRange.Key = "CenterOfXdBRange";
            _centerOfXdBRange.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _centerOfXdBRange.NanAllowed = true;
            _centerOfXdBRange.DefaultValue = -999.0;
            _centerOfXdBRange.Value = _centerOfXdBRange.DefaultValue;
            _centerOfXdBRange.FormatString = "{0:F4}";

            // Absolute frequencies use the A13 format with a Hz suffix, while the offset
            // frequencies use A5; both kinds use Fixed(0) accuracy.
            _xdBReferencePowerAbsFrequency = new FrequencyParameter();
            _xdBReferencePowerAbsFrequency.Key = "XdBReferencePowerAbsFrequency";
            _xdBReferencePowerAbsFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _xdBReferencePowerAbsFrequency.NanAllowed = true;
            _xdBReferencePowerAbsFrequency.DefaultValue = Double.NaN;
            _xdBReferencePowerAbsFrequency.Value = _xdBReferencePowerAbsFrequency.DefaultValue;
            _xdBReferencePowerAbsFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _xdBReferencePowerAbsFrequency.FormatString = "{0:A13}Hz";

            // Offset counterpart of the reference power frequency, differing from the absolute one
            // only in key and in its A5 format.
            _xdBReferencePowerOffsetFrequency = new FrequencyParameter();
            _xdBReferencePowerOffsetFrequency.Key = "XdBReferencePowerOffsetFrequency";
            _xdBReferencePowerOffsetFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _xdBReferencePowerOffsetFrequency.NanAllowed = true;
            _xdBReferencePowerOffsetFrequency.DefaultValue = Double.NaN;
            _xdBReferencePowerOffsetFrequency.Value = _xdBReferencePowerOffsetFrequency.DefaultValue;
            _xdBReferencePowerOffsetFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _xdBReferencePowerOffsetFrequency.FormatString = "{0:A5}Hz";
            
            // The lower OBW edge is described by four parameters: offset frequency, absolute
            // frequency, absolute power and relative power.
            _lowerObwOffsetFrequency = new FrequencyParameter();
            _lowerObwOffsetFrequency.Key = "LowerObwOffsetFrequency";
            _lowerObwOffsetFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _lowerObwOffsetFrequency.NanAllowed = true;
            _lowerObwOffsetFrequency.DefaultValue = Double.NaN;
            _lowerObwOffsetFrequency.Value = _lowerObwOffsetFrequency.DefaultValue;
            _lowerObwOffsetFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _lowerObwOffsetFrequency.FormatString = "{0:A5}Hz";

            _lowerObwAbsFrequency = new FrequencyParameter();
            _lowerObwAbsFrequency.Key = "LowerObwAbsFrequency";
            _lowerObwAbsFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _lowerObwAbsFrequency.NanAllowed = true;
            _lowerObwAbsFrequency.DefaultValue = Double.NaN;
            _lowerObwAbsFrequency.Value = _lowerObwAbsFrequency.DefaultValue;
            _lowerObwAbsFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _lowerObwAbsFrequency.FormatString = "{0:A13}Hz";

            // Lower OBW absolute power is given Fixed(0) accuracy, whereas max power, upper OBW
            // absolute power and both x dB absolute powers use Fixed(2).
            _lowerObwAbsPower = new AmplitudeParameter();
            _lowerObwAbsPower.Key = "LowerObwAbsPower";
            _lowerObwAbsPower.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _lowerObwAbsPower.NanAllowed = true;
            _lowerObwAbsPower.DefaultValue = Double.NaN;
            _lowerObwAbsPower.AmplitudeUnit = new AmplitudeUnitParameter(null);
            _lowerObwAbsPower.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _lowerObwAbsPower.Value = _lowerObwAbsPower.DefaultValue;
            _lowerObwAbsPower.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _lowerObwAbsPower.FormatString = "{0:A3}dBm";

            // Relative powers are plain doubles with no unit and no accuracy setting, formatted
            // with A3 and no suffix.
            _lowerObwRelPower = new DoubleParameter();
            _lowerObwRelPower.Key = "LowerObwRelPower";
            _lowerObwRelPower.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _lowerObwRelPower.NanAllowed = true;
            _lowerObwRelPower.DefaultValue = Double.NaN;
            _lowerObwRelPower.Value = _lowerObwRelPower.DefaultValue;
            _lowerObwRelPower.FormatString = "{0:A3}";

            // The upper OBW edge repeats the lower edge's four parameters with Upper-prefixed keys
            // and the same formats.
            _upperObwOffsetFrequency = new FrequencyParameter();
            _upperObwOffsetFrequency.Key = "UpperObwOffsetFrequency";
            _upperObwOffsetFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _upperObwOffsetFrequency.NanAllowed = true;
            _upperObwOffsetFrequency.DefaultValue = Double.NaN;
            _upperObwOffsetFrequency.Value = _upperObwOffsetFrequency.DefaultValue;
            _upperObwOffsetFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _upperObwOffsetFrequency.FormatString = "{0:A5}Hz";

            _upperObwAbsFrequency = new FrequencyParameter();
            _upperObwAbsFrequency.Key = "UpperObwAbsFrequency";
            _upperObwAbsFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _upperObwAbsFrequency.NanAllowed = true;
            _upperObwAbsFrequency.DefaultValue = Double.NaN;
            _upperObwAbsFrequency.Value = _upperObwAbsFrequency.DefaultValue;
            _upperObwAbsFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _upperObwAbsFrequency.FormatString = "{0:A13}Hz";

            _upperObwAbsPower = new AmplitudeParameter();
            _upperObwAbsPower.Key = "UpperObwAbsPower";
            _upperObwAbsPower.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _upperObwAbsPower.NanAllowed = true;
            _upperObwAbsPower.DefaultValue = Double.NaN;
            _upperObwAbsPower.AmplitudeUnit = new AmplitudeUnitParameter(null);
            _upperObwAbsPower.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _upperObwAbsPower.Value = _upperObwAbsPower.DefaultValue;
            _upperObwAbsPower.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            _upperObwAbsPower.FormatString = "{0:A3}dBm";

            _upperObwRelPower = new DoubleParameter();
            _upperObwRelPower.Key = "UpperObwRelPower";
            _upperObwRelPower.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _upperObwRelPower.NanAllowed = true;
            _upperObwRelPower.DefaultValue = Double.NaN;
            _upperObwRelPower.Value = _upperObwRelPower.DefaultValue;
            _upperObwRelPower.FormatString = "{0:A3}";

            // The x dB edges have offset frequency, absolute frequency and absolute power but,
            // unlike the OBW edges, no relative power parameter.
            _lowerXdBOffsetFrequency = new FrequencyParameter();
            _lowerXdBOffsetFrequency.Key = "LowerXdBOffsetFrequency";
            _lowerXdBOffsetFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _lowerXdBOffsetFrequency.NanAllowed = true;
            _lowerXdBOffsetFrequency.DefaultValue = Double.NaN;
            _lowerXdBOffsetFrequency.Value = _lowerXdBOffsetFrequency.DefaultValue;
            _lowerXdBOffsetFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _lowerXdBOffsetFrequency.FormatString = "{0:A5}Hz";

            _lowerXdBAbsFrequency = new FrequencyParameter();
            _lowerXdBAbsFrequency.Key = "LowerXdBAbsFrequency";
            _lowerXdBAbsFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _lowerXdBAbsFrequency.NanAllowed = true;
            _lowerXdBAbsFrequency.DefaultValue = Double.NaN;
            _lowerXdBAbsFrequency.Value = _lowerXdBAbsFrequency.DefaultValue;
            _lowerXdBAbsFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _lowerXdBAbsFrequency.FormatString = "{0:A13}Hz";

            _lowerXdBAbsPower = new AmplitudeParameter();
            _lowerXdBAbsPower.Key = "LowerXdBAbsPower";
            _lowerXdBAbsPower.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _lowerXdBAbsPower.NanAllowed = true;
            _lowerXdBAbsPower.DefaultValue = Double.NaN;
            _lowerXdBAbsPower.AmplitudeUnit = new AmplitudeUnitParameter(null);
            _lowerXdBAbsPower.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _lowerXdBAbsPower.Value = _lowerXdBAbsPower.DefaultValue;
            _lowerXdBAbsPower.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            _lowerXdBAbsPower.FormatString = "{0:A3}dBm";

            // The upper x dB edge mirrors the lower one, with Upper-prefixed keys.
            _upperXdBOffsetFrequency = new FrequencyParameter();
            _upperXdBOffsetFrequency.Key = "UpperXdBOffsetFrequency";
            _upperXdBOffsetFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _upperXdBOffsetFrequency.NanAllowed = true;
            _upperXdBOffsetFrequency.DefaultValue = Double.NaN;
            _upperXdBOffsetFrequency.Value = _upperXdBOffsetFrequency.DefaultValue;
            _upperXdBOffsetFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _upperXdBOffsetFrequency.FormatString = "{0:A5}Hz";

            _upperXdBAbsFrequency = new FrequencyParameter();
            _upperXdBAbsFrequency.Key = "UpperXdBAbsFrequency";
            _upperXdBAbsFrequency.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _upperXdBAbsFrequency.NanAllowed = true;
            _upperXdBAbsFrequency.DefaultValue = Double.NaN;
            _upperXdBAbsFrequency.Value = _upperXdBAbsFrequency.DefaultValue;
            _upperXdBAbsFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _upperXdBAbsFrequency.FormatString = "{0:A13}Hz";

            _upperXdBAbsPower = new AmplitudeParameter();
            _upperXdBAbsPower.Key = "UpperXdBAbsPower";
            _upperXdBAbsPower.SaveRecallType = SaveRecallTypeEnum.Instrument;
            _upperXdBAbsPower.NanAllowed = true;
            _upperXdBAbsPower.DefaultValue = Double.NaN;
            _upperXdBAbsPower.AmplitudeUnit = new AmplitudeUnitParameter(null);
            _upperXdBAbsPower.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _upperXdBAbsPower.Value = _upperXdBAbsPower.DefaultValue;
            _upperXdBAbsPower.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            _upperXdBAbsPower.FormatString = "{0:A3}dBm";
        }
    }
}
