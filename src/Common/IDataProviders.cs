namespace BriroDor.Measurements.Common
{
    /// <summary>
    /// A location to access the various UiDataProviders.
    /// </summary>
    public interface IDataProviders
    {
        /// <summary>
        /// The active CC data provider.
        /// </summary>
        InstInterfaces.IUiDataProvider<InstInterfaces.IDataDictionary> ActiveCcDataProvider { get; }
    }
}
