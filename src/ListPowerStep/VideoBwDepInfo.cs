/*
 * Registers "Video Bandwidth" as a dependency, with no superiors or added behavior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class VideoBwDepInfo : global::Common.DR.DataObjDepInfo
    {
        public VideoBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Video Bandwidth"), data )
        {

		}

    }
}
