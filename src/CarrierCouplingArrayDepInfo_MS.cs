/*
 * Keeps the MS carrier-coupling flags consistent with the MS per-carrier settings. When a flag is
 * first changed, the flag for carrier 0 is forced back to true. For any later carrier whose flag
 * is now true, its power-present, spacing, noise-bandwidth, method and filter-alpha entries are
 * copied from carrier 0. Each sibling array is looked up by key in the shared data dictionary
 * every time it is read, and no superior dependency types are declared.
 */
using System;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class CarrierCouplingArrayDepInfo_MS : ParameterArrayDepInfo
    {
        public CarrierCouplingArrayDepInfo_MS(BriroDor.InstInterfaces.IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IBooleanParameterArray>("AcpCarrierCouplingArrayMS"), data, m_superiors)
        {
        }

        private IEnumParameterArray CarrierPwrPresentArrayMS { get { return _data.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayMS"); } }
        private IFrequencyParameterArray CarrierSpacingArrayMS { get { return _data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS"); } }
        private IFrequencyParameterArray CarrierMeasurementNoiseBandwidthArrayMS { get { return _data.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS"); } }
        private IEnumParameterArray CarrierMethodArrayMS { get { return _data.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_MS"); } }
        private IDoubleParameterArray CarrierFilterAlphaArrayMS { get { return _data.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS"); } }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // ExternalObject is the array passed to the base constructor; if it is not a boolean
            // array, nothing is changed.
            IBooleanParameterArray carrierCouplingArrayMS = ExternalObject as IBooleanParameterArray;
            if (carrierCouplingArrayMS == null)
                return;

            if (indexThatChanged == 0)
            {
                // Carrier 0 is the source that every coupled carrier copies from, so its own flag
                // is held at true whatever was written.
                carrierCouplingArrayMS[0].Value = true;
            }
            else
            {
                // Only turning coupling on copies values; clearing a flag leaves that carrier's
                // current settings as they are.
                if (carrierCouplingArrayMS[indexThatChanged].Value)
                {
                    CarrierPwrPresentArrayMS[indexThatChanged].Value = CarrierPwrPresentArrayMS[0].Value;
                    CarrierSpacingArrayMS[indexThatChanged].Value = CarrierSpacingArrayMS[0].Value;
                    CarrierMeasurementNoiseBandwidthArrayMS[indexThatChanged].Value = CarrierMeasurementNoiseBandwidthArrayMS[0].Value;
                    CarrierMethodArrayMS[indexThatChanged].Value = CarrierMethodArrayMS[0].Value;
                    CarrierFilterAlphaArrayMS[indexThatChanged].Value = CarrierFilterAlphaArrayMS[0].Value;
                }
            }
        }

        /// <summary>
        /// Empty, so the base constructor receives no superior types for this dependency.
        /// </summary>
        private static Type[] m_superiors = new Type[0];
    }
}
