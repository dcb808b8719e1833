using System;
using BriroDor.PlatformDatabase;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// CommonPreselectorDepInfo
	/// 
	/// This class attaches Preselector Select to Preselector Select Dependency Object.
	/// </summary>
	public class CommonPreselectorDepInfo : DataObjDepInfo
	{
		IEnumParameter m_preselectorSelect;

		public CommonPreselectorDepInfo(IDataDictionary info) 
			: base(info["Preselector Select"], info, new Type[]{}, null)
		{
			m_preselectorSelect = (IEnumParameter)_externalObj;
			base.ConnectDataTouchedEvent();
		}

		public override void FirstChange()
		{
			// Preset the preselector to AUTO if it is not AUTO when the user enters
			//   a autoslect-required measurement
			if (m_preselectorSelect.Value != m_preselectorSelect.DefaultValue)
				m_preselectorSelect.Value = BriroDor.Types.PreselectorType.Auto;
		}
	}
}
