/*
 * Keeps the frequency parameter stored under "Limit" set to the carrier RF bandwidth while the
 * "ObwLimitBWAutoMan" flag is true, and re-runs whenever any of the four listed dependencies
 * changes.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.OccupiedBW {
    public class LteAdvObwLimitBWDepInfo : DataObjDepInfo {
        IMeasurement _theMeas; 
        IBooleanParameter _obwLimitBWState;

        internal LteAdvObwLimitBWDepInfo(IMeasurement meas, IDataDictionary dic) : 
          base(dic.SafeGet<IFrequencyParameter>("Limit"), 
                dic, 
                new []{ typeof(DemodLteBWDepInfo),
                   typeof(ComponentCarrierFreqOffsetDepInfo),
                   typeof(NumberOfComponentCarriersDepInfo),
                   typeof(LteAdvObwLimitBWModeDepInfo)
                }){
            _theMeas = meas;
            _obwLimitBWState = _data.SafeGet<IBooleanParameter>("ObwLimitBWAutoMan");
        }

        /// <summary>
        /// Clears the flag before aborting and restarting, so later Adjust calls leave the limit
        /// alone.
        /// </summary>
        public override void FirstChange(){
          _obwLimitBWState.Value = false;
          _theMeas.AbortAndRestart();
        }

        /// <summary>
        /// When the flag is false the limit keeps its current value; otherwise it is overwritten
        /// with RFBW.
        /// </summary>
        public override void Adjust() {
            if (_obwLimitBWState.Value) {
                var theLimit = _externalObj as IFrequencyParameter;
                theLimit.Value = LteAdvEntireCarrierInfo.RFBW;
            }
        }
    }
}
