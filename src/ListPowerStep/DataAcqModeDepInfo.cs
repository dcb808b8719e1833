/*
 * Wraps the "DataAcqMode" enum as a dependency node with no superiors; both the dirty-marker and
 * restart dependency infos list it.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class DataAcqModeDepInfo : DRCL.DataObjDepInfo
    {
        public DataAcqModeDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IEnumParameter>("DataAcqMode"),
            data)
        {
        }
    }
}
