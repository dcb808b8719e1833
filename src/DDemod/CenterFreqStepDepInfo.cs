/*
 * Couples the center frequency step to its auto flag and to InfoBandwidth. A direct change of the
 * step turns auto off, and while auto is on each Adjust copies the current InfoBandwidth into the
 * step; for example, InfoBandwidth 2e6 gives a step of 2e6.
 */
namespace BriroDor.Measurements.DDemod
{
    using System;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;

    using Util = BriroDor.Measurements.Vsa.DigDemodMeasurementUtil;

    internal class CenterFreqStepDepInfo : DataDepInfo
    {
        /// <summary>
        /// Superiors are given as dependency-info types rather than parameter names, naming the
        /// auto-state and InfoBandwidth dependency classes.
        /// </summary>
        static private Type[] _superiors = new Type[]
        {
            typeof(CFStepAutoDepInfo),
            typeof(InfoBandwidthDepInfo),
        };

        private IBooleanParameter _cfStepAuto;
        private IFrequencyParameter _cfStep;
        private IFrequencyParameter _infoBw;

        public CenterFreqStepDepInfo(IDataDictionary dict) : base(dict["Center Frequency Step"], dict, _superiors)
        {
            // The cast throws InvalidCastException if the Center Frequency Step entry is not a
            // frequency parameter.
            _cfStep = (IFrequencyParameter)_externalObj;
            _cfStepAuto = _data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            _infoBw = _data.SafeGet<IFrequencyParameter>("InfoBandwidth");
        }

        public override void FirstChange()
        {
            _cfStepAuto.Value = false;
        }

        public override void Adjust()
        {
            if (_cfStepAuto.Value.Equals(true))
            {
                _externalObj.Value = _infoBw.Value;
            }
        }
    }
}
