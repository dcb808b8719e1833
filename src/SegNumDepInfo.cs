/*
 * Derives "Segment Num" from its three superiors, "Radio Std", "SegNumEnum" and "SegNumTmm", and
 * under ISDBTmm also places "Center Frequency" from the segment count. Adjust first settles the
 * segment count for every standard. It then recomputes the frequency only when the radio standard
 * or SegNumTmm instigated the pass.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.BackusDsp;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MacUtilities;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstConfInterfaces;
using BriroDor.InternalSource;
using Keysight.Dca.Hooks;
using Common.DR;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements
{
    public class SegNumDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(ISDBTRadioStdDepInfo), typeof(SegNumEnumDepInfo), typeof(SegNumTmmDepInfo)};

        private IEnumParameter m_radioStd;
        private IEnumParameter m_segNumEnum;
        private IIntParameter m_segNumTmm;
        private IIntParameter m_segNum;
        private IFrequencyParameter m_centerFreq;

        public SegNumDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("Segment Num"), data, m_superiors) 
        {      
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_segNumEnum = data.SafeGet<IEnumParameter>("SegNumEnum");
            m_segNumTmm = data.SafeGet<IIntParameter>("SegNumTmm");
            m_segNum = data.SafeGet<IIntParameter>("Segment Num");
            m_centerFreq = data.SafeGet<IFrequencyParameter>("Center Frequency");
        }

        /// <summary>
        /// ISDBT fixes 13 segments. ISDBTsb takes 1 or 3 from SegNumEnum and repairs any other enum
        /// value to Seg_3 and 3. Any other standard, including ISDBTmm, copies SegNumTmm.
        /// </summary>
        public override void Adjust()
        {
            if ((m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                m_segNum.Value = 13;
            }
            else if ((m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb))
            {
                if ((m_segNumEnum.Value).Equals(ISDBTModeParamStateFactory.enumSegNum.Seg_3))
                {
                    m_segNum.Value = 3;
                }
                else if ((m_segNumEnum.Value).Equals(ISDBTModeParamStateFactory.enumSegNum.Seg_1))
                {
                    m_segNum.Value = 1;
                }
                else
                {
                    m_segNumEnum.Value = ISDBTModeParamStateFactory.enumSegNum.Seg_3;
                    m_segNum.Value = 3;
                }
            }
            else
            {
                m_segNum.Value = m_segNumTmm.Value;
            }

            // The frequency is derived from the segment count set just above, so this block must
            // stay after it.
            if (_dependencyResolver.Instigator != null)
            {
                if (_dependencyResolver.Instigator.Name == typeof(ISDBTRadioStdDepInfo).Name)
                {
                    if ((m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                    {
                        // Odd counts subtract half of the 3e6/7 step and even counts add it.
                        // Example: 1 segment gives 207857142.857 + 214285.714 - 214285.714 =
                        // 207857142.857, 2 segments give 207857142.857 + 428571.429 + 214285.714 =
                        // 208500000, and 3 give 208285714.286.
                        if (m_segNum.Value % 2 == 1)
                        {
                            m_centerFreq.Value = 207857142.85714287 + (m_segNum.Value / 2.0 * 3e6 / 7.0) - (1.5e6 / 7.0);
                        }
                        else
                        {
                            m_centerFreq.Value = 207857142.85714287 + (m_segNum.Value / 2.0 * 3e6 / 7.0) + (1.5e6 / 7.0);
                        }
                  
                    }
                    else if ((m_radioStd.PreviousValue).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                    {
                        m_centerFreq.Value = 713142857;
                    }
                }
                else if (_dependencyResolver.Instigator.Name == typeof(SegNumTmmDepInfo).Name)
                {
                    if ((m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                    {
                        if (m_segNum.Value % 2 == 1)
                        {
                            m_centerFreq.Value = 207857142.85714287 + (m_segNum.Value / 2.0 * 3e6 / 7.0) - (1.5e6 / 7.0);
                        }
                        else
                        {
                            m_centerFreq.Value = 207857142.85714287 + (m_segNum.Value / 2.0 * 3e6 / 7.0) + (1.5e6 / 7.0);
                        }
                   
                    }
                }
            }


        }
    }
}
