/*
 * Keeps the base-station noise bandwidth of coupled carriers equal to carrier 0's and decouples
 * any other carrier whose bandwidth is edited. If the coupling array is absent, the change is
 * ignored.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CarrierMeasurementNoiseBandwidthArrayDepInfo_BS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Exclusive upper bound for the carrier indices scanned when carrier 0 changes. The
        /// coupling and bandwidth arrays both need at least this many elements.
        /// </summary>
        int maxNumberOfCarriers;
        static private Type[] m_superiors = new Type[0];

        public CarrierMeasurementNoiseBandwidthArrayDepInfo_BS(IDataDictionary data, int maxNumOfCarriers)
            : base(data.SafeGet(AcpParameterNames.CarrierMeasurementNoiseBandwidthArrayBS) as IFrequencyParameterArray, data, m_superiors)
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
                // Editing a later carrier's own bandwidth clears its coupling flag, so it keeps
                // the new value instead of following carrier 0.
                CarrierCouplingParamBS[indexThatChanged].Value = false;
            }
            else
            {
                IFrequencyParameterArray CarrierMeasurementNoiseBandwidthArrayBS = ExternalObject as IFrequencyParameterArray;
                if (CarrierMeasurementNoiseBandwidthArrayBS != null)
                {
                    // Example: with maxNumberOfCarriers 4 and flags {true, true, false, true},
                    // carriers 1 and 3 receive carrier 0's bandwidth and carrier 2 keeps its own.
                    for (int i = 1; i < maxNumberOfCarriers; i++)
                    {
                        if (CarrierCouplingParamBS[i].Value)
                        {
                            CarrierMeasurementNoiseBandwidthArrayBS[i].Value = CarrierMeasurementNoiseBandwidthArrayBS[0].Value;
                        }
                    }
                }
            }
        }
    }
}
