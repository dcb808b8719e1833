/*
 * Turns the carrier interval list into N-1 intervals for N carriers and applies the coupling
 * rules. When the list first changes, each slot is filled from the client's entry, from the first
 * client entry if the slot is coupled, or otherwise from the current interval array. A client
 * entry that differs from entry 0 clears that slot's coupling. Adjust, which the carrier-count and
 * coupling-array dependencies lead to, rebuilds the list from the array and puts the first
 * interval into every coupled slot. With one carrier or fewer, the list is left alone and Adjust
 * disables it.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public class GsmCarrierIntervalListDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDataDictionary _dic;
        public GsmCarrierIntervalListDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IListParameter>("CarrierIntervalList"), new System.Type[]{
                typeof(GsmNumOfCarriersDepInfo),
                typeof(GsmCarrierCouplingArrayDepInfo) }
                )
        {
            _dic = dict;
        }

        public override void FirstChange()
        {
            IListParameter sourceList = _dic.SafeGet<IListParameter>("CarrierIntervalList");
            if (null == sourceList)
            {
                return;
            }

            IFrequencyParameterArray carrierIntervalArray = _dic.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
            if(null == carrierIntervalArray)
            {
                return;
            }
            IIntParameter numOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");
            if (null == numOfCarriers)
            {
                return;
            }

            IBooleanParameterArray carrierCouplingArray = _dic.SafeGet<IBooleanParameterArray>("CarrierCouplingArray");
            if (null == carrierCouplingArray)
            {
                return;
            }

            // Avoid crashing in SCPI
            if (numOfCarriers.Value <= 1)
            {
                return;
            }

            // N carriers give N-1 intervals; the guard above keeps N at 2 or more, so the size is
            // at least 1.
            double[] buffer = new double[numOfCarriers.Value - 1];

            // If the number of items (Limits) provided by the client is 
            // less than the Carrier Count - 1, fill in the buffer with 
            // default carrier intervals and apply the following rules:
            int clientProvidedDataPointsCount = sourceList.Value.Length;

            // Example: 4 carriers, client list [200000, 300000], all coupled. Slot 0 gets 200000.
            // Slot 1 gets 300000 and is uncoupled because it differs from slot 0. Slot 2 is past
            // the client data but coupled, so it gets 200000. The result is [200000, 300000,
            // 200000].
            for(int i = 0; i < numOfCarriers.Value - 1; ++i)
            {
                if(i < clientProvidedDataPointsCount)
                {
                    double currentCarrierInterval = (double)sourceList.Value[i];
                    
                    // CarrierInterval couldn't be added for couples cells
                    if((0 != i) 
                        && (currentCarrierInterval != (double)sourceList.Value[0])
                        && (carrierCouplingArray[i].Value))
                    {
                        // A coupled cell must equal the first interval, so an explicit different
                        // value breaks the coupling instead of being overridden.
                        carrierCouplingArray[i].Value = false;
                    }

                    buffer[i] = currentCarrierInterval;
                }
                else if((0 < clientProvidedDataPointsCount) && carrierCouplingArray[i].Value) // Maintain backward compatibility
                {
                    // Coupled slots beyond the client's data follow the first client value; this
                    // branch needs at least one client entry to read index 0.
                    buffer[i] = (double)sourceList.Value[0]; // New crrier will get as carrier interval the same value as the first
                }
                else
                {
                    // Uncoupled slots without client data, or any slot when the client sent an
                    // empty list, keep the array's current interval.
                    buffer[i] = carrierIntervalArray[i].Value;
                }
            }

            // Set value
            sourceList.Value = new ListValue(buffer);
        }

        public override void Adjust()
        {
            IListParameter carrierIntervalList = _dic.SafeGet<IListParameter>("CarrierIntervalList");

            if (null == carrierIntervalList)
            {
                return;
            }

            IIntParameter numOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");

            if (null == numOfCarriers)
            {
                return;
            }

            IBooleanParameterArray carrierCouplingArray = _dic.SafeGet<IBooleanParameterArray>("CarrierCouplingArray");
            if (null == carrierCouplingArray)
            {
                return;
            }

            // Avoid crashing in SCPI
            if (numOfCarriers.Value <= 1)
            {
                // With a single carrier there are no intervals, so the list is disabled and keeps
                // its last value.
                carrierIntervalList.Enabled = false; 
                return;
            }
            carrierIntervalList.Enabled = true; 

            IFrequencyParameterArray carrierIntervalArray = _dic.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
            if (null != carrierIntervalArray)
            {
                double[] buffer = new double[numOfCarriers.Value - 1];

                for (int i = 0; i < numOfCarriers.Value - 1; ++i)
                {
                    // Slot 0 and every coupled slot show the first interval, whatever the array
                    // holds at that index.
                    if((0 == i) || carrierCouplingArray[i].Value)
                    {
                        buffer[i] = carrierIntervalArray[0].Value; // Initialize with the same value as the first carrier
                    }
                    else
                    {
                        buffer[i] = carrierIntervalArray[i].Value;
                    }
                }
                // The list is replaced as a whole, so its length always tracks the current carrier
                // count minus one.
                carrierIntervalList.Value = new ListValue(buffer);
            }
        }
    }
}
