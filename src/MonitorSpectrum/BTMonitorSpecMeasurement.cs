using System;

using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Agilent.Vsa.Measurement.Interop;
using BriroDor.Types;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Hooks;
using Keysight.SA.Hooks;
using MarkerItem = BriroDor.InstInterfaces.MarkerItem;
using TraceItem = Agilent.Vsa.Trace.Interop.TraceItems.TraceItem;
using BriroDor.Vsa;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Class to Implement Monitor Spec BT Measurement Modes
    /// </summary>
    public class BTMonitorSpecMeasurement : MonitorSpecMeasurement
    {
        #region Construtors
        /// <summary>
        /// Constructor for BT Monitor Spec Measurement.
        /// </summary>
        /// <param name="parent">CurrentMode class</param>
        /// <param name="measConfig">MeasConfig associated with this measurement</param>
        /// <param name="measMode">Mode associated with this BT measurement</param>
        public BTMonitorSpecMeasurement(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }
        #endregion // Construtors

        #region Class Public and Internal Methods

        /// <summary>
        /// Create trigger params for UI
        /// </summary>
        /// <param name="manager"></param>
        protected override void CreateTriggerParams(StateFactoryManager manager)
        {
            // Only the None source is offered for the OCO slot in this measurement.
            TriggerSource[] ocoSource;
            ocoSource = new TriggerSource[1] 
            { 
                TriggerSource.None
            };

            // The factory takes the baseband IQ support flag from MeasConfig, so trigger
            // parameters follow what the configuration supports.
            manager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName,
                true, true, MeasConfig.SupportBBIQ, ocoSource, PeriodTrigSyncSource.None, false, true, false), true);

            _triggerParamEvents = new BriroDor.Measurements.TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// AddTriggerDependencyInfo
        /// </summary>
        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
        }
        
        /// <summary>
        /// AddExternalGainDependencyInfo
        /// </summary>
        protected override void AddExternalGainDependencyInfo()
        {
            // The flag must be set before the abort-and-restart rule is built, because the value
            // is passed into its constructor.
            m_useExtGainBtsMs = false;
            
            _dependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            // This rule lists the preamp rule as its superior, so it runs after the preamp
            // adjustment.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, m_useExtGainBtsMs, new Type[] { typeof(ExtGainPreampDepInfo) }));
        }
        
        /// <summary>
        /// Add new dependency for this measurement.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            // The base rules are registered first so the Bluetooth rules below can name them as
            // superiors.
            base.AddDependencyInfos();

            BluetoothModeDepFactory.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            // This rule forces Span from radio standard and LE PHY, so it overrides any span the
            // user types.
            _dependencyResolver.Add(new BluetoothMonSpanDepInfo(DataDictionary));
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
        }

        /// <summary>
        /// Set measconfig parameters
        /// </summary>
        protected override void SetMeasConfigTable()
        {
            base.SetMeasConfigTable();

            MeasConfig mc;
            mc = DataDictionary.SafeGet<MeasConfig>("MeasConfig");

            // This keeps the configuration table consistent with the false flag passed to the
            // external gain rules.
            mc.UseExtGainBtsMs = false; // should be false in Monitor Spec
        }
 
        #endregion
    }
}
