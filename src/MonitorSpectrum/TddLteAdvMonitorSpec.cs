/*
 * Adds TDD behavior to the LTE-Advanced monitor spectrum. Each override runs the base step first
 * and then the matching TDD utility: dependency setup, gate and trigger parameters, gate
 * dependency nodes, and gate preset values.
 */
using System;

using BriroDor.Application;
using BriroDor.Utils;

using Xsa.Measurement.Core;
using BriroDor.Measurements;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvCommon.Tdd;

namespace BriroDor.Measurements.MonitorSpectrum
{
	public class TddLteAdvMonitorSpec : LteAdvMonitorSpectrum
	{
		public TddLteAdvMonitorSpec(IApplication parent, IMeasConfig measConfig)
			: base(parent, measConfig) 
		{ }

		protected override void Initialize()
		{
			base.Initialize();
			// Runs after base initialization, so the TDD dependency setup acts on the resolver the
			// base has already prepared.
			TddLteAdvUtils.InitializeDependencyInfo(_dependencyResolver);  
		}

		protected override void InitializeDataObjects()
		{
			base.InitializeDataObjects();
			TddLteAdvUtils.InitializeGateAndTriggerParameters(_dataDictionary);
		}

		protected override void AddDependencyInfos()
		{
			base.AddDependencyInfos();
			TddLteAdvUtils.AddGateDependencyInfo(_dependencyResolver, _dataDictionary, false);
		}

		protected override void OnAppPresetted(object sender, EventArgs e)
		{
			base.OnAppPresetted(sender, e);	
			// Runs after the base preset, so the TDD gate values end up as the final preset
			// values.
			TddLteAdvUtils.SetGatePresettedParameters(_dataDictionary);
		}
	}
}
