using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Bridges the CarrierCouplingList UI/SCPI list and CarrierCouplingArray.
    /// </summary>
    public class GsmCarrierCouplingListDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDataDictionary _dic;
        public GsmCarrierCouplingListDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IListParameter>("CarrierCouplingList"),
                    new System.Type[]{
                        typeof(GsmNumOfCarriersDepInfo),
                        typeof(GsmCarrierCouplingArrayDepInfo)}
                  )
        {
            _dic = dict;
        }

        public override void FirstChange()
        {
            IListParameter sourceList = _dic.SafeGet<IListParameter>("CarrierCouplingList");
            if (null == sourceList) return;

            IBooleanParameterArray array = _dic.SafeGet<IBooleanParameterArray>("CarrierCouplingArray");
            if (null != array)
            {
                // Set values from list
                ListValue tempList = sourceList.Value;
                // Loops over the client list length, not the carrier count, so a longer list
                // writes past the active carriers.
                for (int idx = 0; idx < tempList.Length; idx++)
                {
                    array[idx].Value = (bool)tempList[idx];

                    // Coupling the rest of the cells should copy the value of the first cell.
                    if((0 != idx) && array[idx].Value)
                    {
                        IEnumParameterArray pwrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
                        if (null != pwrPresentArray)
                        {
                            pwrPresentArray[idx].Value = pwrPresentArray[0].Value;
                        }
                    }
                }
            }

            // The carrier intervals are handled in the GsmCarrierIntervalArrayDepInfo
        }

        /// <summary>
        /// Regenerates the list with NumOfCarriers entries, but only when one of the listed
        /// dependencies triggered the resolution.
        /// </summary>
        public override void Adjust()
        {
            IListParameter list = _dic.SafeGet<IListParameter>("CarrierCouplingList");

            if (null == list)
            {
                return;
            }

            IIntParameter numOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");

            if (null == numOfCarriers)
            {
                return;
            }

            /*
             * 1) If this dependency is notified by GsmNumOfCarriers then regenerate the UI List
             * 2) If this dependency is notified by GsmCarrierCouplingArray then regenerate the UI List
             * 
             * (Update of com and state internal data representations should be ignored by this middle layer UI dependency).
             **/
            if( (_dependencyResolver.Instigator is GsmNumOfCarriersDepInfo) 
                || (_dependencyResolver.Instigator is GsmCarrierPwrPresentListDepInfo) 
                || ( (_dependencyResolver.Instigator is GsmCarrierCouplingArrayDepInfo) 
                    || (_dependencyResolver.Instigator is GsmCarrierPwrPresentArrayDepInfo) 
                    || (_dependencyResolver.Instigator is GsmCarrierIntervalArrayDepInfo) ))
            {
                IBooleanParameterArray array = _dic.SafeGet<IBooleanParameterArray>("CarrierCouplingArray");

                if (null != array)
                {
                    bool[] buffer = new bool[numOfCarriers.Value];
                    for (int idx = 0; idx < numOfCarriers.Value; idx++)
                    {
                        buffer[idx] = array[idx].Value;
                    }

                    list.Value = new ListValue(buffer);
                }
            }
        }
    }
}
