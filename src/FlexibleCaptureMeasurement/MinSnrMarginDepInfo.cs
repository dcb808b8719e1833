namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using BriroDor.Types;

    /// <summary>
    /// Dependency Information  for Min Snr Margin State
    /// </summary>
    internal class MinSnrMarginDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Registers the Min SNR Margin parameter with the base rule. It has no rule of its own.
        /// </summary>
        public MinSnrMarginDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Min SNR Margin"), data)
        { }
    }
}
