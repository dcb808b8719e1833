/*
 * Ties the per-offset measurement-method entries of the UI enum array together for the offset C
 * parameter. Under 8 MHz bandwidth with a transmitter device type, FirstChange copies C's entry
 * into the slots on either side of it when C is the selected offset. It then rebuilds the boolean
 * method array so that the flags for B, C and D are true exactly where the UI method is RRC. The
 * constructor looks up all the parameters once, by dictionary key.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetC_MeasMethod_UI_ArrayCoupleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static and shared by every instance, this array is passed to the base constructor as the
        /// superior types, which are the bandwidth and device-type couplings.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

        private IEnumParameter m_cmmbRaidoBW;
        private IEnumParameter m_cmmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IEnumParameterArray m_offsetMeasMethod_UI_Array;

        public CMMBOffsetC_MeasMethod_UI_ArrayCoupleDepInfo(Keysight.SA.Data.IEnumParameter OffsetC_MeasMethod_UI, IDataDictionary data)
            : base(OffsetC_MeasMethod_UI, data, m_superiors)
        {
            m_cmmbRaidoBW = data.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<Keysight.SA.Data.IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<Keysight.SA.Data.IEnumParameter>("AcpSelectedOffset");
            m_offsetMeasMethod_UI_Array = data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("AcpOffsetMethodArrayBS_UI");
        }

        public override void FirstChange() // user changed the meas method, adjust the other values to the same one.
        {
            // Both values are cast to the factory enums before comparing, and any other
            // combination leaves both arrays untouched.
            if ((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8 && (CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter)
            {                            //only for Base Station and BW = 8 M, not visible in other cases

                switch ((Offset)m_selectedOffset.Value)
                {
                    case Offset.A:
                        break;
                    case Offset.B:
                        break;
                    // Only this case writes anything: the slots one place before and one place
                    // after C's index take C's method, so setting RRC on C spreads RRC to both
                    // neighbours.
                    case Offset.C:
                        ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.C - 1]).Value = ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.C]).Value;
                        ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.C + 1]).Value = ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.C]).Value;
                        break;
                    case Offset.D:
                        break;
                    case Offset.E:
                        break;
                    case Offset.F:
                        break;
                    default:
                        break;
                }

                // The boolean array is fetched on each call through the base's _data with an as
                // cast. If the entry is missing or of a different type, the flag update is
                // skipped, although the UI copy above has already run.
                var offsetMeasMethodArrayBS = _data.SafeGet("AcpOffsetMethodArrayBS") as IBooleanParameterArray;
                if (offsetMeasMethodArrayBS != null)
                {
                    // Each flag follows its own UI entry, read after the copy: RRC gives true and
                    // any other method gives false. For example, UI C set to RRC and UI B set to
                    // another method yield flag C true and flag B false.
                    if ((OffsetMethod)((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.B]).Value == OffsetMethod.RRC)
                    {
                        ((IParameter<bool>)offsetMeasMethodArrayBS[(int)Offset.B]).Value = true;
                    }
                    else
                    {
                        ((IParameter<bool>)offsetMeasMethodArrayBS[(int)Offset.B]).Value = false;
                    }

                    if ((OffsetMethod)((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.C]).Value == OffsetMethod.RRC)
                    {
                        ((IParameter<bool>)offsetMeasMethodArrayBS[(int)Offset.C]).Value = true;
                    }
                    else
                    {
                        ((IParameter<bool>)offsetMeasMethodArrayBS[(int)Offset.C]).Value = false;
                    }

                    if ((OffsetMethod)((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.D]).Value == OffsetMethod.RRC)
                    {
                        ((IParameter<bool>)offsetMeasMethodArrayBS[(int)Offset.D]).Value = true;
                    }
                    else
                    {
                        ((IParameter<bool>)offsetMeasMethodArrayBS[(int)Offset.D]).Value = false;
                    }
                }
            }
        }

        public override void Adjust()
        {
            DependencyInfo instigator = this._dependencyResolver.Instigator;
        }
    }
}
