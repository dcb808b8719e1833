/*
 * Keeps a two-entry list array of filter alphas in step with the per-carrier BS and MS alpha
 * arrays. Entry 0 of the list array and of the carrier-count array pairs with BS, and entry 1
 * pairs with MS. On first change, the list values are written into the per-carrier array, coupled
 * carriers are overwritten from carrier 0, and the list is rebuilt from the array, cut to the
 * carrier count. Adjust only rebuilds the lists. The superior list names the two per-carrier alpha
 * types and the two carrier-count types.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class CarrierFilterAlphaListArrayDepInfo : ParameterArrayDepInfo
    {
        private int maxNumberOfCarriers;

        public CarrierFilterAlphaListArrayDepInfo(BriroDor.InstInterfaces.IDataDictionary data, int maxNumOfCarriers)
            : base((IParameterArray)data.SafeGet<IListParameterArray>("AcpCarrierFilterAlphaListArray"), data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }

        private IIntParameterArray NumberOfCarrierArray { get { return _data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers"); } }
        private IBooleanParameterArray CarrierCouplingArrayBS { get { return _data.SafeGet<IBooleanParameterArray>("AcpCarrierCouplingArrayBS"); } }
        private IBooleanParameterArray CarrierCouplingArrayMS { get { return _data.SafeGet<IBooleanParameterArray>("AcpCarrierCouplingArrayMS"); } }
        private IDoubleParameterArray CarrierFilterAlphaArrayBS { get { return _data.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS"); } }
        private IDoubleParameterArray CarrierFilterAlphaArrayMS { get { return _data.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS"); } }

        public override void FirstChange()
        {
            IListParameterArray carrierFilterAlphaListArray = ExternalObject as IListParameterArray;
            if (carrierFilterAlphaListArray == null)
                return;

            // The order matters: applying first clears the flag of any carrier given a value
            // different from carrier 0, so the coupling pass then leaves it alone. For example,
            // list [0.22, 0.35, 0.22] with all flags true uncouples carrier 1 and keeps 0.35
            // there.
            ApplyToCarrierMethodArray(CarrierCouplingArrayBS, carrierFilterAlphaListArray[0], CarrierFilterAlphaArrayBS);
            CoupleCarrierMethodArray(CarrierCouplingArrayBS, CarrierFilterAlphaArrayBS, maxNumberOfCarriers);
            // The list is rewritten from the array so that it shows the values after coupling,
            // with exactly as many entries as the current carrier count.
            SynchronizeToCarrierFilterAlphaArray(NumberOfCarrierArray[0], carrierFilterAlphaListArray[0], CarrierFilterAlphaArrayBS);

            ApplyToCarrierMethodArray(CarrierCouplingArrayMS, carrierFilterAlphaListArray[1], CarrierFilterAlphaArrayMS);
            CoupleCarrierMethodArray(CarrierCouplingArrayMS, CarrierFilterAlphaArrayMS, maxNumberOfCarriers);
            SynchronizeToCarrierFilterAlphaArray(NumberOfCarrierArray[1], carrierFilterAlphaListArray[1], CarrierFilterAlphaArrayMS);
        }

        public override void Adjust()
        {
            IListParameterArray carrierFilterAlphaListArray = ExternalObject as IListParameterArray;
            if (carrierFilterAlphaListArray == null)
                return;

            // Recomputing both lists here keeps each list's length and values matched to the
            // per-carrier array when the carrier count or an alpha entry changes.
            SynchronizeToCarrierFilterAlphaArray(NumberOfCarrierArray[0], carrierFilterAlphaListArray[0], CarrierFilterAlphaArrayBS);
            SynchronizeToCarrierFilterAlphaArray(NumberOfCarrierArray[1], carrierFilterAlphaListArray[1], CarrierFilterAlphaArrayMS);
        }

        private static void SynchronizeToCarrierFilterAlphaArray(IIntParameter numberOfCarrier, IListParameter carrierFilterAlphaList, IDoubleParameterArray carrierFilterAlphaArray)
        {
            // The length comes from the carrier count, not from the old list. For example, a count
            // of 2 with the array [0.22, 0.35, 0.22] gives the list [0.22, 0.35], and a count of 0
            // gives an empty list.
            double[] arrayOfFilterAlphaValue = new double[numberOfCarrier.Value];
            for (int i = 0; i < numberOfCarrier.Value; i++)
            {
                arrayOfFilterAlphaValue[i] = carrierFilterAlphaArray[i].Value;
            }
            carrierFilterAlphaList.Value = new ListValue(arrayOfFilterAlphaValue);
        }

        private static void ApplyToCarrierMethodArray(IBooleanParameterArray carrierCouplingArray, IListParameter carrierFilterAlphaList, IDoubleParameterArray carrierFilterAlphaArray)
        {
            ListValue tempValue = carrierFilterAlphaList.Value;
            // Only as many carriers as the list holds are written; later carriers keep their
            // values until the coupling pass.
            for (int i = 0; i < tempValue.Length; i++)
            {
                // The element passes through object and is unboxed, so it must be stored as a
                // double.
                carrierFilterAlphaArray[i].Value = (double)(Object)tempValue[i];
                // The check runs after the write and only ever clears flags. A carrier whose new
                // value equals carrier 0's keeps whatever flag it had.
                if (i != 0 && carrierFilterAlphaArray[i].Value != carrierFilterAlphaArray[0].Value)
                {
                    carrierCouplingArray[i].Value = false;
                }
            }
        }

        private static void CoupleCarrierMethodArray(IBooleanParameterArray carrierCouplingArray, IDoubleParameterArray carrierFilterAlphaArray, int maxNumberOfCarriers)
        {
            // The bound is the maximum carrier count rather than the list length, so coupled
            // carriers beyond the list also take carrier 0's value.
            for (int i = 1; i < maxNumberOfCarriers; i++)
            {
                if (carrierCouplingArray[i].Value)
                {
                    carrierFilterAlphaArray[i].Value = carrierFilterAlphaArray[0].Value;
                }
            }
        }

        private static Type[] m_superiors = new Type[] {typeof(CarrierFilterAlphaArrayDepInfo_BS),
                                                        typeof(CarrierFilterAlphaArrayDepInfo_MS),
                                                        typeof(NumberOfCarriersDepInfo_BS),
                                                        typeof(NumberOfCarriersDepInfo_MS)
                                                       };
    }
}
