namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using System;
	using BriroDor.InstInterfaces;
	using BriroDor.Types;
	using global::Common.DR;
	using Keysight.SA.Data;

	/// <summary>
	/// Update State according to Acquistion Cooperation Type
	/// </summary>
	internal class AcqCooperationUpdateStateDepInfo : DependencyInfo
	{
		private static Type[] sups = new Type[] { 
			typeof(AcqActiveCooperationTypeDepInfo),
			typeof(AcqCooperationTypeDepInfo)
		};

		IEnumParameterArray m_AcqCooperationType; 		
		IIntParameter m_AcqActive;
		IIntParameterArray m_NumberOfAnalysisSteps;
		IIntParameter m_NumberOfAcquisition;

		/// <summary>
		/// Construction
		/// </summary>
		/// <param name="data"></param>
		public AcqCooperationUpdateStateDepInfo(IDataDictionary data)
			: base(sups)
		{
			// initialize parameter member
			m_AcqCooperationType = data.SafeGet<IEnumParameterArray>("List Seq Acq Cooperation Type");
			m_AcqActive = data.SafeGet<IIntParameter>("List Seq Acq Active");
			m_NumberOfAnalysisSteps = data.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
			m_NumberOfAcquisition = data.SafeGet<IIntParameter>("List Seq Number of Acquisitions");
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
				// A null instigator means a bulk load, so every acquisition from 0 to count-1 gets
				// its state refreshed.
				for (int index = 0; index < m_NumberOfAcquisition.Value; index++)
				{
					UpdateParametersState(index);
				} // end for (index = 0..)

				return;

			} // if (null == _dependencyResolver.Instigator) // driven by 'DisplaySettingFileNameDepInfo'


			/*
			 * driven by change of [Acqusition #]
			 * assume these three cases. we can use the uunified code to updates states (Identify)
			 * 1. on [Acqusition #],
			 * 2. on [Cooperation Type]
			 * 3. on [Selected Analysis Step(reference)]
			 */
			int iAcquistionIndex = -1;

			// Acquisition numbers are 1-based and array indices 0-based, so acquisition #3 maps to
			// index 2.
			if (_dependencyResolver.Instigator is DataObjDepInfo)
			{
				iAcquistionIndex = m_AcqActive.Value - 1;
			}
			else if (_dependencyResolver.Instigator is AcqParameterArrayDepInfoBase)
			{
				// For an array change, the changed element index already is the acquisition index.
				iAcquistionIndex = (_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex;
			}

			// If the instigator matches neither branch, the index stays -1 and the array lookup
			// will receive -1.
			UpdateParametersState(iAcquistionIndex);
		}

		// common code to implement 'Update Parameter State' according to cooperation type
		private void UpdateParametersState(int acqIndex)
		{
			// Parameters stay editable only for NotRelated or UnCooperated acquisitions; every
			// other cooperation type locks them to the primary.
			ListSequencerCooperationType type = (ListSequencerCooperationType)m_AcqCooperationType[acqIndex].Value;
			bool enable = (type == ListSequencerCooperationType.NotRelated || type == ListSequencerCooperationType.UnCooperated)
				? true : false;

			FlexCapCommonFunctions.UpdateParameterStateByCooperationType(enable, acqIndex);
		}
	}
}
