/*
 * Wraps a boolean dirty-flag parameter as a data-object dependency node and adds nothing to the
 * base.
 */
using BriroDor.Application;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class DirtyFlagDepInfo : DataObjDepInfo
    {
        public DirtyFlagDepInfo(IBooleanParameter dirtyFlag)
            : base(dirtyFlag)
        {
        }
    }
}
