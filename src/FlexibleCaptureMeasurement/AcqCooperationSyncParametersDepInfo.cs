namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using System;
	using BriroDor.InstInterfaces;
	using BriroDor.Types;
	using global::Common.DR;
	using Keysight.SA.Data;

	/// <summary>
	/// Sync up parameters value to Primary Acquisition
	/// </summary>
	internal class AcqCooperationSyncParametersDepInfo : DependencyInfo
	{
		private static Type[] sups = new Type[] {
			typeof(AcqCooperationTypeDepInfo),

			// parameters array in Acquistion block
			typeof(AcqAvgNumberDepInfo),
			typeof(AcqRadioStandardDepInfo),
			typeof(AcqDeviceDepInfo),
			typeof(AcqFrequencyDepInfo),
			typeof(AcqChannelDepInfo),
			typeof(AcqBandDepInfo),
			typeof(AcqPeakPowerDepInfo),
			typeof(AcqInstGainEnumDepInfo),
			typeof(AcqElecAttenDepInfo),
			typeof(AcqTransitionTimeDepInfo),
			typeof(AcqDurationDepInfo),
			typeof(AcqInputTriggerDepInfo),
			typeof(AcqTriggerLevelDepInfo),
			typeof(AcqTriggerDelayDepInfo),
			typeof(AcqOutputTriggerDepInfo),
			typeof(NumberOfAnalysisStepsDepInfo),
			typeof(AcqMPAdapterInputPortDepInfo),
			typeof(AcqMPAdapterPreampDepInfo),

			// parameter array in Analysis Step block
			typeof(AnalysisStepOffsetDepInfo),
			typeof(AnalysisStepIntervalDepInfo),
			typeof(AnalysisStepMeasBitMapDepInfo),
			typeof(AnalysisStepExpectedPowerDepInfo),
			typeof(TotalNumberOfAnalysisStepsDepInfo)        	
		};

		private IEnumParameterArray m_AcqCooperationType;
		private IIntParameter m_AcqActive;
		private IIntParameterArray m_NumberOfAnalysisSteps;
		private IIntParameter m_TotalAnalysisSteps;

		/// <summary>
		/// Construction
		/// </summary>
		/// <param name="data"></param>
		public AcqCooperationSyncParametersDepInfo(IDataDictionary data)
			: base(sups)
		{
			// initialize parameter member
			m_AcqCooperationType = data.SafeGet<IEnumParameterArray>("List Seq Acq Cooperation Type");
			m_AcqActive = data.SafeGet<IIntParameter>("List Seq Acq Active");
			m_NumberOfAnalysisSteps = data.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
			m_TotalAnalysisSteps = data.SafeGet<IIntParameter>("TotalAnalysisSteps");
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			// case of driven by 'DisplaySettingFileNameDepInfo',
			// to avoid 'datadictionary.load'---triggle chain of changes and each 
			// of them need its own private code 
			if (null == _dependencyResolver.Instigator)
			{
				// on adding new Acquisition, its value should keep consistent with Primary Acquisition
				return;
			}

			int acqIndex = -1;

			/*
			 * Case 1: driven by change of [Acqusition #]
			 * Case 2-1: add or delete or re-wired Analysis Step---driven by change of [Selected Analysis Step(reference)]
			 * Case 2-2: auto change Selected Analysis Step depend on acq # and Analysis #---driven by change of [NumberOfAnalysisSteps]
			 * Case 3: driven by change of Acq arror array---cooperation type changed
			 * Case 4: driven by change of [Enable Soft Synchronize] of any Acq array
			 * Case 5: driven by change of [Show] of Analysis parameter
			 * Case 6: driven by change of [Bandwidth] of Acq array
			 * Case 7: driven by change of [Channel] of Acq array
			 * Case 8: driven by change of [du type] of Analysis array
			 * assume these cases, use the common code to updates states (Identify)
			 */

			if (_dependencyResolver.Instigator is DataObjDepInfo)
			{
				// Acquisition numbers are 1-based, so the active acquisition N maps to index N-1.
				acqIndex = m_AcqActive.Value - 1;
			}
			else if (_dependencyResolver.Instigator is AnalysisStepParameterArrayDepInfoBase)
			{
				// for the change of [Show] of Analysis parameter, to get reference acq mapping
				int iAnalysStepIndex = (_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex;

				int refAcqNum = 0;
				int refStepNum = 0;
				// An analysis-step change is traced back to the acquisition that owns the step,
				// using the 1-based reference acquisition number.
				FlexCapCommonFunctions.ComputeAcqNumberFromReference(iAnalysStepIndex, out refAcqNum, out refStepNum);
				acqIndex = refAcqNum - 1;
			}
			else if (_dependencyResolver.Instigator is AcqParameterArrayDepInfoBase ||
				_dependencyResolver.Instigator is AcqChannelDepInfo ||
				_dependencyResolver.Instigator is AcqFrequencyDepInfo)
			{
				// Channel and frequency are listed explicitly, so these types are expected to fall
				// outside AcqParameterArrayDepInfoBase while still being ParameterArrayDepInfo.
				acqIndex = (_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex;
			}

			// Any instigator type not listed above leaves the index at -1 when it is passed on.
			FlexCapCommonFunctions.SyncupWithPrimary((acqIndex));
		}
	}

}
