using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Acq Active CooperationType 
    /// </summary>
    internal class AcqActiveCooperationTypeDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcqActiveCooperationTypeDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public AcqActiveCooperationTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Cooperation type"), data.SafeGet<IParameterArray>("List Seq Acq Cooperation Type"), data, typeof(AcqCooperationTypeDepInfo))
        { }
    }
}
