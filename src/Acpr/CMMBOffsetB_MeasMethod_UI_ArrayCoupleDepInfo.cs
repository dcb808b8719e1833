/*
 * Ties the per-offset measurement-method entries of the UI enum array together for the offset B
 * parameter. Under 8 MHz bandwidth with a transmitter device type, FirstChange copies B's entry
 * into the two slots after it when B is the selected offset. It then recomputes the boolean method
 * array so that the flags for B, C and D are true exactly where the UI method is RRC. The
 * constructor looks up all the parameters once, by dictionary key.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetB_MeasMethod_UI_ArrayCoupleDepInfo : DataObjDepInfo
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

        public CMMBOffsetB_MeasMethod_UI_ArrayCoupleDepInfo(Keysight.SA.Data.IEnumParameter OffsetB_MeasMethod_UI, IDataDictionary data)
            : base(OffsetB_MeasMethod_UI, data, m_superiors)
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
                    // Only this case writes anything: the slots one and two places after B's index
                    // take B's method, so setting RRC on B spreads RRC to both of them.
                    case Offset.B:
                        ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.B + 1]).Value = ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.B]).Value;
                        ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.B + 2]).Value = ((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.B]).Value;
                        break;
                    case Offset.C:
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
                    // any other method gives false. For example, UI B set to RRC and UI D set to
                    // another method yield flag B true and flag D false.
                    if((OffsetMethod)((IDataObject)m_offsetMeasMethod_UI_Array[(int)Offset.B]).Value == OffsetMethod.RRC)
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
