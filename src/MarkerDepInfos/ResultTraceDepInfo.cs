/*
 * Registers a result trace parameter array as a dependency node, passing no data dictionary and no
 * superior types.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.MarkerDepInfos
{
	public class ResultTraceDepInfo : ParameterArrayDepInfo
	{
		public ResultTraceDepInfo(IListParameterArray resultTrace)
			: base(resultTrace, (IDataDictionary)null, (Type[])null)
		{}
	}
}
