/*
 * Wraps a boolean dirty-flag parameter, passed in directly rather than looked up in a dictionary,
 * as a dependency node.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class DirtyFlagDepInfo : DataObjDepInfo
    {
        public DirtyFlagDepInfo(IBooleanParameter dirtyFlag)
            : base(dirtyFlag)
        {
        }
    }
}
