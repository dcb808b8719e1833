using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace  BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// If ObwSpanAutoMet is turned to true, we need to do a Abort and Restart because parameters changed.
    /// </summary>
    public class McObwSpanAutoManDepInfo : DataObjDepInfo
    {
        private IMeasurement _theMeas;
        internal McObwSpanAutoManDepInfo(IMeasurement theMeas, IDataDictionary dic) : base(dic.SafeGet<IBooleanParameter>("ObwSpanAutoMan"), dic, new[] { typeof(SpanDepInfo) })
        {
            _theMeas = theMeas;
        }
        public override void FirstChange()
        {
            if ((_data.SafeGet<IBooleanParameter>("ObwSpanAutoMan")).Value == true)
            {
                _theMeas.AbortAndRestart();
            }
        }
    }
}
