/*
 * Wraps a caller-supplied measurement interval integer parameter as a dependency node, without a
 * dictionary.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
	public class MeasIntervalDepInfo : DataObjDepInfo
	{
	    public MeasIntervalDepInfo(IIntParameter measInterval) : base(measInterval){}
	}
}
