/*
 * Writes the marker table as CSV rows, one per marker index, for a fixed set of 12 markers. After
 * the base header, a column line is written; ExportData then builds each row from per-column
 * helpers that each read the indexed marker arrays from the data dictionary. Markers whose mode is
 * Off still get a row, filled with defaults such as "Off", "Frequency", 0 or "0". The function
 * unit column depends on the Y axis unit, this marker's band function and mode, and, for delta
 * markers, the band function of its reference marker.
 */
using System;
using Agilent.Physics;
using BriroDor.Measurements;
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Exporter for Markers.
    /// </summary>
    public class MarkerTableExporter : MeasResultExporter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="metaDataCollection"></param>
        public MarkerTableExporter(MeasMetaDataCollection metaDataCollection) : 
            base(metaDataCollection)
        {
        }

        /// <summary>
        /// PreExport lets the derived class make sure that it needs to export at all, using the current settings.
        /// </summary>
        /// <returns></returns>
        protected override bool PreExport()
        {
            // Export goes ahead only while the marker table result flag is set.
            IBooleanParameter markerResultParam = DataDictionary.SafeGet<IBooleanParameter>("MarkerTableResult");
            return markerResultParam.Value;
        }

        /// <summary>
        /// This function exports results data. Derived classes must override this function
        /// </summary>
        /// <param name="sw"></param>
        protected override void ExportDataHeader(StreamWriterEx sw)
        {
            base.ExportDataHeader(sw);

            // first write the column names
            string headerStr = "MKR,MODE,TRC,SCL,X,Y,FUNCTION,FUNCTION WIDTH,FUNCTION VALUE,FUNCTION UNIT";
            // This column order must match the ten values written for each row in ExportData.
            sw.WriteLine(headerStr);
        }

        /// <summary>
        /// Actually export the data to the table.
        /// Derived classes must override this function.
        /// </summary>
        /// <param name="sw"></param>
        protected override void ExportData(StreamWriterEx sw)
        {
            // Reads the same flag as PreExport, so this method writes no rows when it is false,
            // even if it is reached without PreExport being checked.
            IBooleanParameter markerResultParam = DataDictionary.SafeGet<IBooleanParameter>("MarkerTableResult");
            if (! markerResultParam.Value)
                return;

            // The row count is fixed, so every marker slot from 0 to 11 is written whatever its
            // state; the MKR column shows the 1-based number, 1 to 12.
            int numMarkers = 12;

            // loop for each data point
            for (int i = 0; i < numMarkers; i++)
            {
                string markerStr = ModeCell(i);
                string traceNumStr = ((IIntParameter) DataDictionary.SafeGet<IIntParameterArray>("MarkerTraceNum")[i]).Value.ToString();
                string scaleStr = ScaleCell(i);
                double xValue = XCell(i);
                string yValue = YCell(i);
                string funcStr = FuncCell(i);
                double funcWidthValue = FuncWidthCell(i);
                string funcValue = FuncValueCell(i);
                string funcUnitStr = FuncUnitCell(i);

                // Numeric X and width values use four-digit scientific notation; for example 1e9
                // becomes "1.0000E+009", and an Off marker's 0.0 becomes "0.0000E+000".
                sw.WriteLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                    (i + 1),                        // MKR
                    markerStr,                      // MODE
                    traceNumStr,                    // TRC
                    scaleStr,                       // SCL
                    string.Format("{0:E4}",xValue), // X
                    string.Format("{0:E2}",yValue), // Y
                    funcStr,                        // FUNCTION
                    string.Format("{0:E4}",funcWidthValue), // FUNCTION WIDTH
                    funcValue,                      // FUNCTION VALUE
                    funcUnitStr));                  // FUNCTION UNIT
            }
        }

        private string ModeCell(int mkrIndex)
        {
            string modStr;
            // The stored enum value is cast to MarkerMode, so the array at "MarkerMode" must hold
            // values of that enum.
            var markerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            switch (markerMode)
            {
                case MarkerMode.Normal:
                    modStr = "Normal";
                    break;
                case MarkerMode.Fixed:
                    modStr = "Fixed";
                    break;
                case MarkerMode.Delta:
                    int refNum = ((IIntParameter)DataDictionary.SafeGet<IIntParameterArray>("MarkerRef")[mkrIndex]).Value;
                    // A delta marker shows the marker it is measured against, so a delta marker
                    // whose MarkerRef is 2 gives "Delta2"; invariant culture keeps the digits free
                    // of locale formatting.
                    modStr = "Delta" + refNum.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                // Off and any value not listed above both give "Off".
                case MarkerMode.Off:
                default:
                    modStr = "Off";
                    break;
            }
            return modStr;
        }

        private string ScaleCell(int mkrIndex)
        {
            string scaleStr;
            var thisMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            var thisAbsRelSelect = (MarkerReadOutType)DataDictionary.SafeGet<IEnumParameterArray>("MarkerXReadOut")[mkrIndex].Value;
            // An Off marker always reports "Frequency", whatever its readout type is set to.
            if (thisMarkerMode == MarkerMode.Off)
            {
                scaleStr = "Frequency";
            }
            else
            {
                switch (thisAbsRelSelect)
                {
                    case MarkerReadOutType.Frequency:
                        scaleStr = "Frequency";
                        break;
                    case MarkerReadOutType.InverseTime:
                        scaleStr = "Inverse Time";
                        break;
                    case MarkerReadOutType.InverseFrequency:
                        scaleStr = "Inverse Frequency";
                        break;
                    case MarkerReadOutType.Time:
                        scaleStr = "Time";
                        break;
                    // Any readout type not listed above also falls back to "Frequency".
                    default:
                        // if we got this far, we must be in frequency
                        scaleStr = "Frequency";
                        break;
                }
            }
            return scaleStr;
        }

        private double XCell(int mkrIndex)
        {
            // get the system X value at whatever display scale we have.
            double xVal = DataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerXAnnot")[mkrIndex].Value;
            // An Off marker reports 0.0 instead of the value that was read.
            var thisMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            if (thisMarkerMode == MarkerMode.Off)
            {
                xVal = 0.0;
            }
            return xVal;
        }

        // so far the app is saying that every Y value is going to be dB regardless of the rational setting
        private string YCell(int mkrIndex)
        {
            var thisMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            string yFormattedValue = "0";
            if (thisMarkerMode != MarkerMode.Off)
            {
                yFormattedValue = DataDictionary.SafeGet<IMarkerYParameterArray>("MarkerTableY")[mkrIndex].FormattedValue;
                // Only the number is kept, so a formatted value such as "-23.45 dBm" gives
                // "-23.45"; Off markers report "0".
                yFormattedValue = ExtractFromFormattedValue(yFormattedValue, false);
            }
            return yFormattedValue;
        }

        private static string ExtractFromFormattedValue(string formattedValue, bool returnUnit)
        {
            string value = "";
            // The value and its unit are expected to be separated by a space; index 0 is the text
            // before the first space and index 1 the text after it.
            string[] valueAndUnit = formattedValue.Split(' ');
            if (returnUnit)
                value = valueAndUnit[1];
            else
                value = valueAndUnit[0];
            return value;
        }

        private string FuncCell(int mkrIndex)
        {
            string funStr = "Off";
            var thisBandFunctionMode = (BandFunctionMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[mkrIndex].Value;
            var thisMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            // The marker mode is checked as well as the function, so an Off marker shows "Off"
            // even if a band function is still selected.
            if (thisMarkerMode == MarkerMode.Off || thisBandFunctionMode == BandFunctionMode.Off)
            {
                funStr = "Off";
            }
            else if (thisBandFunctionMode == BandFunctionMode.Peak)
            {
                // Peak is written by its enum name alone; every other function gets a "Band "
                // prefix, so Power gives "Band Power".
                funStr = thisBandFunctionMode.ToString();
            }
            else
            {
                funStr = "Band " + thisBandFunctionMode.ToString();
            }
            return funStr;
        }

        private double FuncWidthCell(int mkrIndex)
        {
            // Get the width value
            double xWidthVal = DataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerWidthKey")[mkrIndex].Value;
            var thisMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            if (thisMarkerMode == MarkerMode.Off)
            {
                // As in XCell, an Off marker reports a width of 0.0.
                xWidthVal = 0.0;
            }
            return xWidthVal;
        }

        private string FuncValueCell(int mkrIndex)
        {
            //if function off return empty
            var thisBandFunctionMode = (BandFunctionMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[mkrIndex].Value;
            var thisMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            string funcValue = "0";
            // The value is taken only when both the marker and its function are on; otherwise "0"
            // is written.
            if (thisMarkerMode != MarkerMode.Off && thisBandFunctionMode != BandFunctionMode.Off)
            {
                funcValue = DataDictionary.SafeGet<IMarkerYParameterArray>("MarkerY")[mkrIndex].FormattedValue;
                funcValue = ExtractFromFormattedValue(funcValue, false);
            }
            return funcValue;
        }

        private string FuncUnitCell(int mkrIndex)
        {
            string unitString = "None";
            var reportUnit = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit").Value;
            var bandFunction = (BandFunctionMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[mkrIndex].Value;
            // MarkerRef holds a 1-based marker number, so 1 is subtracted to index the arrays; the
            // reference marker's function is read so delta units can be built from both markers.
            var referencePos = ((IIntParameter)DataDictionary.SafeGet<IIntParameterArray>("MarkerRef")[mkrIndex]).Value - 1;
            var refBandFunction = (BandFunctionMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[referencePos].Value;
            var thisMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            var refMarkerMode = (MarkerMode)DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[referencePos].Value;
            // With no band function the unit is "None", and this check comes before the delta
            // check, so a delta marker with no function also gives "None".
            if (bandFunction == BandFunctionMode.Off)
            {
                unitString = "None";
            }
            else if (thisMarkerMode == MarkerMode.Delta)
            {
                // Delta markers get a ratio-style unit built from both functions and the Y unit;
                // for example a delta marker with a function other than Off or Power, measured
                // against a Power-function reference, on a dBm axis gives "dB/Hz".
                unitString = BandFunctionRelativeUnit(reportUnit, bandFunction, refBandFunction);
            }
            else if (bandFunction == BandFunctionMode.Power)
            {
                // Band power keeps the Y axis unit unchanged, because it is a total over the band
                // and not a density.
                unitString = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit").FormattedValue;
            }
            else if (reportUnit == AntennaAmplitudeUnit.dBm ||
                     reportUnit == AntennaAmplitudeUnit.dBuV ||
                     reportUnit == AntennaAmplitudeUnit.Watt ||
                     reportUnit == AntennaAmplitudeUnit.dBW ||
                     reportUnit == AntennaAmplitudeUnit.dBmV)
            {
                // Other functions in these units are densities, so a dBm axis gives the formatted
                // dBm unit followed by "/Hz".
                unitString = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit").FormattedValue + "/Hz";
            }
            else
            {
                // Y axis units not in the list above get "/root-Hz" appended instead of "/Hz".
                unitString = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit").FormattedValue + "/root-Hz";
            }
            return unitString;
        }

        /// <summary>
        /// Chooses among four cases, depending on whether this marker's function and the reference
        /// function are Off or Power (see IsPowerFunction). Within each case a log unit gives a dB
        /// form, a power unit a W/W form and any other unit a V/V form.
        /// </summary>
        private string BandFunctionRelativeUnit(AntennaAmplitudeUnit yUnit, BandFunctionMode funcMode, BandFunctionMode refFuncMode)
        {
            string relativeFuncUnit = "";
            // This marker's function is a density; the reference function decides whether the
            // result is still per hertz.
            if (!IsPowerFunction(funcMode))
            {
                if (IsPowerFunction(refFuncMode))
                {
                    // The reference is a band total, so the ratio of a density to a total keeps a
                    // per-hertz unit.
                    if (IsLogUnit(yUnit))
                        relativeFuncUnit = "dB/Hz";
                    else if (IsPowerUnit(yUnit))
                        relativeFuncUnit = "/Hz";
                    else if (!IsLogUnit(yUnit))
                        relativeFuncUnit = "/\u221A" + "Hz";
                }
                else
                {
                    // Both markers are densities, so the hertz cancels and a plain ratio is left.
                    if (IsLogUnit(yUnit))
                        relativeFuncUnit = "dB";
                    else if (IsPowerUnit(yUnit))
                        relativeFuncUnit = "(W/W)";
                    else if (!IsLogUnit(yUnit))
                        relativeFuncUnit = "V/V";
                }
            }
            else
            {
                // This marker's function is a band total; the result is a plain ratio only when
                // the reference is also a total.
                if (IsPowerFunction(refFuncMode))
                {
                    if (IsLogUnit(yUnit))
                    {
                        relativeFuncUnit = "dB";
                    }
                    else if (IsPowerUnit(yUnit))
                    {
                        relativeFuncUnit = "(W/W)";
                    }
                    else
                    {
                        // For units that are neither log nor power, "(V/V)" is given only when
                        // this marker's function is Off; Power gives "(W/W)".
                        if (funcMode == BandFunctionMode.Off)
                            relativeFuncUnit = "(V/V)";
                        else
                            relativeFuncUnit = "(W/W)";
                    }
                }
                else
                {
                    // A total measured against a density leaves a hertz factor, so a log unit
                    // gives "dB-Hz".
                    if (IsLogUnit(yUnit))
                        relativeFuncUnit = "dB-Hz";
                    else if (IsPowerUnit(yUnit))
                        relativeFuncUnit = "Hz(W/W)"; // involve frequency and power hence change in display
                    else
                    {
                        if (funcMode == BandFunctionMode.Off)
                            relativeFuncUnit = "Hz(V/V)";
                        else
                            relativeFuncUnit = "Hz(W/W)";
                    }
                }
            }
            return relativeFuncUnit;
        }

        /// <summary>
        /// These units are treated as power units when building delta units; dBuA is on this list
        /// but is not in the per-hertz list used in FuncUnitCell.
        /// </summary>
        private bool IsPowerUnit(AntennaAmplitudeUnit yUnit)
        {
            if ( yUnit == AntennaAmplitudeUnit.dBm || 
                 yUnit == AntennaAmplitudeUnit.dBuV || 
                 yUnit == AntennaAmplitudeUnit.Watt ||       
                 yUnit == AntennaAmplitudeUnit.dBW || 
                 yUnit == AntennaAmplitudeUnit.dBmV || 
                 yUnit == AntennaAmplitudeUnit.dBuA) // may not be a GUI visible, but is general in exports...
                return true;
            return false;
        }

        /// <summary>
        /// Decides whether a unit is treated as logarithmic, which picks the dB forms when building
        /// delta units.
        /// </summary>
        private bool IsLogUnit(AntennaAmplitudeUnit yUnit)
        {
            if (  yUnit == AntennaAmplitudeUnit.dBm ||
                  yUnit == AntennaAmplitudeUnit.dBuV ||
                  yUnit == AntennaAmplitudeUnit.dBW ||        
                  yUnit == AntennaAmplitudeUnit.dBmV ||
                  yUnit == AntennaAmplitudeUnit.dBuA ||
                  yUnit == AntennaAmplitudeUnit.dBmA ||
                  yUnit == AntennaAmplitudeUnit.dBpT ||
                  yUnit == AntennaAmplitudeUnit.dBG ||
                  yUnit == AntennaAmplitudeUnit.dBuVm ||
                  yUnit == AntennaAmplitudeUnit.dBuAm ||
                  yUnit == AntennaAmplitudeUnit.DBuA_MHz) // may not be a GUI visible, but is general in exports...
                return true;
            return false;
        }

        /// <summary>
        /// Off counts together with Power here, so a marker with no band function is grouped with
        /// Power when building delta units.
        /// </summary>
        private bool IsPowerFunction(BandFunctionMode funcMode)
        {
            if (funcMode == BandFunctionMode.Off || funcMode == BandFunctionMode.Power)
                return true;
            return false;
        }
    }
}
