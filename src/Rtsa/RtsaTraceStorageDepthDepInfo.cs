/*
 * Sets the trace storage depth from the platform database. It uses "PvtStorageSize" when PVT
 * applies (a PVT view outside a user view, or the PVT result on inside one) and "ArrayMaxStorage"
 * otherwise. Nothing changes when no platform database is present.
 */
using System.Collections;

using BriroDor.Utils;
using Keysight.SA.Data;

using DR = Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.GPSA.Deps;
using BriroDor.GPSA;
using BriroDor.Vsa;
using BriroDor.Types;

namespace BriroDor.Measurements.Rtsa
{
    public class RtsaTraceStorageDepthDepInfo : BaseTraceStorageDepthDepInfo
    {
        private static string[] m_superiors = new string[] { "RtsaViewMenuDepInfo",
                                                             "PvtResultState" };

        public RtsaTraceStorageDepthDepInfo(IDataDictionary data, string[] superiors)
            : base(data, DR.DependencyInfo.GenerateMergedSuperiors<string>(m_superiors, superiors))
        { }

        public override void Adjust()
        {
            Hashtable pdb = _data.SafeGet("PlatformDatabase") as Hashtable;

            if (pdb != null)
            {
                bool userView = ViewUtil.IsUserView();

                if ((RtsaCommon.IsPvtView(_data) && !userView) || 
                    (userView && RtsaCommon.IsPvtResultOn(_data)))
                {
                    _storageDepth.Value = (int)pdb["PvtStorageSize"];
                }
                else
                {
                    _storageDepth.Value = (int)pdb["ArrayMaxStorage"];
                }

                // The default is made to match the chosen depth, so it follows every switch
                // between the PVT and regular sizes.
                _storageDepth.DefaultValue = _storageDepth.Value;
            }
        }
    }
}
