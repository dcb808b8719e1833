/*
 * Keeps the RBW filter bandwidth choice, its BW Type Bwcc mirror and pulse mode consistent with
 * presets, the EMC standard and the RBW shape. FirstChange copies a user's filter choice into the
 * bandwidth type and clears pulse mode. Adjust resets everything on a preset. It then either locks
 * the filter to the standard's bandwidth or, when there is no standard and the shape is Gaussian,
 * returns the filter to Auto.
 */
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

using System;
using System.Collections;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RbwFilterBWDepInfo : DataObjDepInfo
    {
        #region Private Fields

        private static Type[] m_sups = { typeof(PresetEventDepInfo),
                                           typeof(EmcStandardDepInfo) };

        private IEnumParameter m_rbwFilterBw;
        private IEnumParameter m_rbwShape;
        private IEnumParameter m_bwType;
        private IBooleanParameter m_rbwPulseMode;
        private Hashtable m_pdb;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        #endregion
        #region Constructors

        /// <see cref="Common.DR.DependencyInfo"/>.
        public RbwFilterBWDepInfo(IDataDictionary info)
            : base(info["Resolution Bandwidth Filter Bandwidth"], info, m_sups)
        {
            m_bwType = _data.SafeGet<IEnumParameter>("BW Type Bwcc");
            m_rbwFilterBw = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            m_rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_rbwPulseMode = _data.SafeGet<IBooleanParameter>(NameStrings.RbwPulseMode);
            m_pdb = _data.SafeGet<Hashtable>("PlatformDatabase");

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
        }


        public override void FirstChange()
        {
            // Pulse mode is cleared for any filter choice. Only the four listed values have a
            // bandwidth-type counterpart, and any other value leaves m_bwType unchanged.
            m_rbwPulseMode.Value = false;

            switch ((RbwFilterBw)m_rbwFilterBw.Value)
            {
                case RbwFilterBw.Auto:
                    m_bwType.Value = BWTypeBwcc.Auto;
                    break;
                case RbwFilterBw.Rbw_9kHz:
                    m_bwType.Value = BWTypeBwcc.Rbw_9kHz;
                    break;
                case RbwFilterBw.Rbw_120kHz:
                    m_bwType.Value = BWTypeBwcc.Rbw_120kHz;
                    break;
                case RbwFilterBw.Rbw_1MHz:
                    m_bwType.Value = BWTypeBwcc.Rbw_1MHz;
                    break;
                default:
                    break;
            }
        }


        #endregion

        public override void Adjust()
        {

            DependencyInfo instigator = _dependencyResolver.Instigator;

            // A preset resets the filter to Auto with pulse mode off, but the EMC standard check
            // below still runs and can override that.
            if (null != instigator && instigator is PresetEventDepInfo)
            {
                m_rbwFilterBw.Value = RbwFilterBw.Auto;
                m_rbwPulseMode.Value = false;
            }

            IEnumParameter emcStandard = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
            if ((EmcStandard)emcStandard.Value != EmcStandard.None)
            {
                if ((EmcStandard)emcStandard.Value == EmcStandard.CISPR)
                {
                    // Enabled is set true before the value writes and false only after them, so
                    // the writes are made while the parameter is enabled. CISPR maps to 9 kHz and
                    // every other non-None standard maps to 120 kHz.
                    m_rbwFilterBw.Enabled = true;
                    m_rbwFilterBw.Value = RbwFilterBw.Rbw_9kHz;
                    m_bwType.Value = BWTypeBwcc.Rbw_9kHz;
                    m_rbwPulseMode.Value = false;
                }
                else
                {
                    m_rbwFilterBw.Enabled = true;
                    m_rbwFilterBw.Value = RbwFilterBw.Rbw_120kHz;
                    m_bwType.Value = BWTypeBwcc.Rbw_120kHz;
                    m_rbwPulseMode.Value = false;
                }

                m_rbwFilterBw.Enabled = false;
                m_rbwFilterBw.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.FunctionUnavailableforEMCStd");
                // Returning here skips the shape rule, so under an EMC standard the filter stays
                // fixed even with a Gaussian shape.
                return;
            }

            // With no standard, only a Gaussian shape changes anything; other shapes leave the
            // filter value and its Enabled state as they are.
            if ((RbwShape)m_rbwShape.Value == RbwShape.Gaussian)
            {
                m_rbwFilterBw.Enabled = true;

                m_rbwFilterBw.Value = RbwFilterBw.Auto;
                m_bwType.Value = BWTypeBwcc.Auto;
            }
        }

    }
}
