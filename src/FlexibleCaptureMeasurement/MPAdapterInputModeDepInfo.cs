namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for MPAdapterInputMode
    /// </summary>
    internal class MPAdapterInputModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MPAdapterInputModeDepInfo"/> class.
        /// </summary>
        /// <param name="data">The Data dictionary.</param>   
        public MPAdapterInputModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("Multiport Adapter Input Mode"), data)
        { }
    }
}
