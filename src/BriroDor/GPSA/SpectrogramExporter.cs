using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Serialize;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Export the spectrogram results.
    /// </summary>
    public class SpectrogramExporter : SpectrogramExporterBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="metaData"></param>
        public SpectrogramExporter(GpsaTraceMetaData metaData) :
            base(metaData)
        {
        }

        /// <summary>
        /// PreExport lets the derived class make sure that it needs to export at all, using the current settings.
        /// </summary>
        /// <returns></returns>
        protected override bool PreExport()
        {
            // Spectrogram export runs only while the spectrogram result state is on; all the
            // writing itself is done in the base class.
            bool preExport;   

            IBooleanParameter spectrogramResultParam = DataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");
            preExport = spectrogramResultParam.Value;

            return preExport;
        }

    }
}
