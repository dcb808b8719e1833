/*
 * Keeps a two-entry list array of carrier methods in step with the per-carrier BS and MS method
 * arrays. Entry 0 of the list array and of the carrier-count array pairs with BS, and entry 1
 * pairs with MS. On first change, each list is copied into its method array, and any carrier set
 * differently from carrier 0 is uncoupled. Coupled carriers then take carrier 0's method, and the
 * list is rebuilt from the array, cut to the carrier count. Adjust only rebuilds the lists. The
 * superior list names the per-carrier method types and the carrier-count types.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class CarrierMethodListArrayDepInfo : ParameterArrayDepInfo
    {
        private int maxNumberOfCarriers;

        public CarrierMethodListArrayDepInfo(BriroDor.InstInterfaces.IDataDictionary data, int maxNumOfCarriers)
            : base((IParameterArray)data.SafeGet<IListParameterArray>("AcpCarrierMethodListArray"), data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }

        private IIntParameterArray NumberOfCarriersArray { get { return _data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers"); } }
        private IBooleanParameterArray CarrierCouplingArrayBS { get { return _data.SafeGet<IBooleanParameterArray>("AcpCarrierCouplingArrayBS"); } }
        private IBooleanParameterArray CarrierCouplingArrayMS { get { return _data.SafeGet<IBooleanParameterArray>("AcpCarrierCouplingArrayMS"); } }
        private IEnumParameterArray CarrierMethodArrayBS { get { return _data.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_BS"); } }
        private IEnumParameterArray CarrierMethodArrayMS { get { return _data.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_MS"); } }
        
        public override void FirstChange()
        {
            IListParameterArray carrierMethodListArray = ExternalObject as IListParameterArray;
            if (carrierMethodListArray == null)
                return;

            // Applying before coupling matters: a carrier given a method that differs from carrier
            // 0 loses its flag first, so the coupling pass does not overwrite it.
            ApplyToCarrierMethodArray(CarrierCouplingArrayBS, carrierMethodListArray[0], CarrierMethodArrayBS);
            CoupleCarrierMethodArray(CarrierCouplingArrayBS, CarrierMethodArrayBS, maxNumberOfCarriers);
            // The list is rebuilt from the array so it holds the coupled result, with one entry
            // per counted carrier.
            SynchronizeToCarrierMethodArray(NumberOfCarriersArray[0], carrierMethodListArray[0], CarrierMethodArrayBS);

            ApplyToCarrierMethodArray(CarrierCouplingArrayMS, carrierMethodListArray[1], CarrierMethodArrayMS);
            CoupleCarrierMethodArray(CarrierCouplingArrayMS, CarrierMethodArrayMS, maxNumberOfCarriers);
            SynchronizeToCarrierMethodArray(NumberOfCarriersArray[1], carrierMethodListArray[1], CarrierMethodArrayMS);
        }

        public override void Adjust()
        {
            IListParameterArray carrierMethodListArray = ExternalObject as IListParameterArray;
            if (carrierMethodListArray == null)
                return;

            // Recomputes both lists so their length and contents track the carrier counts and
            // method arrays.
            SynchronizeToCarrierMethodArray(NumberOfCarriersArray[0], carrierMethodListArray[0], CarrierMethodArrayBS);
            SynchronizeToCarrierMethodArray(NumberOfCarriersArray[1], carrierMethodListArray[1], CarrierMethodArrayMS);
        }

        private static void SynchronizeToCarrierMethodArray(IIntParameter numberOfCarriers, IListParameter carrierMethodList, IEnumParameterArray carrierMethodArray)
        {
            // The length follows the carrier count. For example, a count of 3 takes methods 0 to
            // 2, and a count of 0 yields an empty list.
            Acpr.CarrierMethod[] arrayOfCarrierMethod = new Acpr.CarrierMethod[numberOfCarriers.Value];
            for (int i = 0; i < numberOfCarriers.Value; i++)
            {
                arrayOfCarrierMethod[i] = (Acpr.CarrierMethod)carrierMethodArray[i].Value;
            }
            carrierMethodList.Value = new ListValue(arrayOfCarrierMethod);
        }

        private static void ApplyToCarrierMethodArray(IBooleanParameterArray carrierCouplingArray, IListParameter carrierMethodList, IEnumParameterArray carrierMethodArray)
        {
            ListValue tempValue = carrierMethodList.Value;
            // Carriers past the list length are not written here; only the coupling pass can
            // change them.
            for (int i = 0; i < tempValue.Length; i++)
            {
                carrierMethodArray[i].Value = (Acpr.CarrierMethod)tempValue[i];
                // The comparison uses the newly written value and can only clear a flag, never set
                // one.
                if (i != 0 && (Acpr.CarrierMethod)carrierMethodArray[i].Value != (Acpr.CarrierMethod)carrierMethodArray[0].Value)
                {
                    carrierCouplingArray[i].Value = false;
                }
            }
        }

        private static void CoupleCarrierMethodArray(IBooleanParameterArray carrierCouplingArray, IEnumParameterArray carrierMethodArray, int maxNumOfCarriers)
        {
            // Runs up to the maximum carrier count, not the list length, so every coupled carrier
            // from 1 upward gets carrier 0's method.
            for (int i = 1; i < maxNumOfCarriers; i++)
            {
                if (carrierCouplingArray[i].Value)
                {
                    carrierMethodArray[i].Value = carrierMethodArray[0].Value;
                }
            }
        }

        private static Type[] m_superiors = new Type[] {typeof(CarrierMethodArrayDepInfo_BS),
                                                        typeof(CarrierMethodArrayDepInfo_MS),
                                                        typeof(NumberOfCarriersDepInfo_BS),
                                                        typeof(NumberOfCarriersDepInfo_MS)
                                                       };
    }
}
