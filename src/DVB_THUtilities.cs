/*
 * Registers six dependency-info objects with the given resolver, five built from the data
 * dictionary and one restart entry built from the measurement. The class holds no state, and its
 * constructor does nothing.
 */
using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Application;
using Common.DR;
using BriroDor.Types;
using Keysight.NativeMemory.Arrays;

namespace BriroDor.Measurements
{
	public class DVB_THUtilities
	{
		public DVB_THUtilities()
		{
		}
		
		public static void AddDependencyInfo(DependencyResolver resolver, IDataDictionary data,	IMeasurement meas)
		{
			resolver.Add(new RadioBWDepInfo(data));
			resolver.Add(new DVBCenterFreqDepInfo(data));
			resolver.Add(new CFStepStateDepInfo(data));
			resolver.Add(new DVBTHCFStepDepInfo(data));
			resolver.Add(new DVBRestartDepInfo(meas));
			resolver.Add(new RadioStdDepInfo(data));
		}
	}
}
