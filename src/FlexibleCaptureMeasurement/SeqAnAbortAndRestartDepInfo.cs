namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;
	using System;

	/// <summary>
	/// overwrite GeneralAbortAndRestartDepInfo, for add additional change
	/// </summary>
	internal class SeqAnAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
	{
		private IBooleanParameter m_RestartPendingState;

		/// <summary>
		/// override GeneralAbortAndRestartDepInfo's constructor
		/// </summary>
		/// <param name="meas"></param>
		/// <param name="superiors"></param>
		public SeqAnAbortAndRestartDepInfo(IMeasurement meas, Type[] superiors) : base(meas, superiors)
		{
			// if current state is restart pending, the instigate will trigger FirstChange()
			m_RestartPendingState = meas.DataDictionary.SafeGet<IBooleanParameter>("Restart Pending State");
		}

		/// <summary>
		/// override GeneralAbortAndRestartDepInfo's Adjust()
		/// </summary>
		public override void Adjust()
		{
			// Records an op-mode change on the measurement even while a restart is pending, so it
			// is not lost when the change itself is suppressed.
			if (_dependencyResolver.Instigator is SeqAnalyzerOpModeDepInfo)
			{
				((FlexibleCaptureMeasurement)_theMeas).SequenceOpModeChanged = true;
			}

			// during restar is in progress, stop to accept any changes ('FirstChange()'),
			// to protect dicitonary data from affected randomly during restart
			if (!m_RestartPendingState.Value)
			{
				base.Adjust();
			}
		}
	}
}
