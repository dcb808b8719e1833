/*
 * Keeps the frequency mask trigger settings consistent inside a dependency-resolution scheme,
 * where each class reacts when its own parameter or one of its supporters changes. FmtSetupDepInfo
 * copies the selected mask's absolute frequency and amplitude points, the trigger mask and the
 * criteria into the shared FrequencyMaskTriggerSetup. On leaving view state it posts or clears an
 * advisory message about unset points. FmtAbsFreqDepInfo and FmtRelFreqDepInfo keep the absolute
 * and relative frequency lists in step by subtracting or adding the center frequency, and
 * FmtAbsAmplDepInfo does the same for amplitudes against the reference level. Each converter then
 * copies non-empty lists into matching "Pop" parameter arrays.
 */
using System;
using System.Drawing;
using System.Linq;
using Keysight.Ccl.Api.UI.Scpi;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Graph.DrawEngine;
using Keysight.Dca.Hooks;
using BriroDor.PlatformDatabase;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.GPSA.Rules;
using Agilent.SAPhysics.FrequencyMaskTrigger;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Hooks;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Pushes the frequency mask trigger settings into the physics setup.
	/// </summary>
	public class FmtSetupDepInfo : global::Common.DR.DataObjDepInfo
	{
		/// <summary>
		/// Supporter names handed to the base class; a change to any of these dep infos makes the
		/// resolver call Adjust on this object.
		/// </summary>
		static string[] m_sups = new string[] {
			typeof(FmtViewStateDepInfo).Name, 
			typeof(FmtMaskTypeDepInfo).Name,
			typeof(FmtTriggerCriteriaDepInfo).Name,
			typeof(FmtTriggerMaskDepInfo).Name,
			typeof(FmtAbsFreqDepInfo).Name,
			typeof(FmtRelFreqDepInfo).Name,
			typeof(FmtAbsAmplDepInfo).Name,
			typeof(FmtRelAmplDepInfo).Name,
			typeof(FmtAcqPerTriggerDepInfo).Name
		};

		private IBooleanParameter m_fmtSetupChanged;
		private IBooleanParameter m_fmtViewState;
		private IEnumParameter m_fmtMaskType;
		IEnumParameter m_fmtMaskCriteria;
		private IEnumParameter m_fmtMask;
		IListParameterArray m_fmtAbsFreqValues;
		IListParameterArray m_fmtAbsAmplValues;
		FrequencyMaskTriggerSetup m_fmtSetup;
		private IEnumParameter m_triggerSource;
		private IBooleanParameter m_fmtLeavingSetup;
		/// <summary>
		/// The FmtSetupChanged parameter is passed to the base as the external object, so the
		/// constructor reads it back from ExternalObject rather than from the dictionary.
		/// </summary>
		public FmtSetupDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
			: base(dict.SafeGet<IParameter>("FmtSetupChanged"), dict, m_sups, "FmtSetupDepInfo")
		{
			m_fmtSetupChanged = (IBooleanParameter)ExternalObject;
			m_fmtViewState = (IBooleanParameter)dict.SafeGet<IParameter>("FmtViewState");
			m_fmtMaskType = (IEnumParameter)dict.SafeGet<IParameter>("FmtMaskType");
			m_fmtMask = (IEnumParameter)dict.SafeGet<IParameter>("FmtTriggerMask");
			m_fmtMaskCriteria = (IEnumParameter)dict.SafeGet<IParameter>("FmtTriggerCriteria");
			m_fmtAbsFreqValues = dict.SafeGet<IListParameterArray>("FmtAbsFreqValues");
			m_fmtAbsAmplValues = dict.SafeGet<IListParameterArray>("FmtAbsAmplValues");
			m_fmtSetup = dict.SafeGet<FrequencyMaskTriggerSetup>("FmtSetup");
			m_triggerSource = dict.SafeGet<IEnumParameter>("TriggerSource");
			m_fmtLeavingSetup = dict.SafeGet<IBooleanParameter>("FmtLeavingSetup");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			// Pushes the current settings into the physics setup on the first change, before any
			// supporter-driven Adjust.
			UpdateFmtSetup();
		}

		public override void Adjust()
		{
			base.Adjust();
			UpdateFmtSetup();

			// The instigator's type name tells which supporter started this pass; only a change of
			// the view-state flag drives the enter/leave handling below.
			if (_dependencyResolver.Instigator != null && (_dependencyResolver.Instigator.Name == typeof(FmtViewStateDepInfo).Name))
			{
				if (m_fmtViewState.Value == true)
				{
					// Entering view state
					m_fmtLeavingSetup.Value = true;
				}
				else if (m_fmtLeavingSetup.Value == true)
				{
					// just left view state
					m_fmtLeavingSetup.Value = false;
					//check if error
					IMessageService ms;
					// The advisory is posted when the list checked for the chosen trigger mask is
					// empty: entry 0 for Time and TimePower, entry 1 for Power; otherwise the same
					// message is cleared.
					if (m_fmtAbsFreqValues[0].Value.Length == 0  && m_fmtMask.Value.Equals(FmtTriggerMask.Time) ||
						m_fmtAbsFreqValues[1].Value.Length == 0  && m_fmtMask.Value.Equals(FmtTriggerMask.Power) ||
						m_fmtAbsFreqValues[0].Value.Length == 0  && m_fmtMask.Value.Equals(FmtTriggerMask.TimePower))
					{
						ms = InstrumentServiceProvider.GetService<IMessageService>();
						ms.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.CA_FMT_TRIGGER_UNSET));
					}
					else
					{
						ms = InstrumentServiceProvider.GetService<IMessageService>();
						ms.ClearAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.CA_FMT_TRIGGER_UNSET));
					}
				}
			}
		}

		/// <summary>
		/// Copies the mask into the physics setup only while view state is off; the list entry used
		/// is picked by casting the mask type to an int index.
		/// </summary>
		private void UpdateFmtSetup()
		{
			if (m_fmtViewState.Value != true)
			{
				m_fmtSetup.TriggerMask = PhysicsTypeRules.ToPhysics((FmtTriggerMask)m_fmtMask.Value);
				m_fmtSetup.TriggerCriteria = PhysicsTypeRules.ToPhysics((FmtMaskTrigCriteria)m_fmtMaskCriteria.Value);
				// ToArray yields a copy cast to double[], and that copy is assigned into the
				// setup.
				double[] freqVals = (double[]) m_fmtAbsFreqValues[(int)m_fmtMaskType.Value].Value.ToArray();
				double[] amplVals = (double[]) m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].Value.ToArray();

				// Size comes from the frequency list length of the selected entry; a mask type
				// other than Upper or Lower leaves the points and Size untouched.
				if (m_fmtMaskType.Value.Equals(FmtMaskType.Upper))
				{
					m_fmtSetup.Size = m_fmtAbsFreqValues[(int)m_fmtMaskType.Value].Value.Length;
					m_fmtSetup.UpperFrequencyPoints = freqVals;
					m_fmtSetup.UpperAmplitudePoints = amplVals;
				}
				else if (m_fmtMaskType.Value.Equals(FmtMaskType.Lower))
				{
					m_fmtSetup.Size = m_fmtAbsFreqValues[(int)m_fmtMaskType.Value].Value.Length;
					m_fmtSetup.LowerFrequencyPoints = freqVals;
					m_fmtSetup.LowerAmplitudePoints = amplVals;
				}
				// The change flag is raised only when the trigger source is the frequency mask, so
				// other trigger sources do not report a setup change.
				if (m_triggerSource.Value.Equals(TriggerSource.Freq_Mask))
				{
					m_fmtSetupChanged.Value = true;
				}
			}
			// Runs even in view state, so the flag is back to false whenever this method returns.
			if (m_fmtSetupChanged.Value == true)
				m_fmtSetupChanged.Value = false;
			
		}
	}

	/// <summary>
	/// Updates the fmt persistent setting of the absolute frequency values based off the changes made to the relative values.
	/// </summary>
	public class FmtAbsFreqDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		IListParameterArray m_fmtAbsFreqValues;
		IListParameterArray m_fmtRelFreqValues;
		IListParameterArray m_fmtAbsFreqValuesPop;
		IListParameterArray m_fmtRelFreqValuesPop;
		IBooleanParameter m_fmtRelativeToCF;
		IEnumParameter m_fmtMaskType;
		IFrequencyParameter m_centerFrequency;

		/// <summary>
		/// The center-frequency supporter type comes from the caller, along with the relative-to-CF
		/// flag and both Pop dep infos; centerFreq may be null, and then zero is used as the
		/// offset.
		/// </summary>
		public FmtAbsFreqDepInfo(BriroDor.InstInterfaces.IDataDictionary dict, IFrequencyParameter centerFreq, Type cfDepInfoType)
			: base((IParameterArray) dict.SafeGet<IListParameterArray>("FmtAbsFreqValues"), dict, 
			new Type[] { cfDepInfoType, typeof(FmtRelToCFDepInfo), typeof(FmtRelFreqPopDepInfo), typeof(FmtAbsFreqPopDepInfo) })
		{
			m_fmtAbsFreqValues = dict.SafeGet<IListParameterArray>("FmtAbsFreqValues");
			m_fmtRelFreqValues = dict.SafeGet<IListParameterArray>("FmtRelFreqValues");
			m_fmtAbsFreqValuesPop = dict.SafeGet<IListParameterArray>("FmtAbsFreqValuesPop");
			m_fmtRelFreqValuesPop = dict.SafeGet<IListParameterArray>("FmtRelFreqValuesPop");
			m_fmtRelativeToCF = dict.SafeGet<IBooleanParameter>("FmtRelToCF");
			m_fmtMaskType = dict.SafeGet<IEnumParameter>("FmtMaskType");
			m_centerFrequency = centerFreq;
		}

		/// <summary>
		/// An edit to one absolute entry rewrites the matching relative entry as absolute minus
		/// center frequency; for example [1.0e9, 1.1e9] with a center of 1.05e9 gives [-5e7, 5e7].
		/// The local array holds absolute values despite its name.
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			double[] relVals = (double[]) m_fmtAbsFreqValues[indexThatChanged].Value.ToArray();
			double centerFreqVal = 0;
			if (m_centerFrequency != null)	{ centerFreqVal = m_centerFrequency.Value; }
			for (int i = 0; i < relVals.Length; i ++)
				relVals[i] -= centerFreqVal;
			m_fmtRelFreqValues[indexThatChanged].Value = new SAListValue<double>(relVals);
			SyncPowerOnPersistent();
		}

		/// <summary>
		/// Each branch tests the instigator name; more than one branch cannot match in a single
		/// pass because each compares against a different name.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			double centerFreqVal = 0;
			if (m_centerFrequency != null) { centerFreqVal = m_centerFrequency.Value; }

			if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == typeof(FmtRelToCFDepInfo).Name)
			{
				// Turning relative mode on derives the relative list from the absolute one, and
				// only for the current mask type's entry.
				if (m_fmtRelativeToCF.Value == true && m_fmtRelativeToCF.PreviousValue == false)
				{
					double[] absVals = (double[])m_fmtAbsFreqValues[(int)m_fmtMaskType.Value].Value.ToArray();
					for (int i = 0; i < absVals.Length; i ++)
					    absVals[i] -= centerFreqVal;
					m_fmtRelFreqValues[(int)m_fmtMaskType.Value].Value = new SAListValue<double>(absVals);
					SyncPowerOnPersistent();
				}
				else if (m_fmtRelativeToCF.Value == false && m_fmtRelativeToCF.PreviousValue == true)
				{
					double[] relVals = (double[])m_fmtRelFreqValues[(int)m_fmtMaskType.Value].Value.ToArray();
					for (int i = 0; i < relVals.Length; i ++)
					    relVals[i] += centerFreqVal;
					m_fmtAbsFreqValues[(int)m_fmtMaskType.Value].Value = new SAListValue<double>(relVals);
					SyncPowerOnPersistent();
				}
			}

			// When the center frequency moves in relative mode, entries 0 and 1 are both rebuilt,
			// so the mask follows the new center while keeping its offsets.
			if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == typeof(CenterFrequencyUIDepInfo).Name)
			{
				if (m_fmtRelativeToCF.Value == true)
				{
					// The Pop arrays are synced after each entry here, whereas the branch below
					// syncs once after both.
					for (int j = 0; j < 2; j ++)
					{
						double[] relVals = (double[])m_fmtRelFreqValues[j].Value.ToArray();
						for (int i = 0; i < relVals.Length; i ++)
						    relVals[i] += centerFreqVal;
						m_fmtAbsFreqValues[j].Value = new SAListValue<double>(relVals);
						SyncPowerOnPersistent();
					}
				}
			}

			// A restore of either Pop array in relative mode recomputes the absolute lists from
			// the relative ones; in absolute mode nothing is recomputed here.
			if (_dependencyResolver.Instigator != null && (_dependencyResolver.Instigator.Name == typeof(FmtRelFreqPopDepInfo).Name ||
				_dependencyResolver.Instigator.Name == typeof(FmtAbsFreqPopDepInfo).Name))
			{
				if (m_fmtRelativeToCF.Value == true)
				{
					for (int j = 0; j < 2; j ++)
					{
						double[] relVals = (double[])m_fmtRelFreqValues[j].Value.ToArray();
						for (int i = 0; i < relVals.Length; i ++)
						    relVals[i] += centerFreqVal;
						m_fmtAbsFreqValues[j].Value = new SAListValue<double>(relVals);
					}
					SyncPowerOnPersistent();
				}
			}

			// With no instigator, the absolute list for the current mask type is always rebuilt
			// from the relative list, whatever the relative-mode flag is.
			if (_dependencyResolver.Instigator == null)
			{
				double[] relVals = (double[])m_fmtRelFreqValues[(int)m_fmtMaskType.Value].Value.ToArray();
				for (int i = 0; i < relVals.Length; i ++)
				    relVals[i] += centerFreqVal;
				m_fmtAbsFreqValues[(int)m_fmtMaskType.Value].Value = new SAListValue<double>(relVals);
				SyncPowerOnPersistent();
			}
		}
		/// <summary>
		/// Copies each absolute and relative entry into the Pop entry at the same position; an
		/// empty list leaves the stored Pop value as it was.
		/// </summary>
		private void SyncPowerOnPersistent()
		{
			int i = 0;
			foreach (IListParameter param in m_fmtAbsFreqValues)
			{
				if (param.Value.Length > 0)
					m_fmtAbsFreqValuesPop[i].Value = param.Value;
				i ++;
			}
			i = 0;
			foreach (IListParameter param in m_fmtRelFreqValues)
			{
				if (param.Value.Length > 0)
					m_fmtRelFreqValuesPop[i].Value = param.Value;
				i ++;
			}
		}
	}


	/// <summary>
	/// Updates the fmt absolute frequency values based off the changes made to the relative frequency.
	/// </summary>
	public class FmtRelFreqDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		/// <summary>
		/// An empty supporter list means this object reacts only to edits of the relative list
		/// itself, through ElementFirstChanged.
		/// </summary>
		private static Type[] m_sups = new Type[] {};

		IListParameterArray m_fmtAbsFreqValues;
		IListParameterArray m_fmtRelFreqValues;
		IListParameterArray m_fmtAbsFreqValuesPop;
		IListParameterArray m_fmtRelFreqValuesPop;
		IFrequencyParameter m_centerFrequency;

		public FmtRelFreqDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
			: base((IParameterArray) dict.SafeGet<IListParameterArray>("FmtRelFreqValues"), dict, m_sups)
		{
			m_fmtAbsFreqValues = dict.SafeGet<IListParameterArray>("FmtAbsFreqValues");
			m_fmtRelFreqValues = dict.SafeGet<IListParameterArray>("FmtRelFreqValues");
			m_fmtAbsFreqValuesPop = dict.SafeGet<IListParameterArray>("FmtAbsFreqValuesPop");
			m_fmtRelFreqValuesPop = dict.SafeGet<IListParameterArray>("FmtRelFreqValuesPop");
			// Prefers the "Center Frequency UI" parameter when the dictionary has one and falls
			// back to "Center Frequency".
			m_centerFrequency = dict.SafeGetIfExists<IFrequencyParameter>("Center Frequency UI") ?? dict.SafeGet<IFrequencyParameter>("Center Frequency");
		}

		/// <summary>
		/// An edit to one relative entry rewrites the matching absolute entry as relative plus
		/// center frequency; for example -5e7 with a center of 1.05e9 gives 1.0e9.
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			double[] relVals = (double[]) m_fmtRelFreqValues[indexThatChanged].Value.ToArray();
			double freqCenterVal = 0;
			if (m_centerFrequency != null)	{ freqCenterVal = m_centerFrequency.Value; }
			for (int i = 0; i < relVals.Length; i ++)
				relVals[i] += freqCenterVal;
			m_fmtAbsFreqValues[indexThatChanged].Value = new SAListValue<double>(relVals);
			SyncPowerOnPersistent();
		}
		/// <summary>
		/// Same copy-to-Pop rule as in the absolute-frequency class: non-empty lists only, matched
		/// by position.
		/// </summary>
		private void SyncPowerOnPersistent()
		{
			int i = 0;
			foreach (IListParameter param in m_fmtAbsFreqValues)
			{
				if (param.Value.Length > 0)
					m_fmtAbsFreqValuesPop[i].Value = param.Value;
				i ++;
			}
			i = 0;
			foreach (IListParameter param in m_fmtRelFreqValues)
			{
				if (param.Value.Length > 0)
					m_fmtRelFreqValuesPop[i].Value = param.Value;
				i ++;
			}
		}
	}

	/// <summary>
	///  Handles the conversion between absolute amplitude mask values and
	///  values relative to the reference level.
	/// </summary>
	public class FmtAbsAmplDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		/// <summary>
		/// A change to the relative-to-RL flag, the reference level UI, or either Pop array
		/// triggers Adjust.
		/// </summary>
		static Type[] m_sups = new Type[] {
			typeof(FmtRelToRLDepInfo),
			typeof(ReferenceLevelUIDepInfo),
			typeof(FmtRelAmplPopDepInfo),
			typeof(FmtAbsAmplPopDepInfo)
		};
		IListParameterArray m_fmtAbsAmplValues;
		IListParameterArray m_fmtRelAmplValues;
		IListParameterArray m_fmtAbsAmplValuesPop;
		IListParameterArray m_fmtRelAmplValuesPop;
		IEnumParameter m_fmtMaskType;
		IBooleanParameter m_fmtRelativeToRL;
		IParameter m_referenceLevel;

		public FmtAbsAmplDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
			: base((IParameterArray) dict.SafeGet<IListParameterArray>("FmtAbsAmplValues"), dict, m_sups)
		{
			m_fmtAbsAmplValues = dict.SafeGet<IListParameterArray>("FmtAbsAmplValues");
			m_fmtRelAmplValues = dict.SafeGet<IListParameterArray>("FmtRelAmplValues");
			m_fmtAbsAmplValuesPop = dict.SafeGet<IListParameterArray>("FmtAbsAmplValuesPop");
			m_fmtRelAmplValuesPop = dict.SafeGet<IListParameterArray>("FmtRelAmplValuesPop");
			m_fmtRelativeToRL = dict.SafeGet<IBooleanParameter>("FmtRelToRL");
			m_fmtMaskType = dict.SafeGet<IEnumParameter>("FmtMaskType");
			// The reference level is read from "YRefValue" as an untyped parameter, and its value
			// is cast to double where it is used.
			m_referenceLevel = dict.SafeGet<IParameter>("YRefValue");
		}

		/// <summary>
		/// An edit to one absolute amplitude entry stores absolute minus reference level in the
		/// relative entry; for example -30 with a reference level of -10 gives -20.
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			double[] relVals = (double[]) m_fmtAbsAmplValues[indexThatChanged].Value.ToArray();
			double refLevelVal = 0;
			if (m_referenceLevel != null)	{ refLevelVal = (double) m_referenceLevel.Value; }
			for (int i = 0; i < relVals.Length; i ++)
				relVals[i] -= refLevelVal;
			m_fmtRelAmplValues[indexThatChanged].Value = new SAListValue<double>(relVals);
			SyncPowerOnPersistent();
		}

		public override void Adjust()
		{
			base.Adjust();
			double refLevelVal = 0;
			if (m_referenceLevel != null) { refLevelVal = (double) m_referenceLevel.Value; }

			// Mirrors the frequency class: switching relative mode on derives relative values,
			// switching it off derives absolute values, both for the current mask type only.
			if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == typeof(FmtRelToRLDepInfo).Name)
			{
				if (m_fmtRelativeToRL.Value == true && m_fmtRelativeToRL.PreviousValue == false)
				{
					double[] absVals = (double[])m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].Value.ToArray();
					for (int i = 0; i < absVals.Length; i ++)
					    absVals[i] -= refLevelVal;
					m_fmtRelAmplValues[(int)m_fmtMaskType.Value].Value = new SAListValue<double>(absVals);
					SyncPowerOnPersistent();
				}
				else if (m_fmtRelativeToRL.Value == false && m_fmtRelativeToRL.PreviousValue == true)
				{
					double[] relVals = (double[])m_fmtRelAmplValues[(int)m_fmtMaskType.Value].Value.ToArray();
					for (int i = 0; i < relVals.Length; i ++)
					    relVals[i] += refLevelVal;
					m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].Value = new SAListValue<double>(relVals);
					SyncPowerOnPersistent();
				}
			}

			// A reference level change in relative mode shifts both amplitude entries, so the mask
			// keeps its distance from the reference level.
			if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == typeof(ReferenceLevelUIDepInfo).Name)
			{
				if (m_fmtRelativeToRL.Value == true)
				{
					for (int j = 0; j < 2; j ++)
					{
						double[] relVals = (double[])m_fmtRelAmplValues[j].Value.ToArray();
						for (int i = 0; i < relVals.Length; i ++)
						    relVals[i] += refLevelVal;
						m_fmtAbsAmplValues[j].Value = new SAListValue<double>(relVals);
						SyncPowerOnPersistent();
					}
				}
			}

			// A Pop restore in relative mode rebuilds both absolute entries and then syncs once.
			if (_dependencyResolver.Instigator != null && (_dependencyResolver.Instigator.Name == typeof(FmtRelAmplPopDepInfo).Name ||
				_dependencyResolver.Instigator.Name == typeof(FmtAbsAmplPopDepInfo).Name))
			{
				if (m_fmtRelativeToRL.Value == true)
				{
					for (int j = 0; j < 2; j ++)
					{
						double[] relVals = (double[])m_fmtRelAmplValues[j].Value.ToArray();
						for (int i = 0; i < relVals.Length; i ++)
						    relVals[i] += refLevelVal;
						m_fmtAbsAmplValues[j].Value = new SAListValue<double>(relVals);
					}
					SyncPowerOnPersistent();
				}
			}

			// Unlike the frequency class, the no-instigator case rebuilds entries 0 and 1, not
			// only the current mask type's entry.
			if (_dependencyResolver.Instigator == null)
			{
				for (int j = 0; j < 2; j ++)
				{
					double[] relVals = (double[])m_fmtRelAmplValues[j].Value.ToArray();
					for (int i = 0; i < relVals.Length; i ++)
						relVals[i] += refLevelVal;
					m_fmtAbsAmplValues[j].Value = new SAListValue<double>(relVals);
					SyncPowerOnPersistent();
				}
			}
		}
		/// <summary>
		/// Copies non-empty absolute and relative amplitude lists into the Pop arrays by position,
		/// leaving a Pop entry unchanged when its source list is empty.
		/// </summary>
		private void SyncPowerOnPersistent()
		{
			int i = 0;
			foreach (IListParameter param in m_fmtAbsAmplValues)
			{
				if (param.Value.Length > 0)
					m_fmtAbsAmplValuesPop[i].Value = param.Value;
				i ++;
			}
			i = 0;
			foreach (IListParameter param in m_fmtRelAmplValues)
			{
				if (param.Value.Length > 0)
					m_fmtRelAmplValuesPop[i].Value = param.Value;
				i ++;
			}
		}
	}
}
