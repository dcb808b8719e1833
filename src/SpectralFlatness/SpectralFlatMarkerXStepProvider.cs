/*
 * Steps the selected flatness marker's X value by one unit per call for step-key input. It
 * resolves its arrays through NameStrings keys at construction. GetNextValue writes the stepped
 * value into the selected marker's X value entry rather than passing it back to the caller.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.SpectralFlatness
{
        [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatMarkerXStepProvider : INumericStepProvider
    {
        IDataDictionary m_data;
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTypeArray;
        IIntParameterArray m_relativeToArray;
        IDoubleParameterArray m_markerXValue;
        IDoubleParameterArray m_markerAbsXArray;
        IDoubleParameterArray m_markerXIndex;
        public SpectralFlatMarkerXStepProvider(IDataDictionary dd)
        {
            m_data = dd;
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStrings.MarkerType);
            m_selectedMarker = m_data.SafeGet<IIntParameter>(NameStrings.MarkerSelected);
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>(NameStrings.MarkerRelativeTo);
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXValueAbs);
            m_markerXIndex = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXPos);
            m_markerXValue = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXValue);
         }

        /// <summary>
        /// The marker index is the selected marker value minus one, and only the sign of stepCount
        /// counts. Example: marker 1, currentValue 5, stepCount -2 sets element 0 to 4.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            int currentmarker = m_selectedMarker.Value;
            int relative = m_relativeToArray[currentmarker - 1].Value;
            MarkerType type = (MarkerType)m_markerTypeArray[currentmarker-1].Value;
            if (stepCount > 0)
                m_markerXValue[currentmarker-1].Value = (double)currentValue + 1;
            else
                m_markerXValue[currentmarker-1].Value = (double)currentValue - 1;
            // The caller always receives 0 here; the new position exists only in the array entry
            // written above.
            return 0;
        }
 }
}
