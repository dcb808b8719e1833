/*
 * Keeps at least one of the final phase flags N, L1, L2 and L3 on. When FirstChange sees all four
 * off, it sets FinalPhaseL3 to true and posts the EMIReceiver.LISNPhaseMustOn advisory through the
 * message service, if one exists.
 */
using Acme.SA.Application;
using Keysight.SA.Data;
using Acme.SA.InstInterfaces;
using Acme.SA.Names;
using Acme.SA.Types;

using Common.DR;
using Common.Debug;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.FrequencyScan;


namespace Acme.SA.Measurements.FrequencyScan
{
	public class FinalPhaseL3DepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_finalPhaseN;
		private IBooleanParameter m_finalPhaseL1;
		private IBooleanParameter m_finalPhaseL2;
		private IBooleanParameter m_finalPhaseL3;

		private ISAResourceManager m_resources;

		public FinalPhaseL3DepInfo(IDataDictionary info)
			: base(info[NameStrings.FinalPhaseL3], info)
		{
			ISAResourceManagerFactory resFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = resFactory.GetResourceManager("EMIReceiver");

			// All four flags are read because the rule concerns the group; each cast throws
			// InvalidCastException for an entry that is not an IBooleanParameter.
			m_finalPhaseN = (IBooleanParameter)info[NameStrings.FinalPhaseN];
			m_finalPhaseL1 = (IBooleanParameter)info[NameStrings.FinalPhaseL1];
			m_finalPhaseL2 = (IBooleanParameter)info[NameStrings.FinalPhaseL2];
			m_finalPhaseL3 = (IBooleanParameter)info[NameStrings.FinalPhaseL3];
		}

		public override void FirstChange()
		{
			// Example: N true with L1 to L3 false leaves everything as is; all four false turns L3
			// on.
			if (m_finalPhaseL3.Value == false && m_finalPhaseN.Value == false
				&& m_finalPhaseL1.Value == false && m_finalPhaseL2.Value == false && m_finalPhaseL3.Value == false)
			{
				m_finalPhaseL3.Value = true;

				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				// A missing message service skips only the advisory, not the restore.
				if (messageService != null)
				{
					messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.LISNPhaseMustOn"));
				}
			}
		}
	}
}
