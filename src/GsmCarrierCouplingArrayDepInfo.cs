using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency for the per-cell coupling flags.
    /// </summary>
    public class GsmCarrierCouplingArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        IDataDictionary _dic;
        public GsmCarrierCouplingArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("CarrierCouplingArray") as IBooleanParameterArray)
        {
            _dic = dict;
        }

        /// <summary>
        /// Cell 0 is forced back to true whenever it changes. A cell that becomes coupled takes
        /// power-present from cell 0.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            IBooleanParameterArray carrierCouplingArray = _dic.SafeGet<IBooleanParameterArray>("CarrierCouplingArray");
            if (null == carrierCouplingArray)
            {
                return;
            }

            // First cell should be always coupled
            if(0 == indexThatChanged)
            {
                carrierCouplingArray[0].Value = true;
            }
            // Coupling the rest of the cells should copy the value of the first cell.
            else if (carrierCouplingArray[indexThatChanged].Value)
            {
                IEnumParameterArray pwrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
                if (null != pwrPresentArray)
                {
                    pwrPresentArray[indexThatChanged].Value = pwrPresentArray[0].Value;
                }
            }

            // The carrier intervals are handled in the GsmCarrierIntervalArrayDepInfo
        }
    }
}
