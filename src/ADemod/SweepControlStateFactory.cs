/*
 * Creates the timing parameters of a demodulation measurement: the demod waveform sweep time, its
 * offset and point count, and the demod time with its auto switch. All the work is in the
 * constructor, which fills each parameter's key, default, range, display format and step
 * behaviour, then binds most of them to a SCPI path under the measurement node passed in. The node
 * string changes the result: "FMSTereo" gets a larger minimum sweep time, a longer default demod
 * time, and no SCPI command for the offset and points. Offset and points are also left unbound
 * unless the WPF presentation is present.
 */
using System;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    class SweepControlStateFactory : StateFactoryBase
    {
        private ITimeParameter _sweepTime;

        private ITimeParameter _demodTime;
        private ITimeParameter _demodWfmOffsetTime;
        private IIntParameter _demodWfmPoints;
        private IBooleanParameter _demodTimeAuto;

        public SweepControlStateFactory(BriroDor.InstInterfaces.IDataDictionary data, string MeasNode)
            :base(MeasNode + "SweepControlStateFactory")
        {
            _sweepTime = new TimeParameter();
            _sweepTime.Key = "Sweep Time";
            _sweepTime.DisplayName = "Demod Wfm Sweep Time";
            _sweepTime.Value = _sweepTime.DefaultValue = 0.002;
            _sweepTime.MaxValue = 2;
            // The comparison is exact and case-sensitive, so only "FMSTereo" gets the 1 us floor;
            // every other node may go down to 100 ns.
            _sweepTime.MinValue = MeasNode.Equals("FMSTereo") ? 1E-6 : 1E-7;
            _sweepTime.FormatString = "{0:A3}s";
            _sweepTime.Accuracy = AccuracyFactory.Fixed(9);
            _sweepTime.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            _sweepTime.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.Keysight6);
            // The path is built from the node, so MeasNode "FM" yields "[:SENSe]:FM:DWSWeep:TIME".
            SetScpiCommand(_sweepTime, "[:SENSe]:" + MeasNode + ":DWSWeep:TIME");

            _demodWfmOffsetTime = new TimeParameter();
            _demodWfmOffsetTime.Key = "DemodWaveformOffsetTime";
            _demodWfmOffsetTime.DisplayName = "Demod Wfm Offset";
            _demodWfmOffsetTime.Value = _demodWfmOffsetTime.DefaultValue = 0;
            _demodWfmOffsetTime.MaxValue = 100;
            _demodWfmOffsetTime.MinValue = 0;
            _demodWfmOffsetTime.FormatString = "{0:A3}s";
            _demodWfmOffsetTime.Accuracy = AccuracyFactory.Fixed(9);
            _demodWfmOffsetTime.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            _demodWfmOffsetTime.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.Keysight6);
            // When this condition is false the parameter is still created with its defaults but
            // has no SCPI command.
            if (!MeasNode.Equals("FMSTereo") && ADemodUtils.IsWpfPresentation())
                SetScpiCommand(_demodWfmOffsetTime, "[:SENSe]:" + MeasNode + ":DWSWeep:TIME:OFFSet");

            // adding in this parameter directly because no dependence on license status
            _demodWfmPoints = new IntParameter();
            _demodWfmPoints.Key = "DemodWaveformPoints";
            _demodWfmPoints.DisplayName = "Points";
            _demodWfmPoints.FormatString = "{0:G}";
            // The default of 1001 lies inside the 101 to 100001 range set below.
            _demodWfmPoints.DefaultValue = 1001;
            _demodWfmPoints.Value = 1001;
            _demodWfmPoints.MinValue = 101;
            _demodWfmPoints.MaxValue = 100001;
            // The Denied step and RPG providers replace the logarithmic and per-decade providers
            // the time parameters use.
            _demodWfmPoints.StepProvider = new DeniedStepProvider();
            _demodWfmPoints.RpgProvider = new DeniedRpgProvider();
            // Value and DefaultValue are both 1001 here, so this assignment leaves the value
            // unchanged.
            _demodWfmPoints.Value = _demodWfmPoints.DefaultValue;
            if (!MeasNode.Equals("FMSTereo") && ADemodUtils.IsWpfPresentation())
                SetScpiCommand(_demodWfmPoints, "[:SENSe]:" + MeasNode + ":DWSWeep:POINts");

            _demodTime = new TimeParameter();
            _demodTime.Key = "DemodTime";
            _demodTime.DisplayName = "Demod Time";
            // Default demod time is 72 ms for every node except FMSTereo, which gets 280 ms.
            if (!MeasNode.Equals("FMSTereo"))
            {
                _demodTime.Value = _demodTime.DefaultValue = 0.072;
            }
            else
            {
                _demodTime.Value = _demodTime.DefaultValue = 0.28;
            }
            
            _demodTime.MaxValue = 100;
            _demodTime.MinValue = 0.000001; // 1 us
            _demodTime.FormatString = "{0:A3}s";
            // Fixed(7), where the other two time parameters use Fixed(9).
            _demodTime.Accuracy = AccuracyFactory.Fixed(7);
            _demodTime.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            _demodTime.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.Keysight6);
            SetScpiCommand(_demodTime, "[:SENSe]:" + MeasNode + ":DEMod:TIME");

            _demodTimeAuto = new BooleanParameter();
            _demodTimeAuto.Key = "DemodTimeAuto";
            // Auto starts on, next to the demod time it pairs with.
            _demodTimeAuto.Value = _demodTimeAuto.DefaultValue = true;
            SetScpiCommand(_demodTimeAuto, "[:SENSe]:" + MeasNode + ":DEMod:TIME:AUTO");
        }
    }
}
