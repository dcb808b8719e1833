/*
 * Tracks the ModRefPower amplitude and, on its first change, switches ModRefPowerAuto off unless
 * the shared PreventResolve flag is set.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    /// <summary>
    /// A class to track the dependencies for ModRefPower
    /// </summary>
    public class ModRefPwrDepInfo : DataObjDepInfo
    {
        private IDataDictionary _dic;
        public ModRefPwrDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IAmplitudeParameter>("ModRefPower"))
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
            IBooleanParameter param = _dic.SafeGet<IBooleanParameter>("ModRefPowerAuto");
            param.Value = false;
        }

        #endregion
    }
}
