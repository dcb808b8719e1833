using System;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Ties the BS carrier-method array to the BS coupling flags. A change to carrier 0's method is
    /// copied to every later carrier whose flag is true. A change to any other carrier clears that
    /// carrier's flag, so its method stays independent.
    /// </summary>
    public class CarrierMethodArrayDepInfo_BS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Exclusive upper bound of the copy loop; the coupling and method arrays are indexed up to
        /// one below it.
        /// </summary>
        private int maxNumberOfCarriers;

        public CarrierMethodArrayDepInfo_BS(BriroDor.InstInterfaces.IDataDictionary data, int maxNumOfCarriers)
            : base((IParameterArray)data.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_BS"), data, m_superiors)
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
                // The array is only fetched on the carrier 0 path, since only that path copies
                // values.
                IEnumParameterArray carrierMethodArray = ExternalObject as IEnumParameterArray;
                if (carrierMethodArray != null)
                {
                    CoupleCarrierMethodArray(CarrierCouplingArrayBS, carrierMethodArray, maxNumberOfCarriers);
                }
            }
        }

        private static void CoupleCarrierMethodArray(IBooleanParameterArray carrierCouplingArray, IEnumParameterArray carrierMethodArray, int maxNumberOfCarriers)
        {
            // Carrier 0 is the source, so the loop starts at 1. For example, with a maximum of 4
            // and flags [-, true, true, false], carriers 1 and 2 take method[0].
            for (int i = 1; i < maxNumberOfCarriers; i++)
            {
                if (carrierCouplingArray[i].Value)
                {
                    carrierMethodArray[i].Value = carrierMethodArray[0].Value;
                }
            }
        }

        private static Type[] m_superiors = new Type[0];
    }
}
