/*
 * Answers MeasReadFetch SCPI queries for the digital video channel power measurement by turning
 * stored result parameters into ListValue replies. UpdateMeasReadFetchData chooses the reply by
 * result index. Some indices depend on the sub-node (channel power, density or both), and others
 * depend on the current DVB-T/H view and on the availability and pass/fail flags. Two helpers
 * build fixed-layout arrays for shoulder attenuation and for failed mask points, filling them with
 * -999 when the view does not apply. Absolute powers are converted from dBm whenever the data
 * dictionary holds a "Y Axis Unit" entry, while attenuations and frequencies pass through
 * unchanged.
 */
using System;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public partial class DigitalVideoChpMeasurement : ChpMeasurement
    {
        /// <summary>
        /// Every index handled by the switch returns a value, with -999 marking data that is not
        /// available for the current view or state; any other index reaches the final return null.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case (int)MeasReadFetchScpiResultIndex.Self:
                    // m_scpiIndex1 is reused between calls and is reallocated only when its length
                    // does not match the reply: one value for the power or density sub-node, two
                    // otherwise.
                    if (m_subNode == MeasReadFetchSubNode.Chpower)
                    {
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new float[1];
                        }
                        
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new float[1];
                        }
                        if (DataDictionary.Contains("Y Axis Unit"))
                        {
                            m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_chpResult.Value, this.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), this.DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        }
                        else
                        {
                            m_scpiIndex1[0] = (float)m_chpResult.Value;
                        }                        
                    }
                    else if (m_subNode == MeasReadFetchSubNode.Density)
                    {
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new float[1];
                        }
                        if (DataDictionary.Contains("Y Axis Unit"))
                        {
                            m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_psdResult.Value, this.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), this.DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        }
                        else
                        {
                            m_scpiIndex1[0] = (float)m_psdResult.Value;
                        }                          
                    }
                    else
                    {
                        // Any sub-node other than channel power or density returns both values,
                        // with channel power at position 0 and power spectral density at position
                        // 1.
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 2)
                        {
                            m_scpiIndex1 = new float[2];
                        }
                        if (DataDictionary.Contains("Y Axis Unit"))
                        {
                            m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_chpResult.Value, this.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), this.DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                            m_scpiIndex1[1] = (float)YAxisConversion.ConvertFromDbm(m_psdResult.Value, this.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), this.DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        }
                        else
                        {
                            m_scpiIndex1[0] = (float)m_chpResult.Value;
                            m_scpiIndex1[1] = (float)m_psdResult.Value;
                        }                         
                    }
                    return new ListValue(m_scpiIndex1);
                case (int)MeasReadFetchScpiResultIndex.Results:
                    // Returns the first spectrum trace entry directly; when it is null, a single
                    // 0.0 is sent rather than the -999 used by the DVB-T/H indices.
                    if (m_spectrumTraceDataObjects[0].Value != null)
                    {
                        return m_spectrumTraceDataObjects[0].Value;
                    }
                    else
                    {
                        return new ListValue(0.0);
                    }
                case (int)MeasReadFetchScpiResultIndex.DVBTHAtten:
                    // Always seven values; the helper sets their layout and fills them with -999
                    // outside the shoulder attenuation view.
                    return new ListValue(ScpiIndex3ResultsForDVBTH());

                case (int) MeasReadFetchScpiResultIndex.DVBTHLeftAtten:
                    // The left shoulder trace is reported only in the shoulder attenuation view;
                    // any other view, or a null trace, yields a single -999.
                    switch ((enumViewSelectDVBTH)m_DVBTHCurrentView.Value)
                    {
                        case enumViewSelectDVBTH.ShoulderAtten:
                            if (m_DVBTHLeftShoulderTraceDataObjects[0].Value != null)
                            {
                                return m_DVBTHLeftShoulderTraceDataObjects[0].Value;
                            }
                            else
                            {
                                return new ListValue(-999.0);
                            }
                        case enumViewSelectDVBTH.RFSpectrum:
                        case enumViewSelectDVBTH.SpectrumMask:
                        default:
                            return new ListValue(-999.0);
                    }
                case (int)MeasReadFetchScpiResultIndex.DVBTHRightAtten:
                    switch ((enumViewSelectDVBTH)m_DVBTHCurrentView.Value)
                    {
                        // Mirrors the left shoulder case, using the right shoulder trace array.
                        case enumViewSelectDVBTH.ShoulderAtten:
                            if (m_DVBTHRightShoulderTraceDataObjects[0].Value != null)
                            {
                                return m_DVBTHRightShoulderTraceDataObjects[0].Value;
                            }
                            else
                            {
                                return new ListValue(-999.0);
                            }
                        case enumViewSelectDVBTH.RFSpectrum:
                        case enumViewSelectDVBTH.SpectrumMask:
                        default:
                            return new ListValue(-999.0);
                    }
                case (int)MeasReadFetchScpiResultIndex.DVBTHSpecMask:

                    switch ((enumViewSelectDVBTH)m_DVBTHCurrentView.Value)
                    {
                        case enumViewSelectDVBTH.SpectrumMask:
                            // The mask trace is returned only when the view is SpectrumMask and
                            // the availability flag is set; it comes from entry 1 of the mask-view
                            // trace array.
                            if (m_resultIsAvailableForDVB.Value)
                            {
                                if (m_DVBTHSpecMaskTraceDataObjects[1].Value != null)
                                {
                                    return m_DVBTHSpecMaskTraceDataObjects[1].Value;
                                }
                                else
                                {
                                    return new ListValue(-999.0);
                                }                                
                            }
                            else
                            {
                                return new ListValue(-999.0);
                            }
                        case enumViewSelectDVBTH.RFSpectrum:
                        case enumViewSelectDVBTH.ShoulderAtten:
                        default:
                            return new ListValue(-999.0);
                    }
                case (int)MeasReadFetchScpiResultIndex.DVBTHFailedPoints:
                    // Failed points are listed only when a result is available and the mask check
                    // did not pass. A pass yields a single -999 rather than an empty list, and
                    // outside the mask view the helper still returns an array of -999 values.
                    if (m_resultIsAvailableForDVB.Value)
                    {
                        if (m_passFailStatus.Value)
                        {
                            return new ListValue(-999.0);
                        }
                        else
                        {
                            return new ListValue(ScpiIndex7ResultsForDVBTH());
                        }
                    }
                    else
                    {
                        return new ListValue(-999.0);
                    }
            }

            return null;
        }        

        /// <summary>
        /// Layout is overall, lower and upper attenuation, then lower maximum power, lower maximum
        /// frequency, upper maximum power and upper maximum frequency. Power comes before frequency
        /// here, the opposite of the serializer's maxShouResult order. Only positions 3 and 5 are
        /// converted from dBm. In any view other than ShoulderAtten, all seven positions hold -999.
        /// </summary>
        internal Double[] ScpiIndex3ResultsForDVBTH()
        {
            // Stored as an int and widened to -999.0 when written into the double slots.
            int dvbthNA = -999;
            Double[] returnData = new Double[7];
            switch ((enumViewSelectDVBTH)m_DVBTHCurrentView.Value)
            {
                case enumViewSelectDVBTH.ShoulderAtten:
                    if (DataDictionary.Contains("Y Axis Unit"))
                    {
                        returnData[0] = m_overallShouAttenResult.Value;
                        returnData[1] = m_lowerShouAttenResult.Value;
                        returnData[2] = m_upperShouAttenResult.Value;
                        returnData[3] = YAxisConversion.ConvertFromDbm(m_lowerMaxShouPowerResult.Value, this.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), this.DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        returnData[4] = m_lowerMaxShouFreqResult.Value;
                        returnData[5] = YAxisConversion.ConvertFromDbm(m_upperMaxShouPowerResult.Value, this.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), this.DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        returnData[6] = m_upperMaxShouFreqResult.Value;
                    }
                    else
                    {
                        returnData[0] = m_overallShouAttenResult.Value;
                        returnData[1] = m_lowerShouAttenResult.Value;
                        returnData[2] = m_upperShouAttenResult.Value;
                        returnData[3] = m_lowerMaxShouPowerResult.Value;
                        returnData[4] = m_lowerMaxShouFreqResult.Value;
                        returnData[5] = m_upperMaxShouPowerResult.Value;
                        returnData[6] = m_upperMaxShouFreqResult.Value;
                    }
                    break;
                case enumViewSelectDVBTH.RFSpectrum:
                case enumViewSelectDVBTH.SpectrumMask:
                default:
                    returnData[0] = dvbthNA;
                    returnData[1] = dvbthNA;
                    returnData[2] = dvbthNA;
                    returnData[3] = dvbthNA;
                    returnData[4] = dvbthNA;
                    returnData[5] = dvbthNA;
                    returnData[6] = dvbthNA;
                    break;
            }
            
            return returnData;
        }

        /// <summary>
        /// Returns one triplet per failed point at 3i, 3i+1 and 3i+2: the value from entry 0, the
        /// amplitude from entry 1 (converted when "Y Axis Unit" exists), and the value from entry
        /// 2. For two failed points the result is [e0[0], amp0, e2[0], e0[1], amp1, e2[1]].
        /// </summary>
        internal Double[] ScpiIndex7ResultsForDVBTH()
        {
            int dvbthNA = -999;
            // The count comes from m_NumOfFailedPoints rather than from the array lengths, so each
            // of the three entries must hold at least this many values; a count of zero gives an
            // empty array.
            int numOfFailedPoints = this.m_NumOfFailedPoints.Value;
            double[] returnResults = new Double[3*numOfFailedPoints];
            enumViewSelectDVBTH tempCurrentView = (enumViewSelectDVBTH)m_DVBTHCurrentView.Value;
            switch (tempCurrentView)
            {
                case enumViewSelectDVBTH.SpectrumMask:
                    for (int i = 0; i < numOfFailedPoints; i++)
                    {
                        returnResults[3*i] = (double)this.m_SpecMaskFailPointsDataObjects[0].Value[i];
                    }
                    if (this.DataDictionary.Contains("Y Axis Unit"))
                    {
                        for (int i = 0; i < numOfFailedPoints; i++)
                        {
                            returnResults[3 * i + 1] = YAxisConversion.ConvertFromDbm((double)this.m_SpecMaskFailPointsDataObjects[1].Value[i], this.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), this.DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < numOfFailedPoints; i++)
                        {
                            returnResults[3 * i + 1] = (double)this.m_SpecMaskFailPointsDataObjects[1].Value[i];
                        }
                    }
                    for (int i = 0; i < numOfFailedPoints; i++)
                    {
                        returnResults[3 * i + 2] = (double)this.m_SpecMaskFailPointsDataObjects[2].Value[i];
                    }
                    break;
                case enumViewSelectDVBTH.RFSpectrum:
                case enumViewSelectDVBTH.ShoulderAtten:
                default:
                    // Outside the mask view, every slot is set to -999 while the length stays at
                    // three times the failed-point count.
                    for (int i = 0; i < 3 * numOfFailedPoints; i++)
                    {
                        returnResults[i] = dvbthNA;
                    }
                    break;
            }
            
            return returnResults;
        }

        /// <summary>
        /// Only calls the base implementation; this class adds no reset steps of its own.
        /// </summary>
        protected override void ResetMacParametersOnSetup()
        {
            base.ResetMacParametersOnSetup();
        }        
    }
}
