namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Info for Auto Set RF Levels Rules
    /// </summary> 
    internal class AutoSetRfLevelRulesDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoSetRfLevelRulesDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AutoSetRfLevelRulesDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Auto Set Rf Level Rules"), data)
        { }
    }
}
