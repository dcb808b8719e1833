/*
 * Keeps the base-station carrier settings tied to carrier 0 for every carrier whose coupling flag
 * is on. When an element of the coupling array changes, carrier 0's flag is forced back to true.
 * Turning on a later carrier's flag copies carrier 0's power-present, spacing, noise bandwidth,
 * method and filter alpha into that carrier.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CarrierCouplingArrayDepInfo_BS : ParameterArrayDepInfo
    {
        /// <summary>
        /// Empty, so no superior dependency types are passed to the base.
        /// </summary>
        private static Type[] m_superiors = { };

        public CarrierCouplingArrayDepInfo_BS(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameterArray>(AcpParameterNames.CarrierCouplingArrayBS), dic, m_superiors)
        {
        }

        /// <summary>
        /// This getter and the four after it look the array up by name on every read, so a line
        /// that reads and writes the same property does two lookups.
        /// </summary>
        private IEnumParameterArray CarrierPwrPresentArrayBS
        {
            get { return _data.SafeGet<IEnumParameterArray>(AcpParameterNames.CarrierPowerPresentArrayBS); }
        }
        private IFrequencyParameterArray CarrierSpacingArrayBS
        {
            get { return _data.SafeGet<IFrequencyParameterArray>(AcpParameterNames.CarrierSpacingArrayBS); }
        }
        private IFrequencyParameterArray CarrierMeasurementNoiseBandwidthArrayBS
        {
            get { return _data.SafeGet<IFrequencyParameterArray>(AcpParameterNames.CarrierMeasurementNoiseBandwidthArrayBS); }
        }
        private IEnumParameterArray CarrierMethodArrayBS
        {
            get { return _data.SafeGet<IEnumParameterArray>(AcpParameterNames.CarrierMethodArrayBS); }
        }
        private IDoubleParameterArray CarrierFilterAlphaArrayBS
        {
            get { return _data.SafeGet<IDoubleParameterArray>(AcpParameterNames.CarrierFilterAlphaArrayBS); }
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            IBooleanParameterArray carrierCoupling = ExternalObject as IBooleanParameterArray;
            if (carrierCoupling == null)
                return;

            // Carrier 0 is the reference that every coupled carrier copies, so its own flag cannot
            // be cleared: any edit to element 0 sets it back to true.
            if (indexThatChanged == 0)
            {
                carrierCoupling[0].Value = true;

            }
            else if (carrierCoupling[indexThatChanged].Value)
            {
                // Reached only when the changed flag is now true; clearing a flag leaves that
                // carrier's current settings as they are. Example: turning on element 2 copies
                // carrier 0's five settings into index 2.
                CarrierPwrPresentArrayBS[indexThatChanged].Value = CarrierPwrPresentArrayBS[0].Value;
                CarrierSpacingArrayBS[indexThatChanged].Value = CarrierSpacingArrayBS[0].Value;
                CarrierMeasurementNoiseBandwidthArrayBS[indexThatChanged].Value = CarrierMeasurementNoiseBandwidthArrayBS[0].Value;
                CarrierMethodArrayBS[indexThatChanged].Value = CarrierMethodArrayBS[0].Value;
                CarrierFilterAlphaArrayBS[indexThatChanged].Value = CarrierFilterAlphaArrayBS[0].Value;
            }
        }
    }
}
