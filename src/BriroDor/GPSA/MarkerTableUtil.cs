/*
 * Copies each engine marker's Y reading into the MarkerTableY parameter array, one entry per
 * marker index, so the table shows current values without any gpsa calculation.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GPSA.Deps;

namespace BriroDor.GPSA
{
    // X-readings need gpsa calcs, but y-readings are simple parameter changes
    class MarkerTableUtil
    {
        public static void TableYUpdateMarkerY(IDataDictionary data, GpsaEngine engine)
        {
            IMarkerYParameterArray yArray = data.SafeGet<IMarkerYParameterArray>("MarkerY");
            IMarkerYParameterArray tableYArray = data.SafeGet<IMarkerYParameterArray>("MarkerTableY");
            int size = engine.Markers.Length;
            for (int ii = 0; ii < size; ii++)
            {
                var theMarker = engine.Markers[ii];
                double yval = theMarker.YFromTrace;
                // Discrete markers take the value already held in MarkerY and flag the table entry
                // so it skips unit formatting.
                if (theMarker.Mode == MarkerMode.Discrete)
                {
                    yval = yArray[ii].Value;
                    tableYArray[ii].NoUnitTranslation = true; // do not go thru format
                }
                else
                {
                    tableYArray[ii].NoUnitTranslation = false;
                    // Function markers in Signal band mode report Y instead of YFromTrace.
                    if (theMarker.Mode == MarkerMode.Function && engine.BandFunctionModes[ii] == BandFunctionMode.Signal)
                        yval = theMarker.Y; // uncalibrated value in active units (no UNR)
                }
                // Off markers are never written. When both old and new values are NaN, no write
                // happens, because NaN never equals NaN and would otherwise be rewritten on every
                // call.
                if (yval != tableYArray[ii].Value && theMarker.Mode != MarkerMode.Off)
                {
                    if (!Double.IsNaN(yval) || !Double.IsNaN(tableYArray[ii].Value))
                        tableYArray[ii].Value = yval;
                }
            }
        }
    }
}
