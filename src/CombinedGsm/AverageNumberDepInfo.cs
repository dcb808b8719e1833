using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Class for Average Number
    /// </summary>
    public class AverageNumberDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The overall average count is the largest average count among the enabled tests, and it
        /// is at least 1.
        /// </summary>
        public AverageNumberDepInfo(IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("Average Number"), data, _superiors, "AverageNumberDepInfo")
        {
        }

        // Stop collision like max measure cycle time overflow
        override public void FirstChange()
        {
            // FirstChange and Adjust both recompute the value, so a direct edit is overwritten by
            // the derived maximum.
            DoAdjust();
        }

        override public void Adjust()
        {
            DoAdjust();
        }

        private void DoAdjust()
        {
            // will be a val to indicate slowest case of measurement
            int maxAvg = 1;

            // Compare with the demod avg number because demod slows down avg cycle and avg num < demod avg Num
            IBooleanParameter bebopTestState = _data.SafeGet<IBooleanParameter>("BebopTestState");
            IIntParameter demodAvgNumber = _data.SafeGet<IIntParameter>("AverageDemodNumber");
            // A disabled test's average count is ignored even if it is larger.
            if (bebopTestState.Value && (maxAvg < demodAvgNumber.Value))
            {
                maxAvg = demodAvgNumber.Value;
            }

            // Compare with the orfs avg number because orfs slows down avg cycle and avg num < orfs avg Num
            IBooleanParameter orfsTestState = _data.SafeGet<IBooleanParameter>("OrfsTestState");
            IIntParameter orfsAvgNumber = _data.SafeGet<IIntParameter>("AverageOrfsNumber");
            if (orfsTestState.Value && (maxAvg < orfsAvgNumber.Value))
            {
                maxAvg = orfsAvgNumber.Value;
            }

            // Compare with the pvt avg number because pvt slows down avg cycle and avg num < pvt avg Num
            IBooleanParameter pvtTestState = _data.SafeGet<IBooleanParameter>("PvtTestState");
            IIntParameter PvtAvgNumber = _data.SafeGet<IIntParameter>("AveragePvTNumber");
            if (pvtTestState.Value && (maxAvg < PvtAvgNumber.Value))
            {
                maxAvg = PvtAvgNumber.Value;
            }

            IIntParameter averageNumber = (IIntParameter)_externalObj;
            // Always overwritten with the derived value; a count set by the user does not survive.
            averageNumber.Value = maxAvg;
        }

        /// <summary>
        /// Changing any test state or any of the three per-test average counts triggers this
        /// dependency again.
        /// </summary>
        private static string[] _superiors = new string[]
        {
            "BebopTestStateDepInfo",
            "OrfsTestStateDepInfo",
            "PvtTestStateDepInfo",
            // These 3 avgNumbers are in here because changes in 
            // any of them should trigger this DepInfo.
            "AverageDemodNumberDepInfo",
            "AverageOrfsNumberDepInfo",
            "AveragePvTNumberDepInfo"
        };
    }
}
