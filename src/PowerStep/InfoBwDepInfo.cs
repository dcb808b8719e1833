/*
 * Keeps the Info BW frequency parameter's step, Rpg and entry-quantizing hooks in line with the
 * chosen filter shape. Two explicit-sequence providers are built once from platform database
 * tables: one for flattop and one for the ten-percent Gaussian set. SwitchGaussAndFlat assigns one
 * of them to all three hooks. Adjust always re-applies the choice, while FirstChange does so only
 * when the change came through the filter-type dependency. InfoBwTypeDepInfo is named as the only
 * superior.
 */
using System;
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.MAC;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.PowerStep
{
    public class InfoBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Info BW is fetched twice: once as the base's own parameter and once into m_infoBw, which
        /// is the field the provider switching writes to.
        /// </summary>
        public InfoBwDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Info BW"), data, m_superiors)  
        {            
            m_ifFilterShape = data.SafeGet<IEnumParameter>("Filter Type");
            m_infoBw = data.SafeGet<IFrequencyParameter>("Info BW");
            
            // The platform database must hold double[] values under RbwFlattopTable and
            // RbwSetTenPercent. A value of any other type makes the cast throw inside the
            // constructor.
            m_platformDb = data.SafeGet<Hashtable>("PlatformDatabase");
            m_flattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(
                                            (double[])m_platformDb["RbwFlattopTable"]));
            m_gausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(
                                            (double[])m_platformDb["RbwSetTenPercent"]));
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
            m_isPresettingFlag = true;
        }

        protected void app_Presetted(object sender, System.EventArgs e)
        {
            m_isPresettingFlag = false;
        }       

        private void SelectiveIFBw()
        {
            // Without an instigator there is nothing to compare, so FirstChange leaves the
            // providers as they are; Adjust still applies them.
            if (null == _dependencyResolver.Instigator)
                return;

            // Matches on the instigator's Name string, so only a change routed through a
            // dependency with exactly this name switches providers on first change.
            if (_dependencyResolver.Instigator.Name == "IFBWTypeDepInfo")
            {
                SwitchGaussAndFlat();
            }
        }

        private void SwitchGaussAndFlat()
        {
            // The enum value is cast to RBWType. Flattop selects the flattop table, and every
            // other shape, Gaussian included, gets the ten-percent set. All three hooks are set
            // together so stepping, Rpg and typed entry share one value grid.
            if ((PhysicsEnums.RBWType)m_ifFilterShape.Value == PhysicsEnums.RBWType.Flattop)
            {
                m_infoBw.StepProvider = m_flattopStepProvider;
                m_infoBw.RpgProvider = m_flattopStepProvider;
                m_infoBw.EntryQuantizer = m_flattopStepProvider;
            }
            else
            {
                m_infoBw.StepProvider = m_gausStepProvider;
                m_infoBw.RpgProvider = m_gausStepProvider;
                m_infoBw.EntryQuantizer = m_gausStepProvider;
            }
        }


        private void ResolveGaussianIFBW(double IFBw)
        {
            double[] tenPct = (double[])m_platformDb["RbwSetTenPercent"];

            m_infoBw.AllowReentrantCalls = true;
            ExplicitSequenceNH ifbwDenseExplicitSeq = new ExplicitSequenceNH(tenPct);
            ExplicitSequenceProviderNH ifbwDenseProvider = new ExplicitSequenceProviderNH(ifbwDenseExplicitSeq);
            m_infoBw.EntryQuantizer = ifbwDenseProvider;
            m_infoBw.Value = ifbwDenseProvider.AdjustValue(IFBw);
        }

        private double ResolveFlattopIFBW(double IFBw)
        {
            double actualIFBw = 0;

         	actualIFBw = ResolveFlattopByFormula(IFBw);
            
            return actualIFBw;
        }

        private double ResolveFlattopByFormula(double IFBw)
        {
            double actualIFBw = 0;
            m_infoBw.EntryQuantizer = null;
            if (IFBw > 8.0e6)
            {
                actualIFBw = (double)m_platformDb["MaxIFBW"];
            }
            else if (IFBw > 6.7e6)
            {
                actualIFBw = 8.0e6;
            }
            else if (IFBw > 3.1e6)
            {
                actualIFBw = 6.7e6;
            }
            else
            {
                double ifbwmin = m_infoBw.MinValue;
                int n = 1;
                while (IFBw < 3.1e6 / (n))
                {
                    n += 1;
                    if (n > 3.1e6)
                    {
                        throw new Exception("Error in setting Flattop IFBW");
                    }
                }
                if (n != 1)
                {
                    actualIFBw = 3.1e6 / (n - 1);
                }
                else
                {
                    actualIFBw = 3.1e6 / n;
                }
            }

            if (m_isStepOrRpg)
            {
                m_isStepOrRpg = false;
            }

            return actualIFBw;
        }

        #region Declaration Variables
        /// <summary>
        /// Static, so it is already initialized when the base constructor receives it.
        /// </summary>
        static System.Type[] m_superiors = new System.Type[] { typeof(InfoBwTypeDepInfo) };

        private IEnumParameter m_ifFilterShape;
        private IFrequencyParameter m_infoBw;

        private ExplicitSequenceProvider m_gausStepProvider;
        private ExplicitSequenceProvider m_flattopStepProvider;

        private bool m_isStepOrRpg;
        protected bool m_isPresettingFlag;

        private System.Collections.Hashtable m_platformDb;

        #endregion
    }
}
