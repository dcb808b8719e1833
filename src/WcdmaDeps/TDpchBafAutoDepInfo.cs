/*
 * Binds the TDpch auto flag to TDpchBafDepInfo, whose instigated changes clear it.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class TDpchBafAutoDepInfo : BafParameterAutoDepInfo
    {
        public TDpchBafAutoDepInfo(IBooleanParameter isAuto, IIntParameter tDpch) : base(isAuto, typeof(TDpchBafDepInfo))
        { 
        }
    }
}
