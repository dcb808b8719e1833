/*
 * Writes the MUI offset state flag into one slot of the per-device SetupDiffSpecState list. It is
 * the counterpart of DepInfoDiffSpectralFlatnessOffsetStateMUI, which is this class's dependency
 * type and reads the same slot back. The rest of the device's row is copied unchanged into a new
 * bool array, and that array replaces the stored list.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506: AvoidExcessiveClassCoupling", Justification="This class depends on lots of other classes because it's a utility class used for overall maintainability.")]
	public class DepInfoDiffSpectralFlatnessOffsetStateSCPI : DR.ParameterArrayDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetStateSCPI(IDataDictionary dic)
			: base(dic.SafeGet<Keysight.SA.Data.IListParameterArray>("SetupDiffSpecState"), dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessOffsetStateMUI) })
        {
        }

		public override void Adjust()
		{
			// With no instigator, the stored list stays as it is.
			if (null != _dependencyResolver.Instigator)
			{
				int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
				int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

				var stateParameterArray = _data.SafeGet<IListParameterArray>("SetupDiffSpecState");

				var stateParamForDevice = stateParameterArray[deviceIndex];
				var muiStateParameter = _data.SafeGet<IBooleanParameter>("MuiDiffOffsetState");

				// create a copy of the array so we can update a single element
				var muiValueChecking = new bool[stateParamForDevice.Value.Length];
				stateParamForDevice.Value.CopyTo(muiValueChecking, 0);
				// For example, row {true, false, true} with muiIndex 1 and the MUI on gives {true,
				// true, true}; an index past the row end throws IndexOutOfRangeException.
				muiValueChecking[muiIndex] = muiStateParameter.Value;

				// update the state array for the device
				stateParameterArray[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(muiValueChecking);
			}
		}
    }
}
