/*
 * Keeps the selected carrier number within the carrier count of the active radio device. The
 * device is BTS in SAMS mode and the "Radio Device" setting otherwise.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements
{
    public class SelectedCarrierDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The same superiors as CarrierResultDepInfo: device selection and both carrier counts.
        /// </summary>
        private static Type[] m_superiors = {typeof(DeviceSelectionDepInfo),
                                            typeof(NumberOfCarriersDepInfo_BS),
                                            typeof(NumberOfCarriersDepInfo_MS)
                                            };
        AcprMeasurement m_acpMeasurement;
        public SelectedCarrierDepInfo(AcprMeasurement acpMeasurement)
            :base(acpMeasurement.DataDictionary.SafeGet<IIntParameter>(AcpParameterNames.AcpSelectedCarrier), acpMeasurement.DataDictionary, m_superiors)
        {
            m_acpMeasurement = acpMeasurement;
        }

        private IIntParameter SelectedCarrier
        {
            get { return ExternalObject as IIntParameter; }
        }

        private IIntParameterArray NumberOfCarriersArray
        {
            get { return _data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers"); }
        }

        private RadioDevice DeviceSelection
        {
            get
            {
                if (m_acpMeasurement.MeasurementMode == MeasMode.SAMS)
                {
                    return RadioDevice.BTS;
                }
                else
                {
                    IEnumParameter<RadioDevice> radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                    return radioDevice.Value;
                }
            }
        }

        /// <summary>
        /// The value is clamped before the maximum is set, so after Adjust the value never exceeds
        /// the new maximum. Example: selected carrier 5 with 3 carriers becomes 3, with maximum 3.
        /// A value at or below the count is left unchanged, and no lower bound is applied.
        /// </summary>
        public override void Adjust()
        {
            if(SelectedCarrier.Value > NumberOfCarriersArray[(int)DeviceSelection].Value)
            {
                SelectedCarrier.Value = NumberOfCarriersArray[(int)DeviceSelection].Value;
            }
            SelectedCarrier.MaxValue = NumberOfCarriersArray[(int)DeviceSelection].Value;
        }
    }
}
