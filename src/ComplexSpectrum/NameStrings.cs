namespace BriroDor.Measurements.ComplexSpectrum
{
	using System;
	using System.ComponentModel;
	using BriroDor.InstInterfaces;
	using BriroDor.Data;
	using Keysight.SA.Data;

	[DesignerCategory("")]
	public class NameStringAvg
	{
		/// <summary>
		/// Holds only the constant key; the instance is never used.
		/// </summary>
		public NameStringAvg() { }	// To get rid of fxcop message regarding no explicit constructor
		public const string Used_AverageType = "Used_AverageType";
	}

	/// <summary>
	/// <c>StateFactoryAverage</c> class builds up the scpi average parameters needed by all classes except for
	/// some (Noise, Error Scope, EVM?...)
	/// </summary>
	[DesignerCategory("")]
	public class StateFactoryAverage : AverageStateFactory
	{
		#region private fields
		IDataDictionary _data;
		private IBooleanParameter _averageTypeAuto;
		private IBooleanParameter _averageTypeRestart;
		private IEnumParameter _UsedAverageType;
		#endregion

		/// <summary>
		/// The base class creates the shared average parameters, so Initialize can then change
		/// their defaults.
		/// </summary>
		public StateFactoryAverage(IDataDictionary data, string measNode, bool isHwAvgAvail) : base(data, measNode, isHwAvgAvail, null)
		{
			_data = data;
			Initialize(data);
		}

		/// <summary>
		/// Create all the factory objects.
		/// </summary>
		/// <param name="data"></param>
		private void Initialize(IDataDictionary data)
		{
			// Log is written to both the default and the current value so that a preset and the
			// first use agree.
			_averageType.DefaultValue = AverageType.Log;
			_averageType.Value = AverageType.Log;
			_averageType.SaveRecallType = SaveRecallType.PreserveType;

			// Used_AverageType is a separate enum parameter that starts as a copy of the average
			// type. It is recalled from saved state rather than kept as its own type.
			_UsedAverageType = new EnumParameter<AverageType>(true, BriroDor.Utils.EnumUtils.GetEnumNullableDisplayName);
			_UsedAverageType.Key = NameStringAvg.Used_AverageType;
			_UsedAverageType.SaveRecallType = SaveRecallType.RecallParameter;
			_UsedAverageType.DefaultValue = _averageType.DefaultValue;
			_UsedAverageType.Value = _averageType.Value;

			// Average Type Auto is clone of SpecialTraceStateFactory.cs from SpecialSpectrum.
			_averageTypeAuto = new BooleanParameter();
			_averageTypeAuto.Key = "Average Type Auto";
			// Both auto and restart start on, with value and default the same.
			_averageTypeAuto.Value = _averageTypeAuto.DefaultValue = true;

			_averageTypeRestart = new BooleanParameter();
			_averageTypeRestart.Key = "AverageTypeRestart";
			_averageTypeRestart.Value = _averageTypeRestart.DefaultValue = true;

			_averageCounter.MinValue = 0;
			// With 25 averages by default, the counter runs from 0 up to 25.
			_averageNumber.DefaultValue = 25;
			_averageNumber.Value = 25;
			_averageNumber.DisplayName = "Avg Number";

			_hwAveraging.DefaultValue = 1;
			_hwAveraging.Value = 1;
			_hwAveraging.DisplayName = "Time Avg Number";
			// Steps use the 3-points-per-decade sequence, and the knob moves in fixed steps of 1.
			_hwAveraging.StepProvider = StepFactory.PPD(SequenceTypeEnum.ThreePPD);
			_hwAveraging.RpgProvider = StepFactory.Fixed(1);

			// Hardware averaging can be enabled only when vector averaging is available. The
			// message below is picked to match that: when it is unavailable the message names the
			// IF path, otherwise it names the current settings.
			_hwAveraging.Enabled = IFPathStateHelpers.IsHWVectorAverageAvailable;
			string s = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
			if (IFPathStateHelpers.IsHWVectorAverageAvailable)
				s = BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.NotAvailableWithCurSettings);
			_hwAveraging.DisabledErrorMessage = s;
			// The auto switch uses the same message as the number, so both explain the same
			// condition.
			_hwAveragingAuto.DisabledErrorMessage = s;
			_averageState.DefaultValue = true;
			_averageState.Value = true;
			SetupScpiCommand();
		}

		/// <summary>
		/// This function is to set up the scpi command for display etc.
		/// Since, this feature is defined separately from the SpecialSpectrum.
		/// </summary>
		protected void SetupScpiCommand()
		{
			string acqNode = "[:SENSe]:SPECtrum";
			this.SetScpiCommand(_averageTypeAuto, acqNode + ":AVERage:TYPE:AUTO");
		}
	}
}
