/*
 * Works as the counterpart of FinalPEFLODepInfo. When FirstChange sees both FinalPEGRO and
 * FinalPEFLO off, it turns FinalPEGRO back on and posts the EMIReceiver.LISNPEMustOn advisory, so
 * after this hook the pair is never both off.
 */
using Acme.SA.Application;
using Keysight.SA.Data;
using Acme.SA.InstInterfaces;
using Acme.SA.Names;
using Acme.SA.Types;

using Common.DR;
using Common.Debug;

using Acme.SA.Measurements.FrequencyScan;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.FrequencyScan;

namespace Acme.SA.Measurements.FrequencyScan
{
	public class FinalPEGRODepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_finalPEGRO;
		private IBooleanParameter m_finalPEFLO;

		private ISAResourceManager m_resources;

		public FinalPEGRODepInfo(IDataDictionary info)
			: base(info[NameStrings.FinalPEGRO], info)
		{
			ISAResourceManagerFactory resFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = resFactory.GetResourceManager("EMIReceiver");

			// Both casts throw InvalidCastException if a dictionary entry is not an
			// IBooleanParameter.
			m_finalPEGRO = (IBooleanParameter)info[NameStrings.FinalPEGRO];
			m_finalPEFLO = (IBooleanParameter)info[NameStrings.FinalPEFLO];
		}

		public override void FirstChange()
		{
			if (m_finalPEGRO.Value == false && m_finalPEFLO.Value == false)
			{
				m_finalPEGRO.Value = true;

				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				// A missing message service only drops the notice; the flag is set either way.
				if (messageService != null)
				{
					messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.LISNPEMustOn"));
				}
			}
		}
	}
}
