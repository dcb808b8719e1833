using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Acq Multiport Adapter Preamp
    /// </summary>
    internal class AcqMPAdapterPreampDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqMPAdapterPreampDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AcqMPAdapterPreampDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Multiport Adapter Preamp"), data.SafeGet<IParameter>("List Seq Active Multiport Adapter Preamp"), data, typeof(AcqActiveMPAdapterPreampDepInfo))
        { }
    }
}
