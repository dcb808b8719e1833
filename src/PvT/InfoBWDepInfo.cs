/*
 * Picks the step table for the PVT_InfoBw bandwidth by IF filter type and re-quantizes the current
 * value against it. Both tables come from the PlatformDatabase hashtable and are wrapped as step
 * providers once, in the constructor. FirstChange switches tables only when the instigator is
 * named "IFBWTypeDepInfo". Adjust, run for the InfoBWTypeDepInfo superior, switches
 * unconditionally. Neither switches anything while arbitrary sample rates are available.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.PvT
{
    public class InfoBWDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = new Type[] { typeof(InfoBWTypeDepInfo) };

        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PVT_InfoBw"), data, m_superiors)
        {
            m_IFBwType = (IEnumParameter)data["PVT_IFFilterType"];
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_Platform = (Hashtable)data["PlatformDatabase"];
            // These unboxing and array casts need a boxed double and double arrays under these
            // keys, otherwise the constructor throws.
            m_MaxIFBW = (double)m_Platform["MaxIFBW"];
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_Platform["RbwFlattopTable"]));
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_Platform["RbwSetTenPercent"]));
        }

        public override void FirstChange()
        {
            SelectiveIFBw();
        }

        public override void Adjust()
        {
            SwitchGaussAndFlat();
        }

        private void SelectiveIFBw()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instigator = _dependencyResolver.Instigator.Name;
            if (instigator == "IFBWTypeDepInfo")
            {
                SwitchGaussAndFlat();
            }
        }

        private void SwitchGaussAndFlat()
        {
            if (!IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                double value = 0;
                value = m_IFBW.Value;
                m_IFBW.EntryQuantizer = null;
                m_IFBW.StepProvider = null;
                m_IFBW.RpgProvider = null;
                // Every type other than flattop, not just gaussian, gets the ten-percent table.
                if ((RBWType)m_IFBwType.Value == RBWType.flattop)
                {
                    m_IFBW.StepProvider = m_FlattopStepProvider;
                    m_IFBW.RpgProvider = m_FlattopStepProvider;
                    m_IFBW.EntryQuantizer = m_FlattopStepProvider;
                }
                else
                {
                    m_IFBW.StepProvider = m_GausStepProvider;
                    m_IFBW.RpgProvider = m_GausStepProvider;
                    m_IFBW.EntryQuantizer = m_GausStepProvider;
                }
                // Writing value minus one first makes the second write a real change, so the newly
                // attached quantizer processes it. Example: 100 kHz is written as 99,999 Hz and
                // then as 100,000 Hz, which the new table quantizes.
                m_IFBW.Value = value - 1;
                m_IFBW.Value = value;   // Change to a different value to cause quantization to occur.
            }
        }
        private IEnumParameter m_IFBwType;
        private IFrequencyParameter m_IFBW;
        private double m_MaxIFBW;
        private ExplicitSequenceProvider m_GausStepProvider;
        private ExplicitSequenceProvider m_FlattopStepProvider;
        private Hashtable m_Platform;
    }
}
