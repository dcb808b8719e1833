/*
 * Keeps the per-carrier interval array and the carrier interval list in step. When an array
 * element first changes, it mirrors the first interval into coupled cells if carrier 1 is
 * selected, rewrites the whole list from the array, and uncouples the selected carrier otherwise.
 * Adjust copies list entries back into the array. Both methods fetch every parameter from the
 * shared dictionary and return quietly if any one is missing. The type declares the interval list
 * dependency as its own dependency.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public class GsmCarrierIntervalArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        IDataDictionary _dic;
        public GsmCarrierIntervalArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray"), 
                    new System.Type[]{typeof(GsmCarrierIntervalListDepInfo)})
        {
            _dic = dict;
        }

        public override void FirstChange()
        {
            IListParameter list = _dic.SafeGet<IListParameter>("CarrierIntervalList");
            if (null == list)
            {
                return;
            }

            IFrequencyParameterArray arr = _dic.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
            if (null == arr)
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

            IIntParameter selectedCarrier = _dic.SafeGet("SelectedCarrier") as IIntParameter;
            if(null == selectedCarrier)
            {
                return;
            }

            // There is one interval for each gap between adjacent carriers, so N carriers give N-1
            // entries; with one carrier the buffer is empty.
            double[] buffer = new double[numOfCarriers.Value - 1];

            // If the first carrier interval is changed, mirror this to all coupled cells
            if(1 == selectedCarrier.Value)
            {
                // Index 0 is the source and is never overwritten. Coupling flag i is read for
                // interval i, and the loop stops at index N-2, the last interval.
                for(int i = 1; i < numOfCarriers.Value - 1; ++i)
                {
                    if(carrierCouplingArray[i].Value)
                    {
                        arr[i].Value = arr[0].Value;
                    }
                }
            }
            
            for (int i = 0; i < numOfCarriers.Value - 1; ++i)
            {
                buffer[i] = arr[i].Value;
            }

            list.Value = new ListValue(buffer);


            // Only first cell could be in coupled state
            if ((1 != selectedCarrier.Value) && (carrierCouplingArray[selectedCarrier.Value - 1].Value))
            {
                // SelectedCarrier is 1-based, so carrier 3 maps to coupling index 2. Uncoupling
                // happens after the list is written, so the edited value is already in the list.
                carrierCouplingArray[selectedCarrier.Value - 1].Value = false;
            }
        }
        public override void Adjust()
        {
            IListParameter list = _dic.SafeGet<IListParameter>("CarrierIntervalList");
            if (null == list)
            {
                return;
            }

            IFrequencyParameterArray arr = _dic.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
            if (null == arr)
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

            // Only as many entries as the client supplied are copied. For example, a 2-item list
            // with 5 carriers updates intervals 0 and 1 and leaves intervals 2 and 3 unchanged.
            int clientProvidedDataPointsCount = list.Value.Length;
            for (int i = 0; i < numOfCarriers.Value - 1; ++i)
            {
                if(i < clientProvidedDataPointsCount)
                {
                    arr[i].Value = (double)list.Value[i];
                }
            }
        }
    }
}
