/*
 * Copies one radio device's reference carrier frequency into the BWCC reference frequency array,
 * and acts only while that device is the selected one. The device is fixed at construction, and
 * its enum value is the index used on both arrays.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements.Acpr
{
    public class McAcprBWCCRefCarrierDepInfoBase : ParameterArrayDepInfo
    {
        protected RadioDevice RadioDevice { get; }

        public McAcprBWCCRefCarrierDepInfoBase(IDataDictionary data, System.Type[] superiours, RadioDevice radioDevice)
            :base(data.SafeGet("BWCCRefCarrierFreqArray") as IFrequencyParameterArray, data, superiours)
        {
            this.RadioDevice = radioDevice;
        }

        public override void Adjust()
        {
            IEnumParameter<RadioDevice> deviceParam = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // Returning here means each instance writes only its own device's entry, and only
            // while that device is selected.
            if (deviceParam.Value != this.RadioDevice)
                return;

            IFrequencyParameterArray externalReferenceArray = _externalObj as IFrequencyParameterArray;
            IFrequencyParameterArray internalReferenceArray = _data.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyArray");

            externalReferenceArray[(int)this.RadioDevice].Value = internalReferenceArray[(int)this.RadioDevice].Value;
        }

    }
}
