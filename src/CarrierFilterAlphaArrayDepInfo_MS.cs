/*
 * Ties the MS filter-alpha array to the MS coupling flags. A change to carrier 0's alpha is copied
 * to every later carrier whose coupling flag is true. A change to any other carrier clears that
 * carrier's flag, so its own value is kept.
 */
using System;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class CarrierFilterAlphaArrayDepInfo_MS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Exclusive upper bound of the copy loop; the coupling and alpha arrays are indexed up to
        /// one below it.
        /// </summary>
        private int maxNumberOfCarriers;

        public CarrierFilterAlphaArrayDepInfo_MS(BriroDor.InstInterfaces.IDataDictionary data, int maxNumOfCarriers)
            : base((IParameterArray)data.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS"), data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }

        private IBooleanParameterArray CarrierCouplingArrayMS { get { return _data.SafeGet<IBooleanParameterArray>("AcpCarrierCouplingArrayMS"); } }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (indexThatChanged != 0)
            {
                // a carrier after the first is no longer coupled
                // once its own entry is changed
                CarrierCouplingArrayMS[indexThatChanged].Value = false;
            }
            else
            {
                // Only the carrier 0 path needs the array itself, since only that path copies
                // values.
                IDoubleParameterArray carrierFilterAlphaArray = ExternalObject as IDoubleParameterArray;
                if (carrierFilterAlphaArray != null)
                {
                    CoupleCarrierMethodArray(CarrierCouplingArrayMS, carrierFilterAlphaArray, maxNumberOfCarriers);
                }
            }
        }

        private static void CoupleCarrierMethodArray(IBooleanParameterArray carrierCouplingArray, IDoubleParameterArray carrierFilterAlphaArray, int maxNumberOfCarriers)
        {
            // Index 0 is skipped because it is the source. For example, with a maximum of 3 and
            // flags [-, false, true], only carrier 2 receives alpha[0].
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
