/*
 * Registers "SweepTimeArray" as an array dependency. CaptureTimeDepInfo names it as a superior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	public class ListSweepTimeDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public ListSweepTimeDepInfo(IDataDictionary data)
               : base(data.SafeGet<IParameterArray>("SweepTimeArray"), data)
        {
            
		}
    }
}
