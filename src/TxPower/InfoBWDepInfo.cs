using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info for Info BW
    /// </summary>
    public class InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor. for Info BW
        /// </summary>
        /// <param name="data"></param>
        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("TXP_InfoBw"), data, m_superiors)
        {
            m_IFBwType = data.SafeGet<IEnumParameter>("TXP_IFFilterType");
            m_IFBW = data.SafeGet<IFrequencyParameter>("TXP_InfoBw");
            // PlatformDatabase must hold both step tables as double[], or these casts throw. The
            // providers are built once here and reused on every switch.
            Hashtable PlatformDatabase = (Hashtable)data["PlatformDatabase"];
            double[] flatTopRbmStepTable = (double[])PlatformDatabase["RbwFlattopTable"];
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(flatTopRbmStepTable));
            double[] gausRbmStepTable = (double[])PlatformDatabase["RbwSetTenPercent"];
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(gausRbmStepTable));
        }

        /// <summary>
        /// First change.
        /// </summary>
        public override void FirstChange()
        {
            // On first change the tables are switched only when the filter type started the
            // change. Adjust always switches.
            SelectiveIFBw();
        }

        /// <summary>
        /// Adjust.
        /// </summary>
        public override void Adjust()
        {
            SwitchGaussAndFlat();
            bool singleValue = true;
            InfoBwUtils.AdjustMaxValue((IDoubleParameter)(IFrequencyParameter)ExternalObject, 
                _data.SafeGet<Hashtable>("PlatformDatabase"), true, singleValue);
        }

        /// <summary>
        /// Switches the step tables when the change was instigated by the filter type.
        /// </summary>
        private void SelectiveIFBw()
        {
            if (null == _dependencyResolver.Instigator)
                return;

            String theName = _dependencyResolver.Instigator.Name;
            // The instigator is compared by a string literal, not by typeof.
            if (theName == "IFBWTypeDepInfo")
            {
                // Call switch only when filter type part of the tuple was changed by the user
                SwitchGaussAndFlat();
            }

        }

        /// <summary>
        /// Switch measurement between Gaussian and Flattop 
        /// </summary>
        private void SwitchGaussAndFlat()
        {
            // When arbitrary sample rates are available, the step, RPG and entry providers are
            // left as they are.
            if (!IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                double oldValue = m_IFBW.Value;
                // All three providers are cleared before reassigning. This keeps them from ever
                // pointing at different tables.
                m_IFBW.EntryQuantizer = null;
                m_IFBW.StepProvider = null;
                m_IFBW.RpgProvider = null;

                // Any type other than Flattop gets the Gaussian table.
                if ((BriroDor.MAC.PhysicsEnums.RBWType)m_IFBwType.Value == BriroDor.MAC.PhysicsEnums.RBWType.Flattop)
                {
                    m_IFBW.StepProvider = m_FlattopStepProvider;
                    m_IFBW.RpgProvider = m_FlattopStepProvider;
                    m_IFBW.EntryQuantizer = m_FlattopStepProvider;
                }
                else // Gaussian
                {
                    m_IFBW.StepProvider = m_GausStepProvider;
                    m_IFBW.RpgProvider = m_GausStepProvider;
                    m_IFBW.EntryQuantizer = m_GausStepProvider;
                }
                // make the control update graphically
                m_IFBW.Value = oldValue - 1;
                // The two writes force a visible change. For example, 1 MHz goes to 999999 Hz and
                // then back to 1 MHz. Both writes pass through the new entry quantizer, so the
                // final value can be snapped to the new table.
                m_IFBW.Value = oldValue;
            }
        }

        private IEnumParameter m_IFBwType;
        private IFrequencyParameter m_IFBW = null;
        private ExplicitSequenceProvider m_GausStepProvider = null;
        private ExplicitSequenceProvider m_FlattopStepProvider = null;

        #region Setting up Superiors, Inferiors and Self Adjust

        /// <summary>
        /// The superiors of this dependency adjustment.
        /// </summary>
        static Type[] m_superiors = new Type[] {
            typeof(InfoBWTypeDepInfo),      // Superior for the IFBwType
            typeof(RadioStdDepInfo),        // Superior for the RadioStd type
            typeof(BlueToothPacketTypeDepInfo),
            typeof(SignalInputPortDepInfo), // Changes measurement (channel) frequency
        };

        #endregion
    }
}
