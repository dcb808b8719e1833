/*
 * Keeps at least one of the final phase flags N, L1, L2 and L3 on. When FirstChange finds every
 * one of them off, it sets FinalPhaseL2 back to true and posts the EMIReceiver.LISNPhaseMustOn
 * advisory.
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
	public class FinalPhaseL2DepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_finalPhaseN;
		private IBooleanParameter m_finalPhaseL1;
		private IBooleanParameter m_finalPhaseL2;
		private IBooleanParameter m_finalPhaseL3;

		private ISAResourceManager m_resources;

		public FinalPhaseL2DepInfo(IDataDictionary info)
			: base(info[NameStrings.FinalPhaseL2], info)
		{
			ISAResourceManagerFactory resFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = resFactory.GetResourceManager("EMIReceiver");

			// The whole group is fetched because the check reads all four flags; each cast throws
			// InvalidCastException if the entry is not an IBooleanParameter.
			m_finalPhaseN = (IBooleanParameter)info[NameStrings.FinalPhaseN];
			m_finalPhaseL1 = (IBooleanParameter)info[NameStrings.FinalPhaseL1];
			m_finalPhaseL2 = (IBooleanParameter)info[NameStrings.FinalPhaseL2];
			m_finalPhaseL3 = (IBooleanParameter)info[NameStrings.FinalPhaseL3];
		}

		public override void FirstChange()
		{
			// Example: with L1 true and the others false the condition fails and nothing is
			// written; with all four false, L2 becomes true.
			if (m_finalPhaseL2.Value == false && m_finalPhaseN.Value == false
				&& m_finalPhaseL1.Value == false && m_finalPhaseL2.Value == false && m_finalPhaseL3.Value == false)
			{
				m_finalPhaseL2.Value = true;

				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				// The flag is restored even when no message service is available.
				if (messageService != null)
				{
					messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.LISNPhaseMustOn"));
				}
			}
		}
	}
}
