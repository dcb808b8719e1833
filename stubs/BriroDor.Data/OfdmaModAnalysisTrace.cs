// Stand-in for the host platform's data model: OfdmaModAnalysisTrace (BriroDor.Data).
namespace BriroDor.Data
{
    public enum OfdmaModAnalysisTrace
    {
        m_PreFftMask,
        m_SpecFlatnessDifferenceTrace,
        m_SpecFlatnessTrace,
        m_OfdmaModMarkerTable,
        m_MapViewYAxis,
        m_Iqdata,
        m_WaveformTrace,
        m_SpectrumTrace,
    }
}
