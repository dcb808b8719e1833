/*
 * Keeps at least one of the final phase flags N, L1, L2 and L3 on. When FirstChange finds all four
 * off, it turns FinalPhaseN back on and posts the EMIReceiver.LISNPhaseMustOn advisory.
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
	public class FinalPhaseNDepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_finalPhaseN;
		private IBooleanParameter m_finalPhaseL1;
		private IBooleanParameter m_finalPhaseL2;
		private IBooleanParameter m_finalPhaseL3;

		private ISAResourceManager m_resources;

		public FinalPhaseNDepInfo(IDataDictionary info)
			: base(info[NameStrings.FinalPhaseN], info)
		{
			ISAResourceManagerFactory resFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = resFactory.GetResourceManager("EMIReceiver");

			// Each cast throws InvalidCastException if the entry is not an IBooleanParameter; all
			// four are needed for the group check.
			m_finalPhaseN = (IBooleanParameter)info[NameStrings.FinalPhaseN];
			m_finalPhaseL1 = (IBooleanParameter)info[NameStrings.FinalPhaseL1];
			m_finalPhaseL2 = (IBooleanParameter)info[NameStrings.FinalPhaseL2];
			m_finalPhaseL3 = (IBooleanParameter)info[NameStrings.FinalPhaseL3];
		}

		public override void FirstChange()
		{
			// Example: L2 true means no change; N, L1, L2 and L3 all false means N is set to true.
			if (m_finalPhaseN.Value == false && m_finalPhaseN.Value == false
				&& m_finalPhaseL1.Value == false && m_finalPhaseL2.Value == false && m_finalPhaseL3.Value == false)
			{
				m_finalPhaseN.Value = true;

				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				// When no message service exists the flag is still restored.
				if (messageService != null)
				{
					messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.LISNPhaseMustOn"));
				}
			}
		}
	}
}
