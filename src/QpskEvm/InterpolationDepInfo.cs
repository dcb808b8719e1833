/*
 * Wraps the interpolation boolean as a dependency node with no adjustment of its own.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
	public class InterpolationDepInfo : DataObjDepInfo
	{
		public InterpolationDepInfo (IBooleanParameter interpolation) 
			: base (interpolation) 
		{}
	}
}
