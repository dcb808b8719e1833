/*
 * Keeps the list form of the per-range IF gain auto flags in step with the per-range boolean
 * array, in both directions. FirstChange copies each list entry into the array and then calls
 * Adjust. Adjust rebuilds the whole list from the array, so after either path the list holds
 * c_NumberOfRanges booleans read from the array. The superiors are the per-range auto objects,
 * named by index.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using Keysight.Ccl.Api.UI;
using System.Collections.Generic;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Measurements.SpuriousEmission;

namespace BriroDor.Measurements
{
	public class SpurRangeIfGainAutoListDepInfo : DataObjDepInfo
	{
		public SpurRangeIfGainAutoListDepInfo(IDataDictionary dictionary) : base(dictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeIfGainAutoList), BuildSuperiorsList())
		{
			// initialize inherited Data property
			_data = dictionary; 
		}

		private static string[] BuildSuperiorsList()
		{
			List<string> DepInfoArray = new List<string>();

			for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
			{
				DepInfoArray.Add("RangeIfGainAutoDepInfo_" + i.ToString());
			}
			return DepInfoArray.ToArray();
		}

		public override void FirstChange()
		{
			ListValue RangeIfGainAuto = RangeIfGainAutoList.Value;
			// The loop runs over the incoming list's own length, so a shorter list updates only
			// the first ranges. Adjust then writes out a full-length list that carries the other
			// ranges' current array values.
			for (int i = 0; i < RangeIfGainAuto.Length; ++i)
			{
				RangeIfGainAutoArray[i].Value = (bool)RangeIfGainAuto[i];
			}
			Adjust();
		}

		public override void Adjust() 
		{
            bool[] RangeIfGainAutoBoolArray = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                RangeIfGainAutoBoolArray[i] = RangeIfGainAutoArray[i].Value;
            }

			RangeIfGainAutoList.Value = new ListValue((Array)RangeIfGainAutoBoolArray);
		}

		private IListParameter RangeIfGainAutoList
		{
			get
			{
				return (IListParameter)ExternalObject;
			}
		}

		private IBooleanParameterArray RangeIfGainAutoArray
		{
			get
			{
				return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainAutoArray);
			}
		}
	}
}
