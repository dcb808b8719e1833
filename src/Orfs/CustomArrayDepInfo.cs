/*
 * Mirrors a parameter array into a list parameter held in the data dictionary. The generic base
 * class takes the array by arrayKey and the list by listKey. On FirstChange it runs the base
 * handling, then rebuilds the list from the value of every element. Each subclass fixes one key
 * pair and element type for the ORFS custom tables: states, frequencies, resolution bandwidths,
 * limits and level-offset apply settings.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	/// TArray must be a reference type that implements IParameterArray; TElement must match the
	/// runtime type of each element's Value, because CopyToList casts that value directly.
	/// </summary>
	public class CustomArrayDepInfo<TArray, TElement> : global::Common.DR.ParameterArrayDepInfo where TArray : class , IParameterArray
	{
		IListParameter _list;

		/// <summary>
		/// Lets subclasses read which dictionary keys were bound; only the constructor sets them.
		/// </summary>
		protected string ArrayKey { get; private set; }
		protected string ListKey { get; private set; }
		public CustomArrayDepInfo(IDataDictionary dict, string arrayKey, string listKey)
			: base(dict.SafeGet<TArray>(arrayKey), dict)
		{
			// The list object is fetched once and kept for later copies.
			_list = dict.SafeGet<IListParameter>(listKey);

			ArrayKey = arrayKey;
			ListKey = listKey;
		}

		public override void FirstChange()
		{
			base.FirstChange();
			// The list is rebuilt in full rather than patched, so after each copy it has exactly
			// as many entries as the array has at that moment.
			CopyToList();
		}

		protected void CopyToList()
		{
			List<TElement> list = new List<TElement>();
			// Indices run from 0 to Size-1, so an empty array gives an empty list; for example, a
			// frequency array holding 1e6 and 2e6 gives the double list [1e6, 2e6].
			for (int i = 0; i < _externalObj.Size; i++)
				list.Add((TElement) _externalObj[i].Value);
			// The new ListValue replaces the previous list contents in a single assignment.
			_list.Value = new ListValue(list.ToArray());
		}
	}

	public class CustomModStateArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IBooleanParameterArray, bool>
	{
		public CustomModStateArrayDepInfo(IDataDictionary dict) : base(dict, "CustomModStateArray", "CustomModStateList") { }
	}

	public class CustomTransStateArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IBooleanParameterArray, bool>
	{
		public CustomTransStateArrayDepInfo(IDataDictionary dict) : base(dict, "CustomTransStateArray", "CustomTransStateList") { }
	}

	public class CustomModFreqArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IFrequencyParameterArray, double>
	{
		public CustomModFreqArrayDepInfo(IDataDictionary dict) : base(dict, "CustomModFreqArray", "CustomModFreqList") { }
	}

	public class CustomTransFreqArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IFrequencyParameterArray, double>
	{
		public CustomTransFreqArrayDepInfo(IDataDictionary dict) : base(dict, "CustomTransFreqArray", "CustomTransFreqList") { }
	}

    public class CustomModResBWArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IFrequencyParameterArray, double>
    {
        public CustomModResBWArrayDepInfo(IDataDictionary dict) : base(dict, "CustomModResBWArray", "CustomModResBwList") { }
    }

    public class CustomTransResBWArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IFrequencyParameterArray, double>
    {
        public CustomTransResBWArrayDepInfo(IDataDictionary dict) : base(dict, "CustomTransResBWArray", "CustomTransResBwList") { }
    }

	public class CustomModRelLimArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IRelativeAmplitudeParameterArray, double>
	{
		public CustomModRelLimArrayDepInfo(IDataDictionary dict) : base(dict, "CustomModRelLimArray", "CustomModRelLimList") { }
	}

	public class CustomTransRelLimArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IRelativeAmplitudeParameterArray, double>
	{
		public CustomTransRelLimArrayDepInfo(IDataDictionary dict) : base(dict, "CustomTransRelLimArray", "CustomTransRelLimList") { }
	}

	public class CustomModAbsLimArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IRelativeAmplitudeParameterArray, double>
	{
		public CustomModAbsLimArrayDepInfo(IDataDictionary dict) : base(dict, "CustomModAbsLimArray", "CustomModAbsLimList") { }
	}

	public class CustomTransAbsLimArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IRelativeAmplitudeParameterArray, double>
	{
		public CustomTransAbsLimArrayDepInfo(IDataDictionary dict) : base(dict, "CustomTransAbsLimArray", "CustomTransAbsLimList") { }
	}

	/// <summary>
	/// Enum elements are cast to OrfsMeasurement.ApplyLevelOffset, so the enum array must hold
	/// values of that type.
	/// </summary>
	public class CustomModApplyArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IEnumParameterArray, OrfsMeasurement.ApplyLevelOffset>
	{
		public CustomModApplyArrayDepInfo(IDataDictionary dict) : base(dict, "CustomModApplyArray", "CustomModApplyList") { }
	}

	public class CustomTransApplyArrayDepInfo : CustomArrayDepInfo<Keysight.SA.Data.IEnumParameterArray, OrfsMeasurement.ApplyLevelOffset>
	{
		public CustomTransApplyArrayDepInfo(IDataDictionary dict) : base(dict, "CustomTransApplyArray", "CustomTransApplyList") { }
	}
}
