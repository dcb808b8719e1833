/*
 * Sets up the DTMB monitor spectrum measurement. It registers a channel plan serializer and
 * defaults to a 10 MHz span with fixed 4 kHz resolution and 40 kHz video bandwidths. It adds DVB
 * state plus DVB, DTMB and Radio BW span rules on top of the base configuration. The Radio BW rule
 * can later replace the span default with 8 or 10 MHz.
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
    public class DTMBMonitorSpectrum : MonitorSpecMeasurement
    {
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public DTMBMonitorSpectrum(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig, MeasMode.DTMB)
        {
            // The as cast gives the serializer null when the dictionary is not the concrete
            // DataDictionary type.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Channel plan data for the DigitalVideoChannelPlans container type is routed to this
            // serializer.
            DataSerializers.Add(DataContainerType.DigitalVideoChannelPlans, m_ChanPlanSerializer);
        }

        protected override void InitializeDataObjects()
        {
            // The base call must come first, because every line below overwrites a base default.
            base.InitializeDataObjects();
            m_useExtGainBtsMs = false;

            // Both default and value are set so that preset and current state match: span 1e7 Hz.
            m_span.DefaultValue = 1e7;
            m_span.Value = m_span.DefaultValue;

            m_resBW.DefaultValue = 4000;
            m_resBW.Value = m_resBW.DefaultValue;
            // With auto off, the 4 kHz resolution bandwidth is held as given.
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;
            
            m_videoBW.DefaultValue = 40000;
            m_videoBW.Value = m_videoBW.DefaultValue;
            // With auto off, the 40 kHz video bandwidth is likewise held fixed.
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;
        }

        protected override void AddStateFactories(StateFactoryManager manager)
        {
            base.AddStateFactories(manager);
            // Common DVB parameter state is added after the base factories.
            manager.Add(new DVBCommonStateFactory(DataDictionary), true);
            
        }
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, this.DataDictionary);
            // DTMB mode rules follow the common DVB rules.
            DTMBUtilities.AddDependencyInfo(this._dependencyResolver, this.DataDictionary, this);

            // Added last; while SPEC is active, this rule resets the span default from Radio BW.
            _dependencyResolver.Add(new DTMBMonitorSpectrumRadioBWDepInfo(this.DataDictionary, this));
        }

        #region external gain stuff

        protected override void AddExternalGainDependencyInfo()
        {
            _dependencyResolver.Add(new ExtGainPreampDepInfo(this.DataDictionary));
            // The bool is copied at this call, so later changes to m_useExtGainBtsMs do not reach
            // this rule.
            _dependencyResolver.Add(
                new ExtGainAbortAndRestartDepInfo(
                    this,
                    this.m_useExtGainBtsMs,
                    new Type[] { typeof(ExtGainPreampDepInfo) }));
        }

        #endregion
    }
}
