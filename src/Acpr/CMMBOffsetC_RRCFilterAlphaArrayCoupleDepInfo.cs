/*
 * Keeps the RRC filter alpha values of a three-slot window in the double array equal, but only
 * under 8 MHz bandwidth with a transmitter device type. FirstChange uses the selected offset's
 * entry as the source. For B it fills the two slots after it, for C the slots on either side, and
 * for D the two slots before it. All the parameters are looked up once in the constructor, by
 * dictionary key.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetC_RRCFilterAlphaArrayCoupleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static and shared by all instances, this array is passed to the base constructor as the
        /// bandwidth and device-type superior types.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(CMMBAcprRadioBandwidthDepInfo), typeof(CMMBAcprDeviceTypeDepInfo) };

        private IEnumParameter m_cmmbRaidoBW;
        private IEnumParameter m_cmmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IDoubleParameterArray m_offsetRRCFitlerAlphaArray;

        public CMMBOffsetC_RRCFilterAlphaArrayCoupleDepInfo(Keysight.SA.Data.IDoubleParameter OffsetC_RRCFilterAlpha, IDataDictionary data)
            : base(OffsetC_RRCFilterAlpha, data, m_superiors)
        {
            m_cmmbRaidoBW = data.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<Keysight.SA.Data.IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<Keysight.SA.Data.IEnumParameter>("AcpSelectedOffset");
            m_offsetRRCFitlerAlphaArray = data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS");
        }

        public override void FirstChange() // user changed RRCFilterAlpha, adjust the other values to the same one. not very useful to user.
        {
            // Both values are cast to the factory enums first, and any other combination leaves
            // the alpha array unchanged.
            if ((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8 && (CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter)
            {                            //only for Base Station and BW = 8 M, not visible in other cases
                
            // The selected offset, not the wrapped parameter, chooses the source slot, so B, C and
            // D each act here.
            switch ((Offset)m_selectedOffset.Value)
            {
                case Offset.A:
                    break;
                // For example, if B's alpha is 0.5, that value is written to B+1 and B+2, leaving
                // three equal entries.
                case Offset.B:
                    ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.B + 1]).Value = ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.B]).Value;
                    ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.B + 2]).Value = ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.B]).Value;
                    break;
                // C sits in the middle of the window, so C-1 and C+1 receive C's value.
                case Offset.C:
                    ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.C - 1]).Value = ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.C]).Value;
                    ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.C + 1]).Value = ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.C]).Value;
                    break;
                // D-2 and D-1 receive D's value. If the enum values are consecutive, all three
                // cases cover the same three slots.
                case Offset.D:
                    ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.D - 2]).Value = ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.D]).Value;
                    ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.D - 1]).Value = ((IParameter<double>)m_offsetRRCFitlerAlphaArray[(int)Offset.D]).Value;
                    break;
                    // A, E, F and any other value write nothing.
                    case Offset.E:
                case Offset.F:
                    break;
                default:
                    break;
                }
            }
        }

        public override void Adjust()
        {
            if ((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8 && (CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Transmitter)
            {                            //only for Base Station and BW = 8 M, not visible in other cases

                DependencyInfo instigator = this._dependencyResolver.Instigator;
                var param = instigator as ParameterArrayDepInfo;
                if (param != null)
                { 
                }
                
            }
        }
    }
}
