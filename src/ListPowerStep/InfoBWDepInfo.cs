/*
 * Keeps the LPS_InfoBw frequency on the step and quantizing table that matches the IF filter type.
 * It loads a flattop table and a Gaussian table from the platform database when built. Adjust
 * re-applies the table directly. FirstChange re-applies it only when the instigator has the
 * expected name.
 */
using System;
using System.Collections;
using BriroDor.MAC;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Graph.DrawEngine;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using RBWType = BriroDor.MAC.PhysicsEnums.RBWType;

namespace BriroDor.Measurements.ListPowerStep
{
    public class InfoBWDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter m_IFBwType;

        private IFrequencyParameter m_IFBW;

        /// <summary>
        /// Read from the platform database at construction.
        /// </summary>
        private double m_MaxIFBW;
        
        /// <summary>
        /// Built from the platform's "RbwSetTenPercent" table. Used for every filter type except
        /// Flattop.
        /// </summary>
        private ExplicitSequenceProvider m_GausStepProvider;

        private ExplicitSequenceProvider m_FlattopStepProvider;

        /// <summary>
        /// Set by app_Presetting and cleared by app_Presetted.
        /// </summary>
        protected bool m_IsPresettingFlag = false;

        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("LPS_InfoBw"), data, m_superiors)
        {
            m_IFBwType = data.SafeGet<IEnumParameter>("LPS_IFFilterType");
            m_IFBW = data.SafeGet<IFrequencyParameter>("LPS_InfoBw");

            // The casts need a boxed double under "MaxIFBW" and double arrays under both table
            // keys. Any other type throws InvalidCastException.
            Hashtable platformDB = (Hashtable)data["PlatformDatabase"];

            m_MaxIFBW = (double)platformDB["MaxIFBW"];

            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])platformDB["RbwFlattopTable"]));
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])platformDB["RbwSetTenPercent"]));
        }

        public override void FirstChange()
        {
            SelectiveIFBw();
        }

        public override void Adjust()
        {
            SwitchGaussAndFlat();
        }
        
        protected void app_Presetting(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = true;
        }
        protected void app_Presetted(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        /// <summary>
        /// Returns without change when there is no instigator. Otherwise it switches tables only
        /// when the instigator's Name equals the literal "IFBWTypeDepInfo".
        /// </summary>
        private void SelectiveIFBw()
        {
            if ( _dependencyResolver.Instigator == null )
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            if (instigatorName == "IFBWTypeDepInfo")
            {
                SwitchGaussAndFlat();
            }

            return;
        }

        private void SwitchGaussAndFlat()
        {
            // Tables are swapped only when an arbitrary sample rate is not available. Otherwise
            // the providers are left as they are.
            if (!IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {

                double ifbw = 0;
                // Saves the current bandwidth before the providers change, so it can be written
                // back through the new quantizer.
                ifbw = m_IFBW.Value;

                m_IFBW.EntryQuantizer = null;
                m_IFBW.StepProvider = null;
                m_IFBW.RpgProvider = null;
                // Flattop gets the flattop table. Every other filter type falls through to the
                // Gaussian table.
                if ((RBWType)m_IFBwType.Value == RBWType.Flattop)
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

                // Writing ifbw - 1 first makes the final write of ifbw a change from the current
                // value, applied with the new EntryQuantizer installed. Example: 1e6 goes to
                // 999999, then back to 1e6.
                m_IFBW.Value = ifbw - 1;
                m_IFBW.Value = ifbw;
            }
        }

        private static Type[] m_superiors = new Type[] { typeof(InfoBWTypeDepInfo) };
    }
}
