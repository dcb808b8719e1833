/*
 * Configures the ISDB-T monitor spectrum measurement. It registers a digital-video channel-plan
 * serializer and sets span and manual resolution and video bandwidth defaults. It watches the
 * Radio Std parameter so the span follows the selected standard. Its dependency hooks add DVB and
 * ISDB-T rules to the base ones and rebuild the external-gain rules around the preamplifier.
 */
using BriroDor.Application;
using BriroDor.Measurements.PhaseNoiseUtils;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;
using System;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class ISDBTMonitorSpectrum : MonitorSpecMeasurement
    {
        #region private members
        /// <summary>
        /// Registered under ISDBTChanPlan in DataSerializers by the constructor.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        /// <summary>
        /// Null when the dictionary holds no enum parameter named Radio Std; in that case no span
        /// handler is attached.
        /// </summary>
        private IEnumParameter m_radioStd;
        #endregion

        #region constructor
        public ISDBTMonitorSpectrum(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig, MeasMode.ISDBT)
        {
            // The dictionary is cast to the concrete DataDictionary type, and the serializer also
            // receives the parent application's SCPI name.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.ISDBTChanPlan, m_ChanPlanSerializer);
        }
        #endregion

        #region protected methods
        protected override void InitializeDataObjects()
        {
            base.InitializeDataObjects();

            //New parameters
            m_useExtGainBtsMs = false;

            // The cast with as leaves the field null instead of throwing when the entry is missing
            // or of another type; the null check then skips the subscription.
            m_radioStd = DataDictionary.SafeGet("Radio Std") as IEnumParameter;
            if (m_radioStd != null)
            {
                m_radioStd.ValueChanged += RadioStd_ValueChanged;
            }

            // Defaults are a 10 MHz span, 4 kHz RBW and 40 kHz VBW, with both autos off so these
            // fixed values hold.
            m_span.DefaultValue = 10e6;
            m_span.Value = m_span.DefaultValue;

            m_resBW.DefaultValue = 4e3;
            m_resBW.Value = m_resBW.DefaultValue;
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;

            m_videoBW.DefaultValue = 40e3;
            m_videoBW.Value = m_videoBW.DefaultValue;
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;
        }

        private void RadioStd_ValueChanged(object sender, EventArgs e)
        {
            // The nullable cast yields null for any value that is not an enumRadioStd, which
            // matches no case and leaves the span alone. ISDBT and ISDBTsb give 10 MHz and ISDBTmm
            // gives 20 MHz. Both default and current value are overwritten, so a user span is
            // replaced on every standard change.
            switch (m_radioStd.Value as ISDBTModeParamStateFactory.enumRadioStd?)
            {
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBT:
                    m_span.DefaultValue = 10e6;
                    m_span.Value = m_span.DefaultValue;
                    break;
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb:
                    m_span.DefaultValue = 10e6;
                    m_span.Value = m_span.DefaultValue;
                    break;
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm:
                    m_span.DefaultValue = 20e6;
                    m_span.Value = m_span.DefaultValue;
                    break;
            }
        }

        protected override void AddStateFactories(StateFactoryManager manager)
        {
            base.AddStateFactories(manager);

            // Adds the shared DVB parameter state after the base factories.
            manager.Add(new DVBCommonStateFactory(DataDictionary));
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            // DVB dependency rules are added before the ISDB-T specific ones.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            ISDBTUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }

        /// <summary>
        /// The base hook is not called, so these two rules alone make up the external-gain
        /// dependencies.
        /// </summary>
        protected override void AddExternalGainDependencyInfo()
        {
            //The ISDBT uses the preamp, which is always present so we may clean up these dependencies
            _dependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            // Added after the preamp rule, whose type it receives, together with the
            // m_useExtGainBtsMs flag cleared in InitializeDataObjects.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, m_useExtGainBtsMs,
                                                                      new Type[] { typeof(ExtGainPreampDepInfo) }));
        }
        #endregion
    }
}
