using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Holds helpers that clear the measurement and calibration ENR tables.
    /// </summary>
    public class ENRTableScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        private NoiseFigureMeasurement m_Meas;
        public ENRTableScpiGenerator(BriroDor.InstInterfaces.IDataDictionary dic, NoiseFigureMeasurement theMeas)
            : base(dic)
        {
            m_Meas = theMeas;
        }

        

        /// <summary>
        /// Values and frequencies are cleared together so the table's two lists stay the same
        /// length.
        /// </summary>
        private void DeleteMeasENRData()
        {
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.MeasENRValues));
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies));
        }
        private void DeleteCalENRData()
        {
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.CalENRValues));
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.CalENRFrequencies));
        }


    }
}
