using System;
using BriroDor.SmiTools;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
	/// <summary>
	/// Mirrors the shared trigger level onto the level of the source in use, or onto the periodic
	/// timer's sync source.
	/// </summary>
	public class TriggerLevelDepInfo : DataObjDepInfo
	{
		private MuxDep m_mux;
		private IEnumParameter m_source;

		private static Type[] m_sups = new Type[] {
			typeof(TriggerSourceDepInfo),
			typeof(VideoTriggerLevelDepInfo),
			typeof(RfBurstTriggerLevelAbsDepInfo),
			typeof(RfBurstTriggerLevelRelDepInfo),
			typeof(External1TriggerLevelDepInfo),
			typeof(External2TriggerLevelDepInfo),
			typeof(External3TriggerLevelDepInfo),
			typeof(External4TriggerLevelDepInfo),
			typeof(PeriodicTriggerSyncSourceDepInfo),
			typeof(InternalTriggerLevelDepInfo),
		};
		private static Type[] m_bbiqOnlySups = new Type[] {
			typeof(BbiqMagTriggerLevelTypeDepInfo),
			typeof(BbiqIDemodTriggerLevelTypeDepInfo),
			typeof(BbiqQDemodTriggerLevelTypeDepInfo),
			typeof(BbiqIInputTriggerLevelTypeDepInfo),
			typeof(BbiqQInputTriggerLevelTypeDepInfo),
			typeof(BbiqAuxMagTriggerLevelTypeDepInfo)
		};
		/// <summary>
		/// The baseband IQ level dependencies are superiors only when the caller asks for baseband
		/// IQ triggers.
		/// </summary>
		private static Type[] m_bbiqSups = DependencyInfo.GenerateMergedSuperiors(m_sups, m_bbiqOnlySups);

		public TriggerLevelDepInfo(IDataDictionary dict, 
			bool useBbiqTriggers,
			string myName = "Trigger Level",
			string sourceName = "TriggerSource",
			string depName = null) 
			: base(dict[myName], dict, useBbiqTriggers ? m_bbiqSups : m_sups, depName)
		{
			// The mux chooses a per-source level by the value of the source parameter. A source
			// whose level isn't in the dictionary just gets no mapping.
			m_mux = new MuxDep(_externalObj, dict.SafeGet<IDataObject>(sourceName) );

			// video-only values
			if (dict["Video Trigger Level"] as IDataObject is IDataObject sharedVideoLevel)
			{
				m_mux.Add(TriggerSource.Video, sharedVideoLevel);
				// Video and gated video share a single level object, so a change to either shows
				// up in both.
				m_mux.Add(TriggerSource.GateVideo, sharedVideoLevel);
			}

			if (dict["RFBurst Trigger Level Abs"] as IDataObject is IDataObject rfBurstAbsoluteLevel)
			{
				m_mux.Add(TriggerSource.RFBurst, rfBurstAbsoluteLevel);
			}

			if (dict["External1 Trigger Level"] as IDataObject is IDataObject ext1Value)
			{
				m_mux.Add(TriggerSource.External1, ext1Value);
			}

			if (dict["External2 Trigger Level"] as IDataObject is IDataObject ext2Value)
			{
				m_mux.Add(TriggerSource.External2, ext2Value);
			}

			if (dict["External3 Trigger Level"] as IDataObject is IDataObject ext3Value)
			{
				m_mux.Add(TriggerSource.External3, ext3Value);
			}

			if (dict["External4 Trigger Level"] as IDataObject is IDataObject ext4Value)
			{
				m_mux.Add(TriggerSource.External4, ext4Value);
			}

			if (dict["BBIQ Mag Trigger Level"] as IDataObject is IDataObject mag)
			{
				m_mux.Add(TriggerSource.BbiqMagnitude, mag);
			}

			if (dict["BBIQ I Trigger Level"] as IDataObject is IDataObject demodI)
			{
				m_mux.Add(TriggerSource.BbiqIDemod, demodI);
			}

			if (dict["BBIQ Q Trigger Level"] as IDataObject is IDataObject demodQ)
			{
				m_mux.Add(TriggerSource.BbiqQDemod, demodQ);
			}

			if (dict["BBIQ I Input Trigger Level"] as IDataObject is IDataObject inputI)
			{
				m_mux.Add(TriggerSource.BbiqIInput, inputI);
			}

			if (dict["BBIQ Q Input Trigger Level"] as IDataObject is IDataObject inputQ)
			{
				m_mux.Add(TriggerSource.BbiqQInput, inputQ);
			}

			if (dict["BBIQ Aux Mag Trigger Level"] as IDataObject is IDataObject auxMag)
			{
				m_mux.Add(TriggerSource.BbiqAuxMag, auxMag);
			}

			if (dict["Internal Trigger Level"] as IDataObject is IDataObject internalLevel)
			{
				m_mux.Add(TriggerSource.Internal, internalLevel);
			}

			// This is always read from "TriggerSource", even when a different sourceName was given
			// to the mux.
			m_source = dict.SafeGet<IEnumParameter>("TriggerSource");

		}

		public override void FirstChange()
		{
			// A change to the shared level is written to every mapped per-source level.
			m_mux.SetAllValues(_externalObj.Value);
		}

		public override void Adjust()
		{
			var instigator = _dependencyResolver.Instigator as DataObjDepInfo;

			// For Periodic mode, we need to set the trigger level equal to whichever 
			// signal we're actually using as a trigger source.
			if ((TriggerSource)m_source.Value == TriggerSource.Periodic)
			{
				// Only External1, External2 and RF burst have a level to copy. Any other sync
				// source leaves the level as it is.
				IEnumParameter periodicSource = _data.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
				var syncSource = (PeriodTrigSyncSource)periodicSource.Value;

				IDoubleParameter trigLevel = null;
				switch (syncSource)
				{
					case PeriodTrigSyncSource.External2:
						trigLevel = _data.SafeGet<IDoubleParameter>("External2 Trigger Level");
						break;

					case PeriodTrigSyncSource.External1:
						trigLevel = _data.SafeGet<IDoubleParameter>("External1 Trigger Level");
						break;

					case PeriodTrigSyncSource.RfBurst:
						trigLevel = _data.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs");
						break;

					default:
						break;
				}

				// You can use any of {BBIQ Mag, BBIQ I/Q, BBIQ Aux Mag} for Periodic Timer level, 
				// but the VSA doesn't have a listed "BBIQ Trig Level" saved in data model, so you
				// can't sync the periodic timer setting to the correct value.  We could store which
				// Bbiq Trigger was last used, but (a) we don't have an instance of the SA parameter 
				// in .Net land to instantiate the mux, and (b) the SCPI dependency will
				// have to add a way to set the Periodic Timer level in this weird manner, and 
				// that can all come later.

				if (trigLevel != null)
				{
					IDoubleParameter theLevel = _externalObj as IDoubleParameter;
					double levelValue = ((IParameter<double>)trigLevel).Value;
					// Writing only on a real difference avoids an extra change notification during
					// resolution.
					if (((IParameter<double>)theLevel).Value != levelValue)
						((IParameter<double>)theLevel).Value = levelValue;
				}
			}
			else
			{
				// Outside periodic mode the mux copies the active source's level from whichever
				// superior started the change.
				m_mux.HandleChange(instigator);
			}
		}
	}
}
