/*
 * Reacts to the "Mechanical Atten" parameter. On FirstChange it turns "MmrRfInputAutoRange" off in
 * the shared data dictionary, then aborts and restarts the measurement passed to the constructor.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RfPower
{

    public class AttenDepInfo : DataObjDepInfo
    {
        IMeasurement _meas;

        public AttenDepInfo(IDataDictionary data, IMeasurement meas)
            : base(data.SafeGet<IParameter>("Mechanical Atten"), data)
        {
            ConnectDataTouchedEvent();
            _meas = meas;
        }

        public override void FirstChange()
        {
            IBooleanParameter MmrRfInputAutoRange = _data.SafeGet<IBooleanParameter>("MmrRfInputAutoRange");
            MmrRfInputAutoRange.Value = false;
            _meas.AbortAndRestart();
        }
    }
}
