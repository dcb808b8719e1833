using System;

using BriroDor.MAC.SpuriousEmissionEngine;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.Utils;

using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    internal class SelectedSpurDepInfo : DataObjDepInfo
    {
        private SpuriousEmissionMeasurement m_spurMeasurement;

        public SelectedSpurDepInfo(IDataDictionary dict, SpuriousEmissionMeasurement spurMeasurement)
            : base(dict.SafeGet(SpuriousEmissionNameStrings.Spur) as IIntParameter, dict) 
        {
            m_spurMeasurement = spurMeasurement;
        }

        public override void FirstChange()
        {
            var selectedSpur = this.ExternalObject as IIntParameter;

            var rst = m_spurMeasurement.ResultRecords;
            if ((selectedSpur == null) || (m_spurMeasurement == null) || (rst == null))
                return;

            lock (rst.SyncRoot)
            {
                if (rst.Count == 0) return;

                if (selectedSpur.Value > rst.Count)
                    selectedSpur.Value = rst.Count;

                int index = selectedSpur.Value - 1;
                int range = ((ResultRecord)rst[index]).RangeNumber;
                var rangeState = _data.SafeGet(SpuriousEmissionNameStrings.RangeStateArray)
                    as IBooleanParameterArray;
                
                if ((rangeState != null) && rangeState[range - 1].Value)
                {
                    var displayRange = _data.SafeGet(SpuriousEmissionNameStrings.DisplayRangeNumber)
                        as IIntParameter;
                    if (displayRange != null)
                        displayRange.Value = range;

                    var selectedMarker = _data.SafeGet("SelectedMarker") as IIntParameter;
                    if (selectedMarker != null)
                        selectedMarker.Value = 1;

                    var markerState = _data.SafeGet("MarkerState") as IBooleanParameterArray;
                    if (markerState != null)
                        markerState[0].Value = true;

                    var markerAbsX = _data.SafeGet("MarkerAbsX") as IDoubleParameterArray;
                    if (markerAbsX != null)
                    {
                        double freqOffset = 0.0;
                        if (m_spurMeasurement.MeasurementMode == 
                            MeasMode.SAMS)
                        {
                            var freqOffsetParam = _data.SafeGet("Frequency Offset")
                                as IFrequencyParameter;
                            if (freqOffsetParam != null)
                                freqOffset = freqOffsetParam.Value;
                        }
                        markerAbsX[0].Value = ((ResultRecord)rst[index]).Frequency + freqOffset;
                    }

                    var markerTrace = _data.SafeGet("MarkerTraceEnum")
                        as IEnumParameterArray;

                    if (markerTrace != null)
                        markerTrace[0].Value = (Object)(range - 1);

                    var inExecute = _data.SafeGet(SpuriousEmissionNameStrings.InExecute)
                        as IBooleanParameter;
                    if (inExecute != null)
                        inExecute.Value = false;

                    m_spurMeasurement.IsResultsReady = true;
                }
            }
        }
    }
}
