/*
 * Holds a measurement object and a data dictionary as private state of this partial class.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionRadioStandardDefaultSettings
    {
        private SpuriousEmissionMeasurement m_measurement;
        private BriroDor.InstInterfaces.IDataDictionary m_data;
    }
}
