namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Sequencer Input Mode
    /// </summary>
    internal class SequencerInputModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SequencerInputModeDepInfo"/> class.
        /// </summary>
        /// <param name="data">The Data dictionary.</param>
        public SequencerInputModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("Sequencer Input Mode"), data)
        { }
    }
}
