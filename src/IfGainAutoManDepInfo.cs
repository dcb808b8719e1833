/*
 * Wraps the IF gain auto flag as a node so IfGainStateDepInfo can name this type as a superior.
 */
using Common;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    using Keysight.SA.Data;

    public class IfGainAutoManDepInfo : DataObjDepInfo
    {
        public IfGainAutoManDepInfo(IBooleanParameter ifGainAutoMan)
            : base(ifGainAutoMan)
        {
        }
    }
}
