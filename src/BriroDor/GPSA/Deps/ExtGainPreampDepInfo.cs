using System;
using Common.DR;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
	/// <v_at_m>
	/// <D>DependencyInfo-derived class to encapsulate the 
	/// dependencies of the External Gain / External Preamp knob</D>
	/// </summary>
	public class ExtGainPreampDepInfo : DataObjDepInfo
	{
		#region Constructors

		/// <ctor>ExtGainPreampDepInfo(IDataDictionary)</ctor>
		///
		/// <R>Creates a new ExtGainPreampDepInfo object</R>
		public ExtGainPreampDepInfo(IDataDictionary info)
			: base(info["ExtGainPreampDb"], info, new Type[]{}, null)
        {
		}
		#endregion
    }
}
