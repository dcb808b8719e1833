/*
 * Feeds the MSR carrier configuration's upper and lower active carrier indexes to the base
 * AcpMacUtil through its two overrides.
 */
using BriroDor.Measurements.Msr;

namespace BriroDor.Measurements.Acpr
{
    internal class MsrAcpMacUtil : AcpMacUtil
    { 
        protected override int GetUpperActiveCarrierIndex()
        {
            return MsrEntireCarrierInfo.UpperActiveCarrierIndex;
        }
        protected override int GetLowerActiveCarrierIndex()
        {
            return MsrEntireCarrierInfo.LowerActiveCarrierIndex;
        }
    }
}
