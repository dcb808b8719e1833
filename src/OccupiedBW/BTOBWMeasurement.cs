using System;
using System.Collections.Generic;

using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.SA.Data;
using Keysight.SA.Hooks;


#region Using Directives

#endregion

#region Namespace Declaration

namespace BriroDor.Measurements.OccupiedBW {
#endregion

  /// <summary> 
  /// Class <c>BTObwMeasurement</c> is the Bluetooth variant of the Occupied Bandwidth Measurement.
  /// Most of the implementation is handled in the base class ObwMeasurement. 
  /// </summary>

  public class BTObwMeasurement : ObwMeasurement {
    /// <summary>
    /// With amplitude correction support, corrections are tied to Bluetooth mode.
    /// </summary>
    public BTObwMeasurement(IApplication parent, IMeasConfig measConfig, MeasMode measMode) : base(parent, measConfig, measMode){
      if (measConfig.SupportAmpcor)
      {
        m_ampcorEnabledMeasMode = MeasMode.BLUETOOTH;
      }
    }

    /// <summary>
    /// Creates the trigger params.
    /// </summary>
    /// <param name="factoryManager">The factory manager.</param>
    protected override void CreateTriggerParams(StateFactoryManager factoryManager) {
      // An empty one-element TriggerSource array is passed to the factory.
      factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], default(PeriodTrigSyncSource), false, true,false), true);
      _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
    }

    /// <summary> Adds the dependency information for the trigger items.
    /// This external settings that affect the measurement,time length, offset, and delay, must
    /// be dependent on the basic measurement, measurement triggering amd time length. 
    /// </summary>
    protected override void AddTriggerDependencyInfo() {
      TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
    }

    protected override void AddDependencyInfos() {      
      base.AddDependencyInfos();
      BluetoothModeDepFactory.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
    }

    protected override void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators) {
      base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);
      if (MeasConfig.SupportAmpcor) {
        // Correction changes abort and restart the measurement only when that support is
        // configured.
        abortAndRestartInstigators.Add(typeof(CorrectionRestartDepInfo).Name);
      }
      if (MeasConfig.SupportMPAdapterAmpcor) {
        abortAndRestartInstigators.Add(typeof(MPAdapterCorrectionRestartDepInfo).Name);
      }
    }

    protected override void BindModeSetupDataObjectsForEachMode() {
      // SafeGet may return null, in which case the radio handler is never attached.
      m_radioStandard = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RadioMode");
      if (m_radioStandard != null) {
        m_radioStandard.ValueChanged += new EventHandler(BTRadio_ValueChanged);
      }
    }
    /// <summary>
    /// Handler for the Radio Standard (BR/EDR/BLE) dropdown. 
    /// Here we enable/disable the limit line for different configurations
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void BTRadio_ValueChanged(object sender, EventArgs e)
    {
      // During state recall the handler returns early so the recalled limit state is not
      // overwritten.
      if (ParentApplication.IsStateRecalling) { return; }
      var limit = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Limit State");
      // The limit is on only for BR; every other radio standard turns it off.
      if ((BtModeStateFactory.RadioStd)m_radioStandard.Value == BtModeStateFactory.RadioStd.Basic)
      {
        limit.Value = true;
      }
      else
      {
        limit.Value = false;
      }
    }
  }
}
