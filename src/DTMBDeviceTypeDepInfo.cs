using System;
using Keysight.SA.Data;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;

using IObject = Keysight.SA.Data.IObject;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Summary description for DTMBDeviceTypeDepInfo
	/// </summary>
	public class DTMBDeviceTypeDepInfo:DataObjDepInfo
	{
		/// <summary>
		/// Creates a new DTMBDeviceTypeDepInfo
		/// </summary>
		public DTMBDeviceTypeDepInfo(IDataDictionary data) :
			base(data.SafeGet<IEnumParameter>("Device Type"), data)
		{
		}
	}
}
