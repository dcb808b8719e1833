/*
 * Registers the MAMAttenuation parameter with the dependency base class using an empty superiors
 * list; it adds no behavior.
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
	public class MAMAttenDepInfo : DataObjDepInfo
	{
		public MAMAttenDepInfo(IDataDictionary data) :
			base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.MAMAttenuation), m_superiors) { }

		/// <summary>
		/// Static initializers run before any instance constructor, so this array is non-null when
		/// passed to base.
		/// </summary>
		static Type[] m_superiors = new Type[] { };
	}
}
