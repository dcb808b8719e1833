/*
 * Manages the RBW filter bandwidth selection and the matching BW type. A preset resets the filter
 * to Auto. A valid EMC standard forces Gauss for CISPR or Norm for any other standard, then locks
 * the setting with a localized message. With no standard, the control is unlocked again for the
 * Normal shape. The message comes from the EMIReceiver resource manager fetched in the
 * constructor.
 */
using System;
using System.Collections;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class RbwFilterBWDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups =
        {
             typeof(PresetEventDepInfo),
            typeof(EmcStandardDepInfo)
        };

        private IEnumParameter m_rbwFilterBw;
        private IEnumParameter m_rbwShape;
        private IEnumParameter m_bwType;
        private Hashtable m_pdb;
        ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;
        public RbwFilterBWDepInfo(IDataDictionary info)
            : base((object)info["Resolution Bandwidth Filter Bandwidth"], info, m_sups, null)
        {
            m_bwType = _data.SafeGet<IEnumParameter>("BW Type Bwcc");
            m_rbwFilterBw = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            m_rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
        }

        /// <summary>
        /// Overridden empty, so no first-change handling runs for this parameter, including the
        /// base class's.
        /// </summary>
        public override void FirstChange()
        {
        }

        public override void Adjust()
        {
            DependencyInfo di = _dependencyResolver.Instigator;
            if (di != null)
            {
                // A preset sets Auto, but with a valid EMC standard the branch below overwrites it
                // at once.
                if (di is PresetEventDepInfo)
                {
                    m_rbwFilterBw.Value = RbwFilterBw.Auto;
                }
            }
            // The standard is looked up on every Adjust rather than kept in a field.
            var emcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandard);

            if ((EmcStandard)emcStd.Value != EmcStandard.Invalid)
            {
                if ((EmcStandard)emcStd.Value == EmcStandard.Cispr)
                {
                    m_rbwFilterBw.Enabled = true; //enable setting before changing the value
                    m_rbwFilterBw.Value = RbwFilterBw.Gauss;
                    m_bwType.Value = BWTypeBwcc.Gauss;
                }
                else
                {
                    m_rbwFilterBw.Enabled = true; //enable setting before changing the value
                    m_rbwFilterBw.Value = RbwFilterBw.Norm;
                    m_bwType.Value = BWTypeBwcc.Norm;
                }

                // Disabled after the write so the forced value cannot be changed while a standard
                // is active, and the message states why.
                m_rbwFilterBw.Enabled = false;
				m_rbwFilterBw.DisabledErrorMessage =
                    m_resources.GetMessage("EMIReceiver.FunctionUnavailableforEMCStd");
								
            }
            else
            {
                var emcMon = _data.SafeGet<IBooleanParameter>(Names.EmcStandardMonitor);
                // With no standard, the filter is re-enabled only for the Normal shape, and set
                // back to Auto only while the EMC standard monitor is on. Other shapes leave it as
                // it is.
                if ((RbwShape)m_rbwShape.Value == RbwShape.Normal)
                {
                    m_rbwFilterBw.Enabled = true; //enable setting before changing the value
                    if (emcMon.Value)
                        m_rbwFilterBw.Value = RbwFilterBw.Auto;
                }
            }
        }
    }
}
