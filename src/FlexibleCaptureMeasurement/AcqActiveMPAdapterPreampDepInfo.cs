using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Acq Active Multiport Adapter Preamp
    /// </summary>
    internal class AcqActiveMPAdapterPreampDepInfo : AcqActiveParameterDepInfoBase 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqActiveMPAdapterPreampDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AcqActiveMPAdapterPreampDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Multiport Adapter Preamp"), data.SafeGet<IParameterArray>("List Seq Acq Multiport Adapter Preamp"), data, typeof(AcqMPAdapterPreampDepInfo))
        { }
    }
}
