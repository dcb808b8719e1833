using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Active Multiport Adapter Input Port
    /// </summary>
    class AcqActiveMPAdapterInputPortDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqActiveMPAdapterInputPortDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AcqActiveMPAdapterInputPortDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Multiport Adapter Input Port"), data.SafeGet<IParameterArray>("List Seq Acq Multiport Adapter Input Port"), data, typeof(AcqMPAdapterInputPortDepInfo))
        { }
    }
}
