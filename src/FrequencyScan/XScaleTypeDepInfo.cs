/*
 * Wraps the scale-type parameter as a dependency node with no superiors;
 * DispTraceDecimationDepInfo checks whether it was visited to decide on re-decimation.
 */
using System;

using C = Common.DR;
using D = Keysight.SA.Data;
using IO = BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;

namespace BriroDor.Measurements.FrequencyScan
{
	public class XScaleTypeDepInfo : DataObjDepInfo
	{

        private FreqScanMeasurement _fscMeas;
		#region Constructors
		public XScaleTypeDepInfo(IO.IDataDictionary dict, IMeasurement meas)
			: base(dict[EMINameStrings.ScaleType], dict, new Type[] {})		
		{
            this._fscMeas = (FreqScanMeasurement)meas;
        }
        #endregion

    }
}
