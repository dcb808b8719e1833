/*
 * Adds TDD handling to the LTE-Advanced occupied bandwidth measurement, one setup hook at a time.
 * Each override calls its base version first and then applies TDD helpers. After the state
 * factories are built, the helpers set gate, trigger and periodic timer parameters. They also
 * register TDD mode-setup parameters as abort-and-restart instigators and dependency infos, add
 * gate dependencies, and make sweep time auto default to on.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Data;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Dsp;
using Xsa.Measurement.Core;
using BriroDor.Measurements.LteAdvCommon.Tdd;
using BriroDor.LteAdv;

namespace BriroDor.Measurements.OccupiedBW
{
	/// <summary>
	/// Measurement Class for TDD LteAdv Occupied Bandwidth implementation
	/// </summary>
	public class TddLteAdvObw : LteAdvObw
	{
		public TddLteAdvObw(IApplication parent, IMeasConfig measConfig, MeasMode measMode) : base(parent, measConfig, measMode)
		{
		}

		protected override void CreateStateFactories(StateFactoryManager factoryManager)
		{
			// The TDD helpers edit parameters in _dataDictionary, so the base factories must
			// create them first.
			base.CreateStateFactories(factoryManager);

			//update certain parameters for TDD gate, trigger and timer parameters
			TddLteAdvUtils.InitializeGateAndTriggerParameters(_dataDictionary);
			//update certain parameters for periodic timer parameters
			TddLteAdvUtils.InitializePeriodicTimerParameters(_dataDictionary);
		}

		protected override void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
		{
			base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);
			LteAdvUtils.AddTddModeSetupParamRestartInstigators(abortAndRestartInstigators);
		}

		protected override void AddDependencyInfos()
		{
			base.AddDependencyInfos();
			TddLteAdvUtils.AddGateDependencyInfo(_dependencyResolver, _dataDictionary, false);
			LteAdvUtils.AddTddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);
		}

		protected override void SetModeDependentDefaultValue()
		{
			base.SetModeDependentDefaultValue();

			//for default sweep time auto on in TDD LTE
			base.DataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto").DefaultValue = true;
			// Copying the new default into Value makes sweep-time auto take effect immediately,
			// not only at the next preset.
			base.DataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto").Value = base.DataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto").DefaultValue;
		}

		protected override void InitDependencyResolver()
		{
			// The base resolver setup runs before the TDD dependency infos are added to the same
			// _dependencyResolver.
			base.InitDependencyResolver();
			TddLteAdvUtils.InitializeDependencyInfo(_dependencyResolver);
		}

	}

}
