using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Acq Signal Input Port
    /// </summary>
    internal class AcqSignalInputPortDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqSignalInputPortDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AcqSignalInputPortDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Signal Input Port"), data.SafeGet<IParameter>("List Seq Active Signal Input Port"), data, typeof(AcqActiveSignalInputPortDepInfo))
        { }
    }
}
