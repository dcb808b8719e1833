/*
 * Sets up the DigitalVideo monitor spectrum measurement. The constructor registers a channel plan
 * serializer. The defaults are an 8 MHz center frequency step, a 10 MHz span and fixed 4 kHz
 * resolution and 40 kHz video bandwidths. Dependency setup adds a center frequency range rule,
 * common DVB and DVB_TH rules, and a span rule that resolves the span to 10 or 12 MHz from Radio
 * BW.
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
    public class DigitalVideoMonitorSpectrum:MonitorSpecMeasurement
    {
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public DigitalVideoMonitorSpectrum(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig, MeasMode.DigitalVideo)
        {
            // A dictionary that is not the concrete DataDictionary type reaches the serializer as
            // null through the as cast.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Registers this serializer for the DigitalVideoChannelPlans container type.
            DataSerializers.Add(DataContainerType.DigitalVideoChannelPlans, m_ChanPlanSerializer);
        }

        protected override void InitializeDataObjects()
        {
            // The base call must come first, since each line below overwrites a default it sets.
            base.InitializeDataObjects();
            m_useExtGainBtsMs = false;

            // Center frequency step defaults to 8 MHz; both default and value are set so that a
            // preset restores it.
            m_centerFreqStep.DefaultValue = 8e6;
            m_centerFreqStep.Value = m_centerFreqStep.DefaultValue;


            // Span is 1e7 Hz here, but DVBMonitorSpecSpanDepInfo sets it to 10 or 12 MHz whenever
            // it adjusts.
            m_span.DefaultValue = 1e7;
            m_span.Value = m_span.DefaultValue;

            m_resBW.DefaultValue = 4000;
            m_resBW.Value = m_resBW.DefaultValue;
            // Auto off keeps the fixed 4 kHz resolution bandwidth.
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;

            m_videoBW.DefaultValue = 40000;
            m_videoBW.Value = m_videoBW.DefaultValue;
            // Auto off keeps the fixed 40 kHz video bandwidth.
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;
        }

        protected override void AddStateFactories(StateFactoryManager manager)
        {
            base.AddStateFactories(manager);
            // DVB common parameter state is added after the base factories.
            manager.Add(new DVBCommonStateFactory(DataDictionary), true);
            
        }
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // This rule bounds the center frequency and span to the active frequency range.
            this._dependencyResolver.Add(new DigitalVideoMonitorSpecCurrentCFMinMaxDepInfo(DataDictionary));
            DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, this.DataDictionary);
            DVB_THUtilities.AddDependencyInfo(this._dependencyResolver, this.DataDictionary, this);

            // The span rule is added last and is tied to RadioBWDepInfo as its superior type.
            _dependencyResolver.Add(new DVBMonitorSpecSpanDepInfo(this.DataDictionary));
        }

        #region external gain stuff

        protected override void AddExternalGainDependencyInfo()
        {
            _dependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            // The bool m_useExtGainBtsMs is passed by value, so this rule keeps its value at this
            // moment.
            _dependencyResolver.Add(
                new ExtGainAbortAndRestartDepInfo(
                    this,
                    m_useExtGainBtsMs,
                    new Type[] { typeof(ExtGainPreampDepInfo) }));
        }

        #endregion
    }
}
