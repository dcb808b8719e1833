using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using Common.DR;

namespace BriroDor.Measurements
{
    /// <summary>
    /// DVBTHChpViewSwitchDepInfo is here to trigger the adjust on some parameters,which having dependency relation on view status
    /// after changing the view it will enforce adjust the parameters which are related to the view shown.
    /// So that we can avoid the effect of parameters adjust in other views.
    /// </summary>
    public class DVBTHChpViewSwitchDepInfo : DataObjDepInfo
    {
        #region constructor
        /// <summary>
        /// Depends on the view selection so that dependents that name this type as a superior are
        /// re-adjusted when the view changes.
        /// </summary>
        public DVBTHChpViewSwitchDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("View Selection"), data)
        {
        }
        #endregion


    }
}
