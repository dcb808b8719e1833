/*
 * Applies the power-present rules when one element of the per-carrier array first changes. It
 * keeps at least one carrier switched on and keeps the first carrier on when it is the only
 * source. Changing the first carrier copies its state into coupled cells. Changing any other
 * carrier clears that carrier's coupling. The carrier count and coupling array are read from the
 * shared dictionary at every call.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public class GsmCarrierPwrPresentArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        private IDataDictionary _dic;
        public GsmCarrierPwrPresentArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray"))
        {
            this._dic = dict;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            IBooleanParameterArray carrierCouplingArray = _dic.SafeGet<IBooleanParameterArray>("CarrierCouplingArray");
            IEnumParameterArray carrierPwrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            IIntParameter numberOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");

            if ((null == carrierPwrPresentArray) || (null == carrierCouplingArray) || (null == numberOfCarriers))
            {
                return;
            }

            // With one carrier, no element may be switched off, so the changed element is forced
            // back to Yes.
            if (1 == numberOfCarriers.Value)
            {
                carrierPwrPresentArray[indexThatChanged].Value = YesNoType.Yes;
                return;
            }

            // First cell should be always active and the rest of CarrierPwrPresent should mirror its state
            if (0 == indexThatChanged)
            {
                // If switching the first carrier off would leave no uncoupled carrier on, the
                // change is reverted.
                if (AreAllCarriersInactive(numberOfCarriers, carrierPwrPresentArray, carrierCouplingArray))
                {
                    carrierPwrPresentArray[indexThatChanged].Value = YesNoType.Yes;
                }

                bool isCarrierCountOneCoupled = true;

                // Checks whether every other carrier is coupled; in that case nothing independent
                // remains, so the first carrier stays Yes and nothing is mirrored.
                for (int i = 1; i < numberOfCarriers.Value; ++i)
                {
                    if(false == carrierCouplingArray[i].Value)
                    {
                        isCarrierCountOneCoupled = false;
                        break;
                    }
                }

                if(isCarrierCountOneCoupled)
                {
                    carrierPwrPresentArray[indexThatChanged].Value = YesNoType.Yes;
                    return;
                }

                // The bound is MaxValue, not the current count, so coupled entries beyond the
                // active carriers also take the first cell's state.
                for(int i = 1; i < numberOfCarriers.MaxValue; ++i)
                {
                    if(carrierCouplingArray[i].Value)
                    {
                        carrierPwrPresentArray[i].Value = carrierPwrPresentArray[0].Value;
                    }
                }
            } 
            else // foreach any other CELL than the first
            {
                // Once the another CELL than the first is set to OFF we should not apply Coupling.
                carrierCouplingArray[indexThatChanged].Value = false;

                // To be capable and change state of the first CELL it needs to disable copling for all another CELLs
                if (AreAllCarriersInactive(numberOfCarriers, carrierPwrPresentArray, carrierCouplingArray))
                {
                    // The coupling was cleared just above, so this carrier counts as independent;
                    // if it was the last one on, its change is reverted to Yes.
                    carrierPwrPresentArray[indexThatChanged].Value = YesNoType.Yes;
                }
            }
        }

        /// <summary>
        /// Returns true when the first carrier is not Yes and no uncoupled carrier among the first
        /// N is Yes. Coupled carriers are ignored because they mirror the first. Example: states
        /// [No, Yes, No] with coupling [-, true, false] give true.
        /// </summary>
        private bool AreAllCarriersInactive(IIntParameter numberOfCarriers, IEnumParameterArray carrierPwrPresentArray, IBooleanParameterArray carrierCouplingArray)
        {
            bool result = true;

            if (YesNoType.Yes == (YesNoType)carrierPwrPresentArray[0].Value)
            {
                result = false;
            }
            else
            {
                for (int i = 1; i < numberOfCarriers.Value; ++i)
                {
                    if ((false == carrierCouplingArray[i].Value) && (YesNoType.Yes == (YesNoType)carrierPwrPresentArray[i].Value))
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
