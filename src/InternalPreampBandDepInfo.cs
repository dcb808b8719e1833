using System;
using System.Collections;

using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
	/// <summary>
	/// InternalPreampBand
	/// </summary>
	public class InternalPreampBandDepInfo : DataObjDepInfo
	{
		private bool m_preampPresent					= false;
		/// <summary>
		/// A recall is a superior, so a recalled HighBand setting is checked against the installed
		/// hardware.
		/// </summary>
		private static Type[] m_superiors				= new Type[]{typeof(RecallEventDepInfo),typeof(ElecAttenOnDepInfo)};

		public InternalPreampBandDepInfo(IDataDictionary info)
			: base(info["Internal Preamp Band"], info, m_superiors, null)
		{
			// Get PlatformDatabase
			Hashtable platformDB		= (Hashtable)info["PlatformDatabase"];
			m_preampPresent				= (double)platformDB["PreampMaxFreq"] != 0;
		}

		/// <summary>
		/// A direct user change is also validated, so HighBand cannot be selected without the
		/// high-band option.
		/// </summary>
		public override void FirstChange()
		{
			this.CheckAndLimitPreampBand();
		}

		public override void Adjust()
		{
			// The band is limited before Enabled is decided, using the same rules as the preamp
			// on/off control.
			this.CheckAndLimitPreampBand();
			IBooleanParameter eleAtt		= _data["Electrical Atten State"] as IBooleanParameter;
			IEnumParameter bp				= (IEnumParameter)_externalObj;

			if ((eleAtt != null && eleAtt.Value == true) || !m_preampPresent)
			{
				bp.Enabled = false;
			}
			else 
			{
				bp.Enabled = true;
			}
		}

		/// <summary>
		/// If there is no highband preamp, limit the possible setting
		/// to LowBand only.
		/// </summary>
		private void CheckAndLimitPreampBand()
		{
			IEnumParameter preampBand		= (IEnumParameter)_externalObj;
			if (preampBand.Value.Equals(PreampBand.HighBand))
			{
				// In some cases, configuration will load as HighBand, but
				// there is no option so the option is not present yet.
				bool highband = PreampBandUtilities.HighbandPreampExists(_data);
				if (!highband)
				{
					// The error is only posted when an internal preamp is available; in every case
					// the value still falls back to LowBand.
					if (IoUtils.InternalPreampAvailable)
					{
						IMessageService svc = InstrumentServiceProvider.GetService<IMessageService>();
						if (svc != null)
						{
							svc.PostErrorMsg(ScpiStatusNumber.HardwareMissing, " Option not installed");
						}
					}
					preampBand.Value = PreampBand.LowBand;
				}
			}
		}
	}
}
