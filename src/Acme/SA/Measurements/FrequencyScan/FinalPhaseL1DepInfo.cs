/*
 * Keeps at least one of the four final phase flags (N, L1, L2, L3) on. If FirstChange finds all of
 * them off, it turns FinalPhaseL1 back on and posts the EMIReceiver.LISNPhaseMustOn advisory. The
 * classes for N, L2 and L3 do the same for their own flag.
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
	public class FinalPhaseL1DepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_finalPhaseN;
		private IBooleanParameter m_finalPhaseL1;
		private IBooleanParameter m_finalPhaseL2;
		private IBooleanParameter m_finalPhaseL3;

		private ISAResourceManager m_resources;

		public FinalPhaseL1DepInfo(IDataDictionary info)
			: base(info[NameStrings.FinalPhaseL1], info)
		{
			ISAResourceManagerFactory resFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = resFactory.GetResourceManager("EMIReceiver");

			// All four flags are fetched because the check covers the whole group; each cast
			// throws if an entry is not an IBooleanParameter.
			m_finalPhaseN = (IBooleanParameter)info[NameStrings.FinalPhaseN];
			m_finalPhaseL1 = (IBooleanParameter)info[NameStrings.FinalPhaseL1];
			m_finalPhaseL2 = (IBooleanParameter)info[NameStrings.FinalPhaseL2];
			m_finalPhaseL3 = (IBooleanParameter)info[NameStrings.FinalPhaseL3];
		}

		public override void FirstChange()
		{
			if (m_finalPhaseL1.Value == false && m_finalPhaseN.Value == false
				&& m_finalPhaseL1.Value == false && m_finalPhaseL2.Value == false && m_finalPhaseL3.Value == false)
			{
				m_finalPhaseL1.Value = true;

				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				// Without a message service the flag is still restored; only the advisory is lost.
				if (messageService != null)
				{
					messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.LISNPhaseMustOn"));
				}
			}
		}
	}
}
