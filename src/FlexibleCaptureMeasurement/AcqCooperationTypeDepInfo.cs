using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Acq CooperationType
    /// </summary>
    internal class AcqCooperationTypeDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqCooperationTypeDepInfo"/> class.
        /// </summary>
        /// <param name="data">The Data dictionary.</param>
        public AcqCooperationTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Cooperation Type"), data.SafeGet<IParameter>("List Seq Active Cooperation type"), data, typeof(AcqActiveCooperationTypeDepInfo))
        { }
    }
}
