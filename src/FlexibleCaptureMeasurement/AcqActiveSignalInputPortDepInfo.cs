using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Active Signal Input Port
    /// </summary>
    class AcqActiveSignalInputPortDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqActiveSignalInputPortDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AcqActiveSignalInputPortDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Signal Input Port"), data.SafeGet<IParameterArray>("List Seq Acq Signal Input Port"), data, typeof(AcqSignalInputPortDepInfo))
        { }
    }
}
