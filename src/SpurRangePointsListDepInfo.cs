/*
 * Mirrors the per-range point counts between a list parameter and the integer array. Writing the
 * list runs FirstChange, which stores each count and switches that range's points mode to false,
 * so SpurRangePointsDepInfo.Adjust stops recomputing the count. FirstChange then calls Adjust to
 * rebuild the full list from the array. The superiors are the per-range points objects, named by
 * index.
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
	public class SpurRangePointsListDepInfo : DataObjDepInfo
	{
		public SpurRangePointsListDepInfo (IDataDictionary dataDictionary)
			: base (GetRangePointsList(dataDictionary), BuildSuperiorsList())
		{ 			 
			// initialize inherited Data property
			_data = dataDictionary; 
		}

		private static IListParameter GetRangePointsList(IDataDictionary dataDictionary)
		{
			return dataDictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangePointsList);
		}

		private static string[] BuildSuperiorsList()
		{
			List<string> DepInfoArray = new List<string>();
			for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
			{
				DepInfoArray.Add("RangePointsDepInfo_" + i.ToString());
			}
			return DepInfoArray.ToArray();
		}

        public override void FirstChange() 
        {
            ListValue ListValue = RangePointsList.Value;
            for (int i=0; i<ListValue.Length; ++i)
            {
                RangePointsArray[i].Value = (int)ListValue[i];
                // Without this line, a range with auto points on would have the written count
                // replaced on its next adjust by (stop - start) / (rbw / 2). For example, a 1 MHz
                // span at 10 kHz RBW gives 200 points.
                RangePointsModeArray[i].Value = false;
            }
            Adjust();
        }
		public override void Adjust() 
		{
            // Counts missing from a short incoming list are taken from the array, so the written
            // list always has c_NumberOfRanges entries.
            int[] RangePointsIntArray = new int[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                RangePointsIntArray[i] = RangePointsArray[i].Value;
            }

            RangePointsList.Value = new ListValue((Array)RangePointsIntArray);
		}

		private IListParameter RangePointsList
		{
			get
			{      
                return ((IListParameter)ExternalObject); 
			}
		}

        // the array of Ints for the individual ranges
        private IIntParameterArray RangePointsArray
        {
            get
            {
                 return _data.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangePointsArray);
            }
        }

        // the array of Booleans for the individual ranges
        private IBooleanParameterArray RangePointsModeArray
        {
            get
            {
                return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangePointsModeArray);
            }
        }
	}
} 
