using System;
using Common;
using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// AvgTypeAutoDepInfo is "Sub" of SPEC_AveTypeAuto and is "Primary Object" of the system
	/// <para>Purpose : be auto opposed by user.</para>
	/// </summary>
	public class AvgTypeAutoDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">Reference to StateDictionary</param>
		public AvgTypeAutoDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("Average Type Auto"), data)
		{

		}

	}   // End of class AvgTypeAutoDepInfo

}   // End of namespace BriroDor.Measurements.ComplexSpectrum
