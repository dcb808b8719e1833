/*
 * Does the same as the base-station spacing class for the MS spacing and MS coupling arrays: a
 * later carrier's edit decouples it, and a carrier 0 edit spreads to every coupled carrier.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CarrierSpacingArrayDepInfo_MS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Exclusive bound on scanned carrier indices; the MS spacing and coupling arrays must be
        /// at least this long.
        /// </summary>
        int maxNumberOfCarriers;
        static private Type[] m_superiors = new Type[0];

        public CarrierSpacingArrayDepInfo_MS(IDataDictionary data,int maxNumOfCarriers)
            : base(data.SafeGet(AcpParameterNames.CarrierSpacingArrayMS) as IFrequencyParameterArray, data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            IBooleanParameterArray CarrierCouplingParamMS = _data.SafeGet(AcpParameterNames.CarrierCouplingArrayMS) as IBooleanParameterArray;
            if (CarrierCouplingParamMS == null)
                return;

            if (indexThatChanged != 0)
            {
                // Decouples the edited MS carrier so its own spacing is kept.
                CarrierCouplingParamMS[indexThatChanged].Value = false;
            }
            else
            {
                IFrequencyParameterArray CarrierSpacingArrayMS = ExternalObject as IFrequencyParameterArray;
                if (CarrierSpacingArrayMS != null)
                {
                    // Example: bound 3 and flags {true, true, false} update carrier 1 only.
                    for (int i = 1; i < maxNumberOfCarriers; i++)
                    {
                        if (CarrierCouplingParamMS[i].Value)
                        {
                            CarrierSpacingArrayMS[i].Value = CarrierSpacingArrayMS[0].Value;
                        }
                    }
                }
            }
        }
    }
}
