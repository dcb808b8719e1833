/*
 * Ties the BS filter-alpha array to the BS coupling flags. Editing carrier 0's alpha pushes that
 * value to every later carrier whose coupling flag is true. Editing any other carrier's alpha
 * clears that carrier's flag, so the carrier keeps its own value.
 */
using System;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class CarrierFilterAlphaArrayDepInfo_BS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Exclusive upper bound of the copy loop; the coupling and alpha arrays are indexed up to
        /// one below it.
        /// </summary>
        private int maxNumberOfCarriers;

        public CarrierFilterAlphaArrayDepInfo_BS(BriroDor.InstInterfaces.IDataDictionary data, int maxNumOfCarriers)
            : base((IParameterArray)data.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS"), data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }

        private IBooleanParameterArray CarrierCouplingArrayBS { get { return _data.SafeGet<IBooleanParameterArray>("AcpCarrierCouplingArrayBS"); } }
       
        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (indexThatChanged != 0)
            {
                // a carrier after the first is no longer coupled
                // once its own entry is changed
                CarrierCouplingArrayBS[indexThatChanged].Value = false;
            }
            else
            {
                // The array is only needed when carrier 0 changed, because that is the only case
                // that copies values.
                IDoubleParameterArray carrierFilterAlphaArray = ExternalObject as IDoubleParameterArray;
                if (carrierFilterAlphaArray != null)
                {
                    CoupleCarrierMethodArray(CarrierCouplingArrayBS, carrierFilterAlphaArray, maxNumberOfCarriers);
                }
            }
        }

        private static void CoupleCarrierMethodArray(IBooleanParameterArray carrierCouplingArray, IDoubleParameterArray carrierFilterAlphaArray, int maxNumberOfCarriers)
        {
            // Starts at 1 because carrier 0 is the source. For example, with a maximum of 4 and
            // flags [-, true, false, true], alpha[0] is copied into carriers 1 and 3 only.
            for (int i = 1; i < maxNumberOfCarriers; i++)
            {
                if (carrierCouplingArray[i].Value)
                {
                    carrierFilterAlphaArray[i].Value = carrierFilterAlphaArray[0].Value;
                }
            }
        }

        private static Type[] m_superiors = new Type[0];
    }
}
