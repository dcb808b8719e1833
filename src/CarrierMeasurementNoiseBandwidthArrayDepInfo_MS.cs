/*
 * Does the same as the base-station bandwidth class, for the MS noise bandwidth and MS coupling
 * arrays: an edit to a later carrier decouples it, and an edit to carrier 0 is copied into every
 * coupled carrier.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CarrierMeasurementNoiseBandwidthArrayDepInfo_MS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Exclusive bound on the carrier indices scanned; the MS coupling and bandwidth arrays
        /// need at least this many elements.
        /// </summary>
        int maxNumberOfCarriers;
        static private Type[] m_superiors = new Type[0];

        public CarrierMeasurementNoiseBandwidthArrayDepInfo_MS(IDataDictionary data, int maxNumOfCarriers)
            : base(data.SafeGet(AcpParameterNames.CarrierMeasurementNoiseBandwidthArrayMS) as IFrequencyParameterArray, data, m_superiors)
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
                // Clears the edited carrier's MS coupling flag so its new bandwidth is not
                // overwritten by later changes to carrier 0.
                CarrierCouplingParamMS[indexThatChanged].Value = false;
            }
            else
            {
                IFrequencyParameterArray CarrierMeasurementNoiseBandwidthArrayMS = ExternalObject as IFrequencyParameterArray;
                if (CarrierMeasurementNoiseBandwidthArrayMS != null)
                {
                    // Starts at 1 because carrier 0 is the source; for example, with a bound of 3
                    // and flags {true, false, true}, only carrier 2 is updated.
                    for (int i = 1; i < maxNumberOfCarriers; i++)
                    {
                        if (CarrierCouplingParamMS[i].Value)
                        {
                            CarrierMeasurementNoiseBandwidthArrayMS[i].Value = CarrierMeasurementNoiseBandwidthArrayMS[0].Value;
                        }
                    }
                }
            }
        }
    }
}
