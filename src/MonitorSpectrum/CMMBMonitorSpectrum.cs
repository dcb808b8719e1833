/*
 * Sets up the CMMB monitor spectrum measurement. The constructor registers a digital video channel
 * plan serializer. InitializeDataObjects overwrites the inherited defaults with a 10 MHz span and
 * fixed 4 kHz resolution and 40 kHz video bandwidths. The other overrides add DVB state and
 * dependency rules after the ones the base class registers.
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
    public class CMMBMonitorSpectrum: MonitorSpecMeasurement
    {
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public CMMBMonitorSpectrum(string name, IApplication parent, IMeasConfig measConfig): 
            base(name, parent, measConfig, MeasMode.CMMB)
        {
            // The dictionary is cast with as, so a dictionary that is not the concrete
            // DataDictionary type reaches the serializer as null. The application's SCPI name is
            // passed in with it.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Registers the serializer under the DigitalVideoChannelPlans container type, which
            // routes this measurement's channel plan data through it.
            DataSerializers.Add(DataContainerType.DigitalVideoChannelPlans, m_ChanPlanSerializer);
        }

        protected override void InitializeDataObjects()
        {
            // Base defaults come first, and each assignment below overwrites one of them; calling
            // the base afterwards would undo the CMMB values.
            base.InitializeDataObjects();
            m_useExtGainBtsMs = false;
            
            // DefaultValue and Value are both set so that a preset and the current state agree;
            // here the span is 10 MHz (1e7 Hz).
            m_span.DefaultValue = 1e7;
            m_span.Value = m_span.DefaultValue;

            m_resBW.DefaultValue = 4000;
            m_resBW.Value = m_resBW.DefaultValue;
            // Auto coupling is turned off so that the fixed 4 kHz value stands.
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;
            

            m_videoBW.DefaultValue = 40000;
            m_videoBW.Value = m_videoBW.DefaultValue;
            // Video bandwidth stays at a fixed 40 kHz, ten times the resolution bandwidth, with
            // auto off.
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;
            
        }

        protected override void AddStateFactories(StateFactoryManager manager)
        {
            base.AddStateFactories(manager);
            // The DVBCommonStateFactory over the same dictionary goes in after the base factories.
            manager.Add(new DVBCommonStateFactory(DataDictionary), true);
           
        }
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            // The order is base rules, then common DVB rules, then the CMMB rules.
            DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, this.DataDictionary);
            //dependency for mode specific operation in mode line
            CMMBUtilities.AddDependencyInfo(this._dependencyResolver, this.DataDictionary, this);

           
        }
        
        #region external gain stuff

        protected override void AddExternalGainDependencyInfo()
        {
            _dependencyResolver.Add(new ExtGainPreampDepInfo(this.DataDictionary));
            // m_useExtGainBtsMs is a bool passed by value, so this rule keeps the value the field
            // holds at this call. The type array names ExtGainPreampDepInfo, which is added just
            // above.
            _dependencyResolver.Add(
                new ExtGainAbortAndRestartDepInfo(
                    this,
                    this.m_useExtGainBtsMs,
                    new Type[] { typeof(ExtGainPreampDepInfo) }));
        }

        #endregion

    }
}
