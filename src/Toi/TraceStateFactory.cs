/*
 * Keeps the inherited trace-type parameter but disables its Average and MinHold members through
 * their EnumMemberInfo, so those two trace types cannot be chosen for TOI.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    public class TraceStateFactory : TraceStateAuto 
    {
        public TraceStateFactory(IDataDictionary state)
			: base(state)
		{
			EnumMemberInfo traceAveragingInfo = _TraceType.GetEnumMemberInfo( TraceType.Average );
			traceAveragingInfo.Enabled = false;

			EnumMemberInfo traceMinHoldInfo = _TraceType.GetEnumMemberInfo( TraceType.MinHold );
			traceMinHoldInfo.Enabled = false;
        }
    }
}
