/*
 * Extends the GPSA marker-trace dependency node so that, besides the base superior types, it also
 * depends on ActiveWindowNameDepInfo, which is placed first in the combined list.
 */
using System;
using System.Linq;
using BriroDor.GPSA.Deps;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Rtsa
{
    public class MarkerTraceDepInfo : BriroDor.GPSA.Deps.MarkerTraceDepInfo
    {
        #region - Private members -
        protected static Type[] s_addSups = new Type[] { typeof(ActiveWindowNameDepInfo) }; 
        #endregion

        public MarkerTraceDepInfo(IDataDictionary info)
            : base(info, s_addSups.Concat(BriroDor.GPSA.Deps.MarkerTraceDepInfo.s_sups))
        {
        }
    }
}
