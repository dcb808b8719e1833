/*
 * Ties the device type parameter to the dependency base and enables or disables it by radio mode,
 * with the radio-standard dependency passed in as its only superior.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using System;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class DeviceTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _radio = null;

        private static Type[] m_superiors =
            new Type[]
            {
                typeof(TXRadioStdDepInfo)
            };

        public DeviceTypeDepInfo(IDataDictionary dd)
            : base(dd[ParameterNames.DeviceType], dd, m_superiors)
        {
            _radio = dd.SafeGet<IEnumParameter>(ParameterNames.RadioMode);
        }

        public override void Adjust()
        {
            base.Adjust();

            // Runs after the base adjustment; the device type stays enabled only while the radio
            // mode is Basic, and any other mode disables it.
            if (BtModeStateFactory.RadioStd.Basic != (BtModeStateFactory.RadioStd)_radio.Value)
            {
                _externalObj.Enabled = false;
            }
            else
            {
                _externalObj.Enabled = true;
            }
        }
    }
}
