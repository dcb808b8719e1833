/*
 * Reports whether the strip chart counts as running for setup-only handling: it is running
 * whenever it is not stopped.
 */
using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    // need to disable minisa
    public class SetupOnlyDepInfo : BriroDor.Measurements.SetupOnlyDepInfo
    {
        public SetupOnlyDepInfo(BriroDor.Application.IMeasurement meas, BriroDor.InstInterfaces.IDataDictionary data)
            : base(meas, data)
        {
        }

        override public bool IsMeasRunning()
        {
            StripChartMeasurement sch = (StripChartMeasurement)_meas;
            // Called on every query, before the stop state is read. The cast throws if _meas is
            // not a StripChartMeasurement.
            sch.DisableSkipInitiate();

            IBooleanParameter isStop = _data.SafeGet<IBooleanParameter>(NameStrings.IsStop);
            return !isStop.Value;
        }
    }
}
