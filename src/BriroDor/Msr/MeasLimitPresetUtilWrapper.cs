/*
 * Makes the static MeasLimitPresetUtil calls available through the IMeasLimitPresetUtilWrapper
 * interface, so callers can hold an instance rather than call the static class directly. Every
 * method passes its arguments unchanged to the static method of the same name and returns that
 * result as it is. The class keeps no state of its own, so its calls need no set order.
 */
namespace BriroDor.Msr
{
    using BriroDor.InstInterfaces;
    using System.Collections;

    public class MeasLimitPresetUtilWrapper : IMeasLimitPresetUtilWrapper
    {
        /// <summary>
        /// Any null handling or exception for modeDic comes from the static method, since nothing
        /// is checked here.
        /// </summary>
        public string GetAcpMaskFileName(IDataDictionary modeDic)
        {
            return MeasLimitPresetUtil.GetAcpMaskFileName(modeDic);
        }

        public string GetAcpMaskFileNameForInnerOffsets(IDataDictionary modeDic)
        {
            return MeasLimitPresetUtil.GetAcpMaskFileNameForInnerOffsets(modeDic);
        }

        public string GetSemMaskFileNameForOuterOffsets(IDataDictionary modeDic)
        {
            return MeasLimitPresetUtil.GetSemMaskFileNameForOuterOffsets(modeDic);
        }

        public string GetSemMaskFileNameForInnerOffsets(IDataDictionary modeDic)
        {
            return MeasLimitPresetUtil.GetSemMaskFileNameForInnerOffsets(modeDic);
        }

        public string GetSpurMaskFileName(IDataDictionary modeDic)
        {
            return MeasLimitPresetUtil.GetSpurMaskFileName(modeDic);
        }

        /// <summary>
        /// This and the next two methods return nothing, so whatever they do is done inside the
        /// static method they call.
        /// </summary>
        public void SpurTurnOffBc2OffsetRangesAbove1GHz(IDataDictionary modeDic)
        {
            MeasLimitPresetUtil.SpurTurnOffBc2OffsetRangesAbove1GHz(modeDic);
        }

        public void SpurAdjustRagnesToThe5thHarmonic(IDataDictionary modeDic)
        {
            MeasLimitPresetUtil.SpurAdjustRagnesToThe5thHarmonic(modeDic);
        }

        /// <summary>
        /// Both dictionaries are passed on in the order received, spurMeasDic first and then
        /// modeDic.
        /// </summary>
        public void SpurTurnOffRangesInDicWhoseStartIsAboveMaxFreq(IDictionary spurMeasDic, IDataDictionary modeDic)
        {
            MeasLimitPresetUtil.SpurTurnOffRangesInDicWhoseStartIsAboveMaxFreq(spurMeasDic, modeDic);
        }
    }
}
