/*
 * Keeps the "Analysis Subframe" value below the "Result Length" value, checking on its own change
 * and again after CdpTdscdmaResultIntervalDepInfo adjusts. The clamp runs before the base call, so
 * the base class sees the corrected value.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;
namespace BriroDor.Measurements.TdCdp
{
    public class CdpTdscdmaAnalysisSubframeDepInfo : DataObjDepInfo
    {
        private IIntParameter _resultInterval;
        private IIntParameter _analysisSubframe;
        public CdpTdscdmaAnalysisSubframeDepInfo(IDataDictionary info) : base(info["Analysis Subframe"], info,new Type[] { typeof(CdpTdscdmaResultIntervalDepInfo)}, null)
        {
            this._resultInterval = (IIntParameter)info["Result Length"];
            this._analysisSubframe =  (IIntParameter)info["Analysis Subframe"];
        }

        public override void FirstChange()
        {
            DoChange();
            base.FirstChange();
        }

        public override void Adjust()
        {
            DoChange();
            base.Adjust();
        }

        void DoChange()
        {
            int resultInterval = _resultInterval.Value;
            int analysisSubframe = _analysisSubframe.Value;

            // Only the upper bound is enforced: with a result length of 5, subframe 7 becomes 4,
            // while negative values pass through unchanged.
            if (analysisSubframe >= resultInterval)
            {
                _analysisSubframe.Value = (resultInterval - 1);
            }
        }
    }
}
