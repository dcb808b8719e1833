/*
 * Runs the GPSA trace update adjustment and then sets element 6 of the trace update array. Element
 * 6 is true when PVT applies (a PVT view outside a user view, or the PVT result on inside one) and
 * false otherwise. The superior list is these three names followed by the base list.
 */
using System.Linq;

using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;

using DR = Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    public class TraceUpdateDepInfo : GPSA.Deps.TraceUpdateDepInfo
    {
        protected static string[] s_addSups = new string[] { 
                                                                                    typeof(RtsaViewMenuDepInfo).Name,
                                                                                    "WpfSimpleViewSwitchDepInfo",
                                                                                    "PvtResultState"
                                                                                 };

        public TraceUpdateDepInfo(IDataDictionary info)
            : base(info, s_addSups.Concat<string>(GPSA.Deps.TraceUpdateDepInfo.s_sups).ToArray<string>())
        { }

        public override void Adjust()
        {
            base.Adjust();

            bool userView = ViewUtil.IsUserView();

            bool availableNow = ((RtsaCommon.IsPvtView(_data) && !userView) ||
                                 (userView && RtsaCommon.IsPvtResultOn(_data))) ? true : false;

            // This element is overwritten on every Adjust, replacing whatever value the base
            // adjustment left in it.
            _traceUpdate[6].Value = availableNow;               
        }
    }
}
