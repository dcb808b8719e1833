/*
 * Wraps an IDataDictionary so callers can read and write double, int and bool parameters by name.
 * Each getter or setter looks up the named parameter through SafeGet with the matching parameter
 * interface, then reads or assigns its Value.
 */
using System;

using BriroDor.Utils;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
	public class DictionaryHelper
	{
		/// <summary>
		/// Set once by the constructor; each accessor looks the parameter up again on every call,
		/// so this class keeps no copy of any value.
		/// </summary>
		private IDataDictionary _dataDictionary;
		
		public DictionaryHelper(IDataDictionary data)
		{
			_dataDictionary = data;
		}
		
		// Double value
		public double GetDouble(string name)
		{
			// The name must refer to a parameter of the requested type, because SafeGet is asked
			// for exactly that interface.
			IDoubleParameter iDoubleParameter = _dataDictionary.SafeGet<IDoubleParameter>(name);
			return iDoubleParameter.Value;
		}
		
		public void SetDouble(string name, double value)
		{
			IDoubleParameter iDoubleParameter = _dataDictionary.SafeGet<IDoubleParameter>(name);
			iDoubleParameter.Value = value;
		}
		
		// Int value
		public int GetInt(string name)
		{
			IIntParameter iIntParameter = _dataDictionary.SafeGet<IIntParameter>(name);
			return iIntParameter.Value;
		}
		
		public void SetInt(string name, int val)
		{
			IIntParameter iIntParameter = _dataDictionary.SafeGet<IIntParameter>(name);
			iIntParameter.Value = val;
		}
		
		// Bool value
		public bool GetBool(string name)
		{
			IBooleanParameter iBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(name);
			return iBooleanParameter.Value;
		}
		
		public void SetBool(string name, bool val)
		{
			IBooleanParameter iBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(name);
			iBooleanParameter.Value = val;
		}
		
	}
}
