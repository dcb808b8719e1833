using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Keeps the "SetupOnly" flag of a measurement: while the measurement is not running, a change
    /// of its settings only sets up the hardware. Measurements override IsMeasRunning to say what
    /// running means for them.
    /// </summary>
    public class SetupOnlyDepInfo : global::Common.DR.DependencyInfo
    {
        protected IMeasurement _meas;

        public SetupOnlyDepInfo(IMeasurement meas, IDataDictionary data)
        {
            _meas = meas;
            _data = _dic = data;
        }

        public virtual bool IsMeasRunning()
        {
            MeasurementBase meas = _meas as MeasurementBase;
            return meas == null || !meas.IsIdle();
        }

        public override void Adjust()
        {
            IBooleanParameter setupOnly = _data.SafeGet<IBooleanParameter>("SetupOnly");
            if (setupOnly != null)
                setupOnly.Value = !IsMeasRunning();
        }
    }
}
