/*
 * Keeps the list form of the per-range IF gain states in step with the per-range state array. When
 * the list is written, FirstChange copies each entry into the array. Whenever an entry differs
 * from the current state, it first clears that range's auto flag. Adjust then rebuilds the list
 * from the array. The superiors are the per-range state objects, named by index in the same form
 * that SpurRangeIfGainStateDepInfo builds.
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
	public class SpurRangeIfGainStateListDepInfo : DataObjDepInfo
	{
		public SpurRangeIfGainStateListDepInfo(IDataDictionary dictionary) : base(dictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeIfGainStateList), BuildSuperiorsList())
		{
			// initialize inherited Data property
			_data = dictionary; 
		}

		private static string[] BuildSuperiorsList()
		{
			List<string> DepInfoArray = new List<string>();

			for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
			{
				DepInfoArray.Add("RangeIfGainStateDepInfo_" + i.ToString());
			}
			return DepInfoArray.ToArray();
		}

		public override void FirstChange()
		{
			ListValue RangeIfGainState = RangeIfGainStateList.Value;
			for (int i = 0; i < RangeIfGainState.Length; ++i)
			{
                // Since we are not using the Guard function because of the way Display range run, setting
                // RangeIfGainStateArray directly without the guard may cause an unexpected Auto off.
                if (RangeIfGainStateArray[i].Value != (bool)RangeIfGainState[i])          
                {
                    RangeIfGainAutoArray[i].Value = false; // turn off Auto if state is changing 
                }
				RangeIfGainStateArray[i].Value = (bool)RangeIfGainState[i]; // set new state 
			}
			Adjust();
		}

		public override void Adjust() 
		{
            // The array is always sized to c_NumberOfRanges, whatever length the incoming list
            // had, so the list written back covers every range.
            bool[] RangeIfGainStateBoolArray = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                RangeIfGainStateBoolArray[i] = RangeIfGainStateArray[i].Value;
            }

			RangeIfGainStateList.Value = new ListValue((Array)RangeIfGainStateBoolArray);
		}

		private IListParameter RangeIfGainStateList
		{
			get
			{
				return (IListParameter) ExternalObject;
			}
		}

		private IBooleanParameterArray RangeIfGainStateArray
		{
			get
			{
                return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainStateArray);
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
