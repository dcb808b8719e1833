using System;
using System.Collections.Generic;
using System.Collections;

using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MeasurementOperation;

using Common.DR;

using DataDictionary = BriroDor.Utils.DataDictionary;
using AutoAttenuator = BriroDor.Measurements.MeasurementOperation.AutoAttenuator;


namespace BriroDor.Measurements.DDemod
{
    using DigitalDemod = BriroDor.MAC.DigitalDemod;

    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
	{		

		#region protected functions
		/// <summary>
		/// Add any measurement-specific dependency info objects here.
		/// </summary>
		protected virtual void AddSpecificDepInfos()
		{
			DependencyResolver.Add(new EqFilterResetDepInfo(this, DataDictionary));
		}

		/// <summary>
		/// The opportunity to add/remove instigators as it pertains to dependency.
		/// </summary>
		protected virtual void AdjustDependencyInfosForDerivedMeas(List<string> instigators)
		{
		}
		#endregion

		// Relate a digital demodulation mac object to this measurement controller
		public void ConstructRelationWithMac(string appName)
		{
			IPhysicsRequestFactories physics = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			MacFactory factory = MacMetaFactory.Create();
			_macMeas = (DigitalDemod) factory.CreateMeasurement("BriroDor.MAC.DigitalDemod", appName, "MeasScience");
			_macMeas.MaxNumberOfSymbols = MaxNumberOfSymbols;
			_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
			_macMeas.PhysicsServerLocation = physics.HostName;
			_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			_macMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			// Everything the mac object uses must be assigned before Initialize runs: symbol
			// limit, observer, server location, Bebop server and platform database.
			_macMeas.Initialize(null);

			// The setup assistant needs the initialized mac object, so it is built only after
			// Initialize.
			_setupAssistant = new SetupAssistant(this, _macMeas);
			AmplitudeCorrectionUtilities.InitSetupAssistant
				(
					_setupAssistant, 
					_macMeas.AmpcorHandler, 
					MeasConfig,
					null
				);
			
			// Applies the correction state from MeasConfig right after the assistant is set up
			// with the same AmpcorHandler.
			AmplitudeCorrectionUtilities.SetApplyCorrectionState(_macMeas.AmpcorHandler, MeasConfig);
			
			// The power range assign step is added only when RF input power ranging is available.
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			}

			// Also returns null, and when it is null no auto level operation is created and auto
			// ranging stays disabled.
			_commonIqAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] {physics.HostName});
			if (_commonIqAcq != null)
			{
				_commonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

				// Assign the auto level operation
				if(IoUtils.AutoFeGainAvailable())
				{
					_autoFeGainMop = new AutoFeGain(_commonIqAcq, DataDictionary);
					_isAutoRangingEnabled = true;
				}
				if (IoUtils.RFInputPowerRangingAvailable)
				{
					_autoPowerRangingMop = new AutoPowerRanging(_commonIqAcq, DataDictionary);
					_isAutoRangingEnabled = true;
				}
				{
					_autoAtten = new AutoAttenuator(_commonIqAcq, DataDictionary); 
					_isAutoRangingEnabled = true;
				}
			}
			else
			{
				_isAutoRangingEnabled = false;
			}
		}

		private void OnMacCompleted(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.MeasComplete);
		}

		/// <summary>
		/// The event handler for when a setup data's Averaging State changes
		/// </summary>
		private void AverageState_ValueChanged(object sender, EventArgs e)
		{
			// A change in averaging state makes earlier averaged results invalid, so they are
			// cleared.
			ClearAveragedResults();
		}

		/// <summary>
		/// The event handler for when a setup data's Modulation Format changes
		/// </summary>
		private void ModulationFormat_ValueChanged(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Event Handler for a ValueChanged event on the RadioStd
		/// </summary>
		private void RadioStd_ValueChanged(object sender, EventArgs e)
		{
			OnRadioStdChanged();
		}

		/// <summary>
		/// Event handler for when the RadioStd data is touched.
		/// </summary>
		private void RadioStd_DataTouched(object sender, EventArgs e)
		{
			OnRadioStdChanged();
		}
	}
}
