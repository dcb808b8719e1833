namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using BriroDor.Types;
    using BriroDor.Utils;

    /// <summary>
    /// Dependency Info for Auto Set RF Levels
    /// </summary> 
    internal class AutoSetRfLevelsDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoSetRfLevelsDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AutoSetRfLevelsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Auto Set RF Levels"), data)
        { }
    }
}
