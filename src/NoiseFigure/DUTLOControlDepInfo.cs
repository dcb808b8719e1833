/*
 * Two dependency-info classes hand the DUT LO control on/off and the system LO control on/off
 * parameters to the NFDataObjDepInfo base, each with an empty superior type list and the flags
 * true and false.
 */
using System;

using BriroDor.InstInterfaces;
using static BriroDor.Names;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
	internal class DUTLOControlDepInfo : NFDataObjDepInfo
	{
		public DUTLOControlDepInfo(IDataDictionary info)
			: base(info["LOControlOnOff"], info, sups, true, false)
		{
		}

		/// <summary>
		/// An empty superior list is passed to the base constructor for the DUT LO control
		/// parameter.
		/// </summary>
		static Type[] sups = new Type[] 
		{ 
		};
	}

	internal class SysLOControlDepInfo : NFDataObjDepInfo
	{
		public SysLOControlDepInfo(IDataDictionary info)
			: base(info[NameStrings.SysLOControlOnOff], info, sups, true, false)
		{
		}

        static Type[] sups = new Type[]
		{ 
		};
	}
}
