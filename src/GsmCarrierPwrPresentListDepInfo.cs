/*
 * Maps the client-facing carrier power-present list onto the per-carrier array and back. When the
 * list first changes, a list with no Yes entry is rejected: the previous value is restored, an
 * error is posted, and the array is left untouched. Otherwise each entry is copied into the array,
 * and cells that differ from the first are uncoupled. Adjust, reached through the carrier-count
 * and array dependencies, rebuilds the list from the first N array entries.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public class GsmCarrierPwrPresentListDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDataDictionary _dic;
        public GsmCarrierPwrPresentListDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IListParameter>("CarrierPwrPresentList"),
                    new System.Type[] {
                        typeof(GsmNumOfCarriersDepInfo),
                        typeof(GsmCarrierPwrPresentArrayDepInfo)}
                  )
        {
            _dic = dict;
        }

        public override void FirstChange()
        {
            IListParameter list = _dic.SafeGet<IListParameter>("CarrierPwrPresentList");

            if (null == list)
            {
                return;
            }

            // The method returns before the array is touched, so a rejected list never reaches the
            // per-carrier state.
            if (AreAllNoOrInvalid(list))
            {
                RollbackToPreviousData(list);
                //If values are not valid there is no use of continuing hence stop DependencyResolution
                //INVALID_PARM 
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg((ScpiStatusNumber)(-224), "");
                return; // Stop COM code generation since we will have endless loop
            }

            IEnumParameterArray array = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            if (null != array)
            {
                var tempList = list.Value;
                // Set values from list
                for (int idx = 0; idx < tempList.Length; idx++)
                {
                    // Entries are copied by list length, not by carrier count, so a short list
                    // leaves the later array entries as they were.
                    array[idx].Value = (YesNoType)tempList[idx];

                    // A cell that differs from the first cell is no longer coupled.
                    if (0 != idx && (YesNoType)array[idx].Value != (YesNoType)array[0].Value)
                    {
                        // Only coupling is cleared here; the first cell's value is not pushed into
                        // the coupled cells.
                        IBooleanParameterArray carrierCouplingArray = _dic.SafeGet<IBooleanParameterArray>("CarrierCouplingArray");
                        if (null != carrierCouplingArray)
                        {
                            // Clear coupling state
                            carrierCouplingArray[idx].Value = false;
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// A null list value counts as all No. Example: [No, No] gives true and [No, Yes] gives
        /// false.
        /// </summary>
        private bool AreAllNoOrInvalid(IListParameter list)
        {
            bool result = true;
            ListValue buffer = list.Value;
            if (buffer == null)
                return result;

            for (int i = 0; i < buffer.Length; i++)
            {
                if ((YesNoType)buffer[i] == YesNoType.Yes)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        private void RollbackToPreviousData(IListParameter list)
        {
            if (list == null)
                return;
            // With no previous value, nothing is restored and the rejected value stays in the
            // list.
            var buffer = list.PreviousValue;
            if (buffer == null)
                return;

            list.Value = list.PreviousValue;
        }

        /// <summary>
        /// Adjust rebuilds the list on every call, whatever the instigator, so its length follows
        /// NumOfCarriers.
        /// </summary>
        public override void Adjust()
        {
            IListParameter list = _dic.SafeGet<IListParameter>("CarrierPwrPresentList");

            if (null == list)
            {
                return;
            }

            IIntParameter numOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");

            if (null == numOfCarriers)
            {
                return;
            }

            IEnumParameterArray array = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");

            if (null != array)
            {
                YesNoType[] buffer = new YesNoType[numOfCarriers.Value];
                for (int idx = 0; idx < numOfCarriers.Value; idx++)
                {
                    buffer[idx] = (YesNoType)array[idx].Value;
                }
                list.Value = new ListValue(buffer);
            }
        }
    }
}
