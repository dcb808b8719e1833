/*
 * Turns a marker step request into the next frequency from the display frequency list, so a
 * stepped marker lands on a listed point. The list is copied into a cached array when it changes.
 * Each step reads the selected marker's type, list position and reference marker from shared
 * parameter arrays, indexed by marker number minus one.
 */
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Linq;
using System.ComponentModel;
namespace BriroDor.Measurements.NoiseFigure
{
    //This class defined here to solve the marker physical region move problem.
    [DesignerCategory("")]
    internal class NoiseFigureMarkerPRGProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IListParameter m_displayFrequencyList;
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTypeArray;
        IIntParameterArray m_relativeToArray;
        IDoubleParameterArray m_markerAbsXArray;
        IDoubleParameterArray m_markerXIndex;
        /// <summary>
        /// Cached copy of the display frequency list. It stays null until a change event or the
        /// first GetNextValue call fills it.
        /// </summary>
        private double[] m_StepRule;
        public NoiseFigureMarkerPRGProvider(BriroDor.InstInterfaces.IDataDictionary dd)
        {
            m_displayFrequencyList = dd.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            m_markerTypeArray = dd.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_selectedMarker = dd.SafeGet<IIntParameter>("SelectedMarker");
            m_relativeToArray = dd.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerAbsXArray = dd.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXIndex = dd.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_displayFrequencyList.ValueChanged += new EventHandler(frequencyList_ValueChanged);
        }
        /// <summary>
        /// The step table is rebuilt when the list changes, and GetNextValue builds it on first use
        /// if no change has arrived yet.
        /// </summary>
        void frequencyList_ValueChanged(object sender, EventArgs e)
        {
            m_StepRule = (double[])(object)m_displayFrequencyList.Value.ToArray();
        }
        /// <summary>
        /// Only the sign of stepCount matters: any positive count moves one list entry up, and any
        /// negative count moves one entry down.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            int markerNumber = m_selectedMarker.Value;
            int relativeToMarker = m_relativeToArray[markerNumber - 1].Value;
            MarkerType markerType = (MarkerType)(object)m_markerTypeArray[markerNumber - 1].Value;
            double markerIndex = m_markerXIndex[markerNumber - 1].Value;
            int targetIndex;
            if (stepCount > 0)
            {
                // A negative position is read as the bitwise complement of a list index. For -3,
                // ~(-3) gives 2, so stepping up lands on entry 2 and stepping down lands on entry
                // 1.
                if (markerIndex < 0)
                {
                    targetIndex = ~((int)markerIndex);
                }
                else
                {
                    // A position of 2.4 steps up to entry 3, and an exact 2.0 also moves on to
                    // entry 3.
                    targetIndex = (int)Math.Floor(markerIndex) + 1;
                }
            }
            else if (stepCount < 0)
            {
                if (markerIndex < 0)
                {
                    targetIndex = ~((int)markerIndex) - 1;
                }
                else
                {
                    // A position of 2.4 steps down to entry 2, and an exact 2.0 steps down to
                    // entry 1.
                    targetIndex = (int)Math.Ceiling(markerIndex) - 1;
                }
            }
            else
            {
                targetIndex = (int)markerIndex;
            }
            // The table must exist before its length is checked below.
            if (m_StepRule == null)
            {
                frequencyList_ValueChanged(m_displayFrequencyList, EventArgs.Empty);
            }
            // Stepping past either end of the list leaves the marker where it is.
            if (targetIndex < 0 || targetIndex >= m_StepRule.Length)
            {
                return currentValue;
            }
            // Delta markers give X relative to their reference marker, so the reference's absolute
            // X is subtracted. The reference number is also one-based.
            if (markerType == MarkerType.Delta)
            {
                return (m_StepRule[targetIndex] - m_markerAbsXArray[relativeToMarker - 1].Value);
            }
            else
            {
                return m_StepRule[targetIndex];
            }
        }
    }
}
