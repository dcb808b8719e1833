/*
 * Steps the selected flatness marker's X value for RPG input by one unit per call. The constructor
 * looks up the marker parameter arrays in the data dictionary once. GetNextValue then writes the
 * stepped value into the selected marker's entry in the marker X value array and also returns that
 * value.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.SpectralFlatness
{
        [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatMarkerXRpgProvider : INumericStepProvider
    {
        IDataDictionary m_data;
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTypeArray;
        IIntParameterArray m_relativeToArray;
        IDoubleParameterArray m_markerXValue;
        IDoubleParameterArray m_markerAbsXArray;
        IDoubleParameterArray m_markerXPos;
        public SpectralFlatMarkerXRpgProvider(IDataDictionary dd)
        {
            m_data = dd;
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerXValue = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXValue);
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXPos = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
         }

        /// <summary>
        /// The selected marker is 1-based, so its array index is the value minus one. Only the sign
        /// of stepCount counts, and zero steps down. Example: marker 3, currentValue 100, stepCount
        /// 5 sets element 2 to 101 and returns 101.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            int currentmarker = m_selectedMarker.Value;
            int relative = m_relativeToArray[currentmarker - 1].Value;
            MarkerType type = (MarkerType)m_markerTypeArray[currentmarker-1].Value;
            if (stepCount > 0)
                return m_markerXValue[currentmarker-1].Value = (double)currentValue + 1;
            else
                return m_markerXValue[currentmarker - 1].Value= (double)currentValue - 1;
        }
 }
}
