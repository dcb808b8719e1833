/*
 * When the SCPI list-sequence settings flag or the step count changes, marks the measurement dirty
 * if the source is included, then clears the SCPI-updated flag.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using BriroDor.InternalSource;
	using BriroDor.Types;
	using global::Common.DR;
	using Keysight.SA.Data;
	using System;

	internal class SourceListSeqSettingsDepInfo : DependencyInfo
	{
		private static Type[] sups = new Type[] {
			typeof(ListSeqSettingScpiUpdatedDepInfo),
			typeof(ListSeqStepCountDepInfo)
		};

		private IBooleanParameter m_ListSeqSettingScpiUpdated;

		private IEnumParameter m_IncludeSource;

		private IMeasurement m_Meas;

		private IBooleanParameter m_dirtyMarker;

		public SourceListSeqSettingsDepInfo(IDataDictionary data, IEnumParameter includeSrc, IMeasurement theMeas)
			: base(sups)
		{
			m_IncludeSource = includeSrc;
			m_Meas = theMeas;
			m_ListSeqSettingScpiUpdated = data.SafeGet<IBooleanParameter>("ListSeqSettingScpiUpdated");
			m_dirtyMarker = this.m_Meas.DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
		}

		public override void Adjust()
		{
			base.Adjust();
			// With the source excluded, the dirty marker is left unchanged and only the flag is
			// reset.
			if (m_IncludeSource.Value == YesNo.Yes)
			{
				m_dirtyMarker.Value = true;
			}

			// Reset to false on every adjust, whichever superior triggered it.
			m_ListSeqSettingScpiUpdated.Value = false;
		}
	}
}
