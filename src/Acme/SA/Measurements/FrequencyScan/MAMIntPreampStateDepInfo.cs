/*
 * Registers the MAMIntPreampState boolean parameter with the dependency base class using an empty
 * superiors list; it adds no behavior.
 */
using System;

using Common.DR;

using Keysight.SA.Data;
using Acme.SA.Application;
using Acme.SA.Names;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.FrequencyScan;

namespace Acme.SA.Measurements.FrequencyScan
{
	public class MAMIntPreampStateDepInfo : DataObjDepInfo
	{
		public MAMIntPreampStateDepInfo(IDataDictionary data) :
			base((IParameter)data.SafeGet<IBooleanParameter>(NameStrings.MAMIntPreampState), m_superiors) { }

		/// <summary>
		/// Static initialization precedes every instance constructor, so base receives a non-null
		/// empty array.
		/// </summary>
		static Type[] m_superiors = new Type[] { };
	}
}
