namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Info for List Seq Mech Atten
    /// </summary> 
    internal class SeqMechAttenDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SeqMechAttenDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public SeqMechAttenDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("List Seq Mech Atten"), data)
        { }
    }
}
