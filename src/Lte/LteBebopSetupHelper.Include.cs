using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte
{
    public partial class LteBebopSetupHelper
    {
        /// <summary>
        /// True when the Include/Exclude setting stored under the key is Include.
        /// </summary>
        public static bool ConvLteIncludeToBool(IDataDictionary data, string key)
        {
            return (LteInclude)data.SafeGet<IEnumParameter>(key).Value == LteInclude.Include;
        }
    }
}
