/*
 * Keeps at least one of the FinalPEFLO and FinalPEGRO flags on. When FirstChange finds both off,
 * it switches FinalPEFLO back on and posts the EMIReceiver.LISNPEMustOn advisory.
 * FinalPEGRODepInfo applies the same rule from the other side.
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
	public class FinalPEFLODepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_finalPEGRO;
		private IBooleanParameter m_finalPEFLO;

		private ISAResourceManager m_resources;

		public FinalPEFLODepInfo(IDataDictionary info)
			: base(info[NameStrings.FinalPEFLO], info)
		{
			ISAResourceManagerFactory resFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			// The resource manager is looked up once here; FirstChange only reads a message from
			// it.
			m_resources = resFactory.GetResourceManager("EMIReceiver");

			m_finalPEGRO = (IBooleanParameter)info[NameStrings.FinalPEGRO];
			m_finalPEFLO = (IBooleanParameter)info[NameStrings.FinalPEFLO];
		}

		public override void FirstChange()
		{
			if (m_finalPEFLO.Value == false && m_finalPEGRO.Value == false)
			{
				m_finalPEFLO.Value = true;

				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				// With no message service the flag is still restored; only the notice is skipped.
				if (messageService != null)
				{
					messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.LISNPEMustOn"));
				}
			}
		}
	}
}
