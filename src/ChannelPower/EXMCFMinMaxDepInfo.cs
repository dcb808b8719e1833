namespace BriroDor.Measurements.ChannelPower
{
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// This is the business logic for EXM center frequency limits for CHP.
    /// </summary>
    internal class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the EXMCFMinMaxDepInfo class
        /// </summary>
        /// <param name="dic">Data dictionary.</param>
        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        /// <summary>
        /// Call back when CurrentCFMin/CurrentCFMax has been adjusted
        /// </summary>
        /// <param name="clipMin">the min EXM center frequency</param>
        /// <param name="clipMax">the max EXM center frequency</param>
        /// <param name="isNeedToUpdateCfValue">whether check update EXM center freqeuncy value or not</param>
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter currentCF = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter centerFreqM1 = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter freqofsetParam = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IEnumParameter baseBandParam = _dic.SafeGet<IEnumParameter>("Input Port");
            ActiveDatabase ActiveDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double clipHWMin = (double)ActiveDB["ExmCfHwMin"];
            double clipHWMax = (double)ActiveDB["ExmCfHwMax"];

            // need to reset
            double defaultCurrentCF = (clipHWMin + clipHWMax) / 2.0;

            // limit EXM measurements to leave space for DC BLocks
            clipMax = clipMax - 5;
            clipMin = clipMin + 5;

            currentCF.Refresh();
            // Only the external-input entry of the CF set is changed here; other inputs keep their
            // own limits.
            IFrequencyParameter baseBandCurrentCF = (IFrequencyParameter)currentCF.GetParameter(SignalInput.External3RFIn);

            // After the 5 Hz margins a narrow range could invert; collapsing it onto clipMin keeps
            // min <= max.
            if (clipMax <= clipMin)
            {
                clipMax = clipMin;
            }

            FreqAdjUtilities.SafeSetMinMaxValue(baseBandCurrentCF, clipMin, clipMax);

            baseBandCurrentCF.DefaultValue = defaultCurrentCF;

            // When asked, CF is reset to the midpoint default instead of keeping the old value.
            if (isNeedToUpdateCfValue)
            {
                baseBandCurrentCF.Value = baseBandCurrentCF.DefaultValue;
            }

            // Center Frequency follows the UI value only while the external input is selected, and
            // here no offset is subtracted because the offset is cleared for that input.
            if (baseBandParam.Value.Equals(SignalInput.External3RFIn))
            {
                centerFreqM1.DefaultValue = currentCF.DefaultValue;
                centerFreqM1.Value = currentCF.Value;
            }
        }
    }
}
