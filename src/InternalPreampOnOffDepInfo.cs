/*
 * Enables or disables the Internal Preamp parameter in Adjust, which runs when its superior
 * ElecAttenOnDepInfo resolves.
 */
using System;
using System.Collections;

using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Vsa;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
	/// <summary>
	/// InternalPreampOnOff
	/// </summary>
	public class InternalPreampOnOffDepInfo : DataObjDepInfo
	{
		private bool m_preampPresent = false;

		public InternalPreampOnOffDepInfo(IDataDictionary info)
			: base(info["Internal Preamp"], info,
			new System.Type[] { typeof(ElecAttenOnDepInfo) }, null)
		{
			// Get PlatformDatabase
			Hashtable platformDB		= (Hashtable)info["PlatformDatabase"];
			// A preamp counts as present when the platform database reports a nonzero
			// PreampMaxFreq.
			m_preampPresent				= ((double)platformDB["PreampMaxFreq"] != 0);
		}

		public override void Adjust()
		{
			IBooleanParameter eleAtt = _data["Electrical Atten State"] as IBooleanParameter;
			IBooleanParameter bp = _data.SafeGet<IBooleanParameter>("Internal Preamp");

			// The parameter is disabled when the electrical attenuator is on or no preamp exists;
			// a missing attenuator parameter counts as off.
			if ((eleAtt != null && eleAtt.Value == true) || !m_preampPresent)
			{
				bp.Enabled = false;
			}
			else 
			{
				bp.Enabled = true;
			}
		}
	}
}
