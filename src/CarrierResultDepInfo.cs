/*
 * Bounds carrier-index parameters by the carrier count of the active radio device and raises a
 * flag when either device's carrier count changes. CarrierResultDepInfo sets the carrier result's
 * maximum from the count chosen by the device selection. The two NumberOfCarriers classes each
 * wrap one element of the shared carrier-count array and set the same changed flag on first
 * change.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements
{
    public class CarrierResultDepInfo : global::Common.DR.DataObjDepInfo
    {
        private AcprMeasurement m_acpMeasurement;
        /// <summary>
        /// Device selection and both carrier-count dependencies, the values that Adjust depends on.
        /// </summary>
        private static Type[] m_superiors = {typeof(DeviceSelectionDepInfo),
                                            typeof(NumberOfCarriersDepInfo_BS),
                                            typeof(NumberOfCarriersDepInfo_MS)
                                            };

        public CarrierResultDepInfo(AcprMeasurement acpMeasurement)
            : base(acpMeasurement.DataDictionary.SafeGet("AcpCarrierResult"), acpMeasurement.DataDictionary, m_superiors)
        {
            m_acpMeasurement = acpMeasurement;
        }

        private IIntParameter CarrierResult
        {
            get { return ExternalObject as IIntParameter; }
        }

        private IIntParameterArray NumberOfCarriers
        {
            get { return _data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers"); }
        }

        /// <summary>
        /// In SAMS measurement mode the BTS entry is used whatever "Radio Device" holds. In other
        /// modes that enum parameter picks the element of the carrier-count array.
        /// </summary>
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


        public override void Adjust()
        {
            // Only the maximum is changed and the current value is left as it is, unlike
            // SelectedCarrierDepInfo, which also clamps its value. Example: BTS selected with 3
            // carriers sets the maximum to 3.
            CarrierResult.MaxValue = NumberOfCarriers[(int)DeviceSelection].Value;
        }
    }

    public class NumberOfCarriersDepInfo_BS : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Cached on first change. Both carrier-count classes write the same named flag, so a
        /// change on either device sets it.
        /// </summary>
        private IBooleanParameter m_numOfCarriersChangedFlag;

        /// <summary>
        /// No superior types are passed to the base here.
        /// </summary>
        public NumberOfCarriersDepInfo_BS(IDataDictionary dict)
            : base(GetExternalObject(dict), dict)
        {
        }

        private static IIntParameter GetExternalObject(IDataDictionary dict)
        {
            IIntParameterArray intParamAry = dict.SafeGet(AcpParameterNames.AcpNumberOfCarriers) as IIntParameterArray;
            // Returns null when the carrier-count array is missing or is not an int array, and the
            // base then receives a null external object.
            if (intParamAry == null)
                return null;
            return intParamAry[(int)RadioDevice.BTS];
        }

        public override void FirstChange()
        {
            m_numOfCarriersChangedFlag = _data.SafeGet(AcpParameterNames.NumberOfCarriersChangedFlag) as IBooleanParameter;
            if (m_numOfCarriersChangedFlag == null)
                return;

            m_numOfCarriersChangedFlag.Value = true;
        }


    }

    public class NumberOfCarriersDepInfo_MS : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_numOfCarriersChangedFlag;

        public NumberOfCarriersDepInfo_MS(IDataDictionary dict)
            : base(GetExternalObject(dict), dict)
        {
        }

        private static IIntParameter GetExternalObject(IDataDictionary dict)
        {
            IIntParameterArray intParamAry = dict.SafeGet(AcpParameterNames.AcpNumberOfCarriers) as IIntParameterArray;
            if (intParamAry == null)
                return null;
            // Same as the BS class, but wraps the MS element of the carrier-count array.
            return intParamAry[(int)RadioDevice.MS];
        }

        public override void FirstChange()
        {
            m_numOfCarriersChangedFlag = _data.SafeGet(AcpParameterNames.NumberOfCarriersChangedFlag) as IBooleanParameter;
            if (m_numOfCarriersChangedFlag == null)
                return;

            m_numOfCarriersChangedFlag.Value = true;
        }


    }
}
