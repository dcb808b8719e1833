/*
 * Declares three dependency-info wrappers, each looking up one parameter by key (threshold type,
 * current maximum power, threshold level) and passing it to DataObjDepInfo cast to IParameter.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa;
using Agilent.SAPhysics;
using BriroDor.Dsp;
using BriroDor.Data;
using Keysight.SA.Data;
using static BriroDor.MAC.PvT1xev;

namespace BriroDor.Measurements.PvT1xev
{
    public class ThresholdTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ThresholdTypeDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("PvT_ThresholdType") )
        {
        }
    }

    public class CurrentMaxPointDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Unlike the other two, this looks up an amplitude parameter, under a key with the
        /// upper-case PVT_ prefix.
        /// </summary>
        public CurrentMaxPointDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IAmplitudeParameter>("PVT_CurrentMaxPwr"))
        {
        }
    }

    public class ThresholdLvlDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ThresholdLvlDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IDoubleParameter>("PvT_ThresholdLvl"))
        {
        }
    }
}
