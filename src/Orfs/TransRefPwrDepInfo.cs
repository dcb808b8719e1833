/*
 * Tracks the TransRefPower amplitude and, on its first change, switches TransRefPowerAuto off
 * unless the shared PreventResolve flag is set.
 */
using BriroDor.InstInterfaces;
using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    /// <summary>
    /// A class to track the dependencies for TransRefPower
    /// </summary>
    public class TransRefPwrDepInfo : DataObjDepInfo
    {
        private IDataDictionary _dic;
        public TransRefPwrDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IAmplitudeParameter>("TransRefPower"))
        {
            _dic = dict;
            PreventResolve = false;
        }
        /// <summary>
        /// This flag is static, so one flag covers every instance, and each new instance clears it.
        /// </summary>
        public static bool PreventResolve { get; set; }
        #region Overrides of TriggeredDepInfo

        public override void FirstChange()
        {
            if (PreventResolve) return;
            IBooleanParameter param = _dic.SafeGet<IBooleanParameter>("TransRefPowerAuto");
            param.Value = false;
        }

        #endregion
    }
}
