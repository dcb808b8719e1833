/*
 * Keeps one shared trigger slope parameter in step with the separate slope parameter of each
 * trigger source. Construction builds a MuxDep that maps TriggerSource values to the slope objects
 * found in the data dictionary. FirstChange passes the shared value to the mux. Adjust either
 * copies the slope chosen by the periodic timer sync source, when the trigger source is Periodic,
 * or hands the resolver's instigator to the mux. The superiors list decides which other dependency
 * infos this one follows, and the BBIQ slope infos are added only when the constructor is asked to
 * use BBIQ triggers.
 */
using System;
using BriroDor.SmiTools;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class TriggerSlopeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Built in Init. It pairs TriggerSource values with slope objects, and m_source is its
		/// selector.
		/// </summary>
		protected MuxDep		m_mux;

		/// <summary>
		/// Init uses this as the mux selector, and Adjust reads it to spot Periodic mode, so it
		/// must be assigned before Init runs.
		/// </summary>
		protected IEnumParameter m_source;

		/// <summary>
		/// Superiors used when useBbiqTriggers is false; otherwise the merged list m_bbiqSups is
		/// used.
		/// </summary>
		private static Type[] m_sups = new Type[] {
			typeof(TriggerSourceDepInfo),
			typeof(VideoTriggerSlopeDepInfo),
			typeof(LineTriggerSlopeDepInfo),
			typeof(RfBurstTriggerSlopeDepInfo),
			typeof(External1TriggerSlopeDepInfo),
			typeof(External2TriggerSlopeDepInfo),
			typeof(External3TriggerSlopeDepInfo),
			typeof(External4TriggerSlopeDepInfo),
			typeof(PeriodicTriggerSyncSourceDepInfo),
			typeof(PxiBackplaneTriggerSlopeDepInfo),
			typeof(InternalTriggerSlopeDepInfo),
		};

		/// <summary>
		/// Looks up the shared slope under myName and the selector under sourceName, so callers can
		/// point this logic at other parameter names.
		/// </summary>
		public TriggerSlopeDepInfo(IDataDictionary dict, 
			bool useBbiqTriggers,
			string myName = "Trigger Slope",
			string sourceName = "TriggerSource",
			string depName = null) 
			: base(dict[myName], dict, useBbiqTriggers ? m_bbiqSups : m_sups, depName)
		{
			m_source = dict.SafeGet<IEnumParameter>(sourceName);
			// Init needs the selector, so m_source is assigned first.
			Init(m_source, dict);
		}

		/// <summary>
		/// Static initializers run in textual order, so this array is filled before m_bbiqSups
		/// merges it with m_sups.
		/// </summary>
		private static Type[] m_bbiqOnlySups = new Type[] {
			typeof(BbiqMagTriggerSlopeDepInfo),
			typeof(BbiqIDemodTriggerSlopeDepInfo),
			typeof(BbiqQDemodTriggerSlopeDepInfo),
			typeof(BbiqIInputTriggerSlopeDepInfo),
			typeof(BbiqQInputTriggerSlopeDepInfo),
			typeof(BbiqAuxMagTriggerSlopeDepInfo)
		};
		private static Type[] m_bbiqSups = DependencyInfo.GenerateMergedSuperiors(m_sups, m_bbiqOnlySups);

		/// <summary>
		/// Takes the shadowed slope and the selector directly and names its superiors as strings,
		/// instead of looking them up by name.
		/// </summary>
		public TriggerSlopeDepInfo(IDataDictionary dict, 
			IEnumParameter altShadow,
			IEnumParameter altSource,
			string[] altSups)
			: base(altShadow, altSups)
		{
			m_source = altSource;
			Init(m_source, dict);
		}


		/// <summary>
		/// Sets _data because Adjust reads the periodic sync source and the per-source slopes from
		/// it. Any dictionary entry that is missing or is not an IDataObject fails the pattern
		/// match and is skipped, so the mux only maps sources this dictionary provides.
		/// </summary>
		protected void Init(IDataObject selector, IDataDictionary dict)
		{
			_data = dict;
			m_mux = new MuxDep(_externalObj, selector);

			if (dict["Video Trigger Slope"] as IDataObject is IDataObject sharedVideoSlope)
			{
				// Video and GateVideo share one slope object, so both sources read and write the
				// same setting.
				m_mux.Add(TriggerSource.Video, sharedVideoSlope);
				m_mux.Add(TriggerSource.GateVideo, sharedVideoSlope);
			}

			if (dict["Line Trigger Slope"] as IDataObject is IDataObject lineSlope)
			{
				m_mux.Add(TriggerSource.Line, lineSlope);
			}

			if (dict["RFBurst Trigger Slope"] as IDataObject is IDataObject rfBurstSlope)
			{
				m_mux.Add(TriggerSource.RFBurst, rfBurstSlope);
			}

			if (dict["External1 Trigger Slope"] as IDataObject is IDataObject ext1Slope)
			{
				m_mux.Add(TriggerSource.External1, ext1Slope);
			}

			if (dict["External2 Trigger Slope"] as IDataObject is IDataObject  ext2Slope)
			{
				m_mux.Add(TriggerSource.External2, ext2Slope);
			}

			if (dict["External3 Trigger Slope"] as IDataObject is IDataObject  ext3Slope)
			{
				m_mux.Add(TriggerSource.External3, ext3Slope);
			}

			if (dict["External4 Trigger Slope"] as IDataObject is IDataObject ext4Slope)
			{
				m_mux.Add(TriggerSource.External4, ext4Slope);
			}

			if (dict["Video Trigger Slope"] as IDataObject is IDataObject shareVideoSlope)
			{
				m_mux.Add(TriggerSource.Video, shareVideoSlope);
				m_mux.Add(TriggerSource.GateVideo, shareVideoSlope);
			}

			if (dict["BBIQ Mag Trigger Slope"] as IDataObject is IDataObject magSlope)
			{
				m_mux.Add(TriggerSource.BbiqMagnitude, magSlope);
			}

			if (dict["BBIQ I Trigger Slope"] as IDataObject is IDataObject demodISlope)
			{
				m_mux.Add(TriggerSource.BbiqIDemod, demodISlope);
			}

			if (dict["BBIQ Q Trigger Slope"] as IDataObject is IDataObject demodQSlope)
			{
				m_mux.Add(TriggerSource.BbiqQDemod, demodQSlope);
			}

			if (dict["BBIQ I Input Trigger Slope"] as IDataObject is IDataObject inputISlope)
			{
				m_mux.Add(TriggerSource.BbiqIInput, inputISlope);
			}

			if (dict["BBIQ Q Input Trigger Slope"] as IDataObject is IDataObject inputQSlope)
			{
				m_mux.Add(TriggerSource.BbiqQInput, inputQSlope);
			}

			if (dict["BBIQ Aux Mag Trigger Slope"] as IDataObject is IDataObject auxMagSlope)
			{
				m_mux.Add(TriggerSource.BbiqAuxMag, auxMagSlope);
			}

			if (dict["Pxi Backplane Trigger Slope"] as IDataObject is IDataObject pxiBackplaneSlope)
			{
				m_mux.Add(TriggerSource.PxiBackplane, pxiBackplaneSlope);
			}

			if (dict["Internal Trigger Slope"] as IDataObject is IDataObject internalSlope)
			{
				m_mux.Add(TriggerSource.Internal, internalSlope);
			}
		}

		/// <summary>
		/// Passes the shared slope's current value to the mux's SetAllValues.
		/// </summary>
		public override void FirstChange()
		{
			m_mux.SetAllValues(_externalObj.Value);
		}

		/// <summary>
		/// Periodic mode bypasses the mux, because the slope that applies belongs to whichever
		/// source syncs the periodic timer.
		/// </summary>
		public override void Adjust()
		{
			// For Periodic mode, we need to set the trigger slope equal to whichever 
			// signal we're actually using as a trigger source.
			var instigator = _dependencyResolver.Instigator as DataObjDepInfo;
			if ((TriggerSource)m_source.Value == TriggerSource.Periodic)
			{
				IEnumParameter periodicSource = _data.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
				var syncSource = (PeriodTrigSyncSource)periodicSource.Value;

				IEnumParameter trigSlope = null;
				// For example, sync source External3 reads "External3 Trigger Slope". Any sync
				// source without a case leaves trigSlope null, and the shared slope is not
				// changed.
				switch (syncSource)
				{
					case PeriodTrigSyncSource.External2:
						trigSlope = _data.SafeGet<IEnumParameter>("External2 Trigger Slope");
						break;

					case PeriodTrigSyncSource.External1:
						trigSlope = _data.SafeGet<IEnumParameter>("External1 Trigger Slope");
						break;

					case PeriodTrigSyncSource.External3:
						trigSlope = _data.SafeGet<IEnumParameter>("External3 Trigger Slope");
						break;

					case PeriodTrigSyncSource.External4:
						trigSlope = _data.SafeGet<IEnumParameter>("External4 Trigger Slope");
						break;

					case PeriodTrigSyncSource.RfBurst:
						trigSlope = _data.SafeGet<IEnumParameter>("RFBurst Trigger Slope");
						break;

					case PeriodTrigSyncSource.PxiBackplane:
						trigSlope = _data.SafeGet<IEnumParameter>("Pxi Backplane Trigger Slope");
						break;

					default:
						break;
				}

				// You can use any of {BBIQ Mag, BBIQ I/Q, BBIQ Aux Mag} for Periodic Timer trigger, 
				// but the VSA doesn't have a listed "BBIQ Trig Slope" saved in data model, so you
				// can't sync the periodic timer setting to the correct value.  We could store which
				// Bbiq Trigger was last used, but (a) we don't have an instance of the SA parameter 
				// in .Net land to instantiate the mux, and (b) the SCPI dependency will
				// have to add a way to set the Periodic Timer level in this weird manner, and 
				// that can all come later.

				if (trigSlope != null)
				{
					// The cast assumes the shadowed object is an IEnumParameter.
					IEnumParameter theSlope = _externalObj as IEnumParameter;
					var slopeValue = (Slope)trigSlope.Value;
					// Writing only on a difference leaves an already equal parameter untouched.
					if ((Slope)theSlope.Value != slopeValue)
						theSlope.Value = slopeValue;
				}
			}
			else
			{
				// The `as` cast yields null when the instigator is not a DataObjDepInfo, and that
				// null is passed to the mux unchanged.
				m_mux.HandleChange(instigator);
			}
		}
	}
}
