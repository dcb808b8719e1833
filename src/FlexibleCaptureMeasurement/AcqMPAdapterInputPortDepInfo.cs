using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Acq Multiport Adapter Input Port
    /// </summary>
    internal class AcqMPAdapterInputPortDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqMPAdapterInputPortDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AcqMPAdapterInputPortDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Multiport Adapter Input Port"), data.SafeGet<IParameter>("List Seq Active Multiport Adapter Input Port"), data, typeof(AcqActiveMPAdapterInputPortDepInfo))
        { }
    }
}
