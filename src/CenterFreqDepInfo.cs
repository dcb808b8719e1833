/*
 * Dependency info for a frequency parameter, passed straight to the base.
 */
using Common.DR;
using Common;
using BriroDor.Data;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public partial class CenterFreqDepInfo : DataObjDepInfo
	{
		public CenterFreqDepInfo(IFrequencyParameter cf) : base(cf)
		{
		}
	}
}
