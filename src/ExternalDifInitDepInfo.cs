using BriroDor.Measurements.VSA;
namespace BriroDor.Measurements
{
    using global::Common.DR;
    using BriroDor.InstInterfaces;

    /// <summary>
    /// Defines a dependency  for Init state of External DIF
    /// on the <see cref="IDataDictionary"/>.
    /// </summary>
    public class ExternalDifInitDepInfo : PureSuperiorDepInfo
    {
        /// <summary>
        /// Constructs a new <see cref="ExternalDifInitDepInfo"/> object from specified
        /// <paramref name="data"/> dictionary.
        /// </summary>
        /// <param name="data">The data dictionary containing data objects.</param>
        public ExternalDifInitDepInfo(IDataDictionary data)
            : base(data, "ExternalDif_Init", typeof(ExternalDifInitDepInfo).Name)
        {
        }
    }
}
