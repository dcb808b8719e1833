/*
 * Keeps the base-station carrier spacing of coupled carriers equal to carrier 0's, and decouples a
 * later carrier when its own spacing is edited. If the coupling array is missing, nothing happens.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CarrierSpacingArrayDepInfo_BS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Exclusive bound on scanned carrier indices; both the spacing and coupling arrays need at
        /// least this many elements.
        /// </summary>
        int maxNumberOfCarriers;
        static private Type[] m_superiors = new Type[0];

        public CarrierSpacingArrayDepInfo_BS(IDataDictionary data, int maxNumOfCarriers)
            : base(data.SafeGet(AcpParameterNames.CarrierSpacingArrayBS) as IFrequencyParameterArray, data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            IBooleanParameterArray CarrierCouplingParamBS = _data.SafeGet(AcpParameterNames.CarrierCouplingArrayBS) as IBooleanParameterArray;
            if (CarrierCouplingParamBS == null)
                return;

            if (indexThatChanged != 0)
            {
                // A directly edited spacing turns that carrier's coupling off so carrier 0 no
                // longer overrides it.
                CarrierCouplingParamBS[indexThatChanged].Value = false;
            }
            else
            {
                IFrequencyParameterArray CarrierSpacingArrayBS = ExternalObject as IFrequencyParameterArray;
                if (CarrierSpacingArrayBS != null)
                {
                    // Example: bound 4 and flags {true, false, true, true} copy carrier 0's
                    // spacing into carriers 2 and 3.
                    for (int i = 1; i < maxNumberOfCarriers; i++)
                    {
                        if (CarrierCouplingParamBS[i].Value)
                        {
                            CarrierSpacingArrayBS[i].Value = CarrierSpacingArrayBS[0].Value;
                        }
                    }
                }
            }
        }
    }
}
