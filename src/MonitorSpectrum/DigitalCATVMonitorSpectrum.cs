/*
 * Sets up the digital CATV monitor spectrum measurement, which runs under MeasMode.SAMS. The
 * constructor registers a channel plan serializer. The defaults are a 10 MHz span with fixed 4 kHz
 * resolution and 40 kHz video bandwidths. Dependency setup adds a center frequency range rule, the
 * common DVB rules and the CATV rules, in that order, after the base rules.
 */
using System;
using BriroDor.Application;
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MonitorSpectrum;
using BriroDor.Measurements;
using Xsa.Measurement.Core;
using IVS = BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class DigitalCATVMonitorSpectrum: MonitorSpecMeasurement
    {
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public DigitalCATVMonitorSpectrum(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig, MeasMode.SAMS)
        {
            // If the dictionary is not the concrete DataDictionary type, the as cast passes null
            // to the serializer.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // This serializer handles the DigitalVideoChannelPlans container type for this
            // measurement.
            DataSerializers.Add(DataContainerType.DigitalVideoChannelPlans, m_ChanPlanSerializer);
            
        }

        protected override void InitializeDataObjects()
        {
            // Base defaults are set first and then overwritten one by one below.
            base.InitializeDataObjects();
            m_useExtGainBtsMs = false;

            // Default and current value both become 1e7 Hz, so a preset returns the span to 10
            // MHz.
            m_span.DefaultValue = 1e7;
            m_span.Value = m_span.DefaultValue;

            m_resBW.DefaultValue = 4000;
            m_resBW.Value = m_resBW.DefaultValue;
            // Auto is off so that the 4 kHz resolution bandwidth is kept.
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;
            
            m_videoBW.DefaultValue = 40000;
            m_videoBW.Value = m_videoBW.DefaultValue;
            // Auto is off so that the 40 kHz video bandwidth is kept.
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;
        }
        protected override void AddStateFactories(StateFactoryManager manager)
        {
            base.AddStateFactories(manager);
            // Common DVB parameter state is layered on after the base factories.
            manager.Add(new DVBCommonStateFactory(DataDictionary), true);
            
        }
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // This rule sets the center frequency and span limits from the active frequency range
            // and handles the RF2 input.
            this._dependencyResolver.Add(new DigitalVideoMonitorSpecCurrentCFMinMaxDepInfo(this.DataDictionary));
            DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, this.DataDictionary);
            DigitalCATVUtilities.AddDependencyInfo(this._dependencyResolver, this.DataDictionary, this);
        }
        #region external gain stuff

        protected override void AddExternalGainDependencyInfo()
        {
            _dependencyResolver.Add(new ExtGainPreampDepInfo(this.DataDictionary));
            // m_useExtGainBtsMs is copied as a value when the rule is built; ExtGainPreampDepInfo,
            // added just above, is named in the type array.
            _dependencyResolver.Add(
                new ExtGainAbortAndRestartDepInfo(
                    this,
                    m_useExtGainBtsMs,
                    new Type[] { typeof(ExtGainPreampDepInfo) }));
        }

        #endregion
    }
}
