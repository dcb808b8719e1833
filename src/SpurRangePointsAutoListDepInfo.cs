/*
 * Mirrors the per-range points mode flags between a list parameter and the boolean array that the
 * per-range points objects read. FirstChange copies each incoming list entry into the array and
 * then calls Adjust. Adjust rebuilds a list of c_NumberOfRanges booleans from the array, so any
 * array entry the list did not reach is carried back out unchanged. The superiors are the
 * per-range points auto objects, named by index.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Measurements.SpuriousEmission;
using UserInterfaceApi = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements 
{
	public class SpurRangePointsAutoListDepInfo : DataObjDepInfo
	{
		public SpurRangePointsAutoListDepInfo (IDataDictionary dataDictionary)
			: base (GetRangePointsModeList(dataDictionary), BuildSuperiorsList())
		{ 			 
			// initialize inherited Data property
			_data = dataDictionary; 
		}

		private static IListParameter GetRangePointsModeList(IDataDictionary dataDictionary)
		{
			return dataDictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangePointsModeList);
		}

		/// <summary>
		/// Builds one name per range; with three ranges it gives "RangePointsAutoDepInfo_0" through
		/// "RangePointsAutoDepInfo_2". These strings must match the ones from
		/// SpurRangePointsAutoDepInfo.BuildName.
		/// </summary>
		private static string[] BuildSuperiorsList()
		{
			List<string> DepInfoArray = new List<string>();

			for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
			{
				DepInfoArray.Add("RangePointsAutoDepInfo_" + i.ToString());
			}
			return DepInfoArray.ToArray();
		}

		public override void FirstChange()
		{
			ListValue RangePointsAuto = RangePointsModeList.Value;
			for (int i = 0; i < RangePointsAuto.Length; ++i)
			{
				// Unlike the IF gain state list, this write changes no other flag.
				RangePointsModeArray[i].Value = (bool)RangePointsAuto[i];
			}
			Adjust();
		}

		public override void Adjust() 
		{
            bool[] RangePointsAutoBoolArray = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                RangePointsAutoBoolArray[i] = RangePointsModeArray[i].Value;
            }

            RangePointsModeList.Value = new ListValue((Array)RangePointsAutoBoolArray);
		}

		private IListParameter RangePointsModeList
		{
			get
			{
				return ((IListParameter)ExternalObject); 
			}
		}

		// the array of Booelans for the individual ranges
		private IBooleanParameterArray RangePointsModeArray
		{
			get 
			{      
                return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangePointsModeArray);
			}
		}
	}
} 
