/*
 * Derives a single boolean, stored in the "MeasUncalState" parameter, that is true when any
 * enabled offset is flagged as uncalibrated for the selected radio device. It is also true when
 * element 0 of that device's meas-uncal array is set. The constructor registers as superiors every
 * offset-state and meas-uncal element that can feed the result, so Adjust reruns when any of them
 * changes. Adjust reads the radio device index, picks the BTS or MS arrays, and may switch to the
 * inner-offset arrays for non-contiguous inner regions. It writes the result only when it differs,
 * and mirrors it into the MeasUncal status bit while the measurement is active.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class MeasUncalDepInfo : DataObjDepInfo
    {
        private IMessageService m_messageService;
        private readonly BriroDor.Application.IMeasurement m_theMeasurement;
        private readonly MeasMode _measMode;

        /// <summary>
        /// The external object is the "MeasUncalState" parameter, and the superior list depends on
        /// the mode, so one instance serves one measurement mode.
        /// </summary>
        public MeasUncalDepInfo(BriroDor.Application.IMeasurement theMeas, IDataDictionary dic, MeasMode measMode)
            : base(dic.SafeGet<IParameter>("MeasUncalState"), dic, CreateSuperiors(measMode, dic), typeof(MeasUncalDepInfo).Name)
        {
            m_theMeasurement = theMeas;
            // The message service is looked up once and reused by every Adjust call that changes
            // the result.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            _measMode = measMode;
        }
        /// <summary>
        /// Builds the names of every object whose change must trigger Adjust: the offset-state and
        /// radio-device dep infos, plus one name per meas-uncal array element (array name followed
        /// by index).
        /// </summary>
        private static string[] CreateSuperiors(MeasMode measMode, IDataDictionary dic)
        {
            List<string> superiors = new List<string>();
            
            superiors.Add("OffsetStateDepInfo_BTS");
            superiors.Add("OffsetStateDepInfo_MS");
            superiors.Add("RadioDeviceIndexDepInfo");

            // Element 0 of each outer array is listed here because AddMeasUncalSuperiors starts at
            // index 1.
            superiors.Add("OffsetMeasUncalArrayBTS0");
            superiors.Add("OffsetMeasUncalArrayMS0");

            AddMeasUncalSuperiors(superiors, "OffsetMeasUncalArrayBTS", dic);
            AddMeasUncalSuperiors(superiors, "OffsetMeasUncalArrayMS", dic);

            // Inner-offset arrays and the region and carrier-allocation parameters are listed only
            // for modes where SupportNonContiguous is true. No element 0 name is added for the
            // inner arrays.
            if (SemUtilities.SupportNonContiguous(measMode))
            {
                superiors.Add("InnerOffsetStateDepInfo_BTS");
                superiors.Add("InnerOffsetStateDepInfo_MS");

                AddMeasUncalSuperiors(superiors, "InnerOffsetMeasUncalArrayBTS", dic);
                AddMeasUncalSuperiors(superiors, "InnerOffsetMeasUncalArrayMS", dic);

                superiors.Add("NonContiguousMeasRegionDepInfo");
                
                if (measMode == MeasMode.TDDLTEADV || measMode == MeasMode.FDDLTEADV || measMode == MeasMode.NR5G)
                {
                    superiors.Add("CarrierAllocation");
                }
                else
                {
                    superiors.Add("CarrierAllocation");
                }
            }

            return superiors.ToArray();
        }

        /// <summary>
        /// Appends name1 to name(Size-1). For example, an array of Size 4 adds name1, name2 and
        /// name3, and Size 1 adds nothing.
        /// </summary>
        private static void AddMeasUncalSuperiors(List<string> superiors, string name, IDataDictionary dic)
        {
            IBooleanParameterArray measUncalArray = dic.SafeGet<IBooleanParameterArray>(name);
            for (int i = 1; i < measUncalArray.Size; i++)
            {
                superiors.Add(name + i.ToString());
            }
        }

        /// <summary>
        /// Recomputes the flag from the current parameter values. It does not use the instigator,
        /// so any superior change yields the same full evaluation.
        /// </summary>
        public override void Adjust()
        {
            int radioDeviceIndex = _data.SafeGet<IIntParameter>("RadioDeviceIndex").Value;
            string offsetMeasUncalArrayName; 
            string offsetStateArrayDepInfoName;
            // Index 0 selects the BTS arrays; any other index selects the MS arrays.
            if (radioDeviceIndex == 0)
            {
                offsetMeasUncalArrayName = "OffsetMeasUncalArrayBTS";
                offsetStateArrayDepInfoName = "OffsetStateBTS";
            }
            else
            {
                offsetMeasUncalArrayName = "OffsetMeasUncalArrayMS";
                offsetStateArrayDepInfoName = "OffsetStateMS";
            }

            var measUncalArray = _data.SafeGet<IBooleanParameterArray>(offsetMeasUncalArrayName);
            // Element 0 acts as an overall flag for the device; when it is true the per-offset
            // scan is skipped and the result is true.
            bool value = measUncalArray[0].Value;

            if (!value)
            {
                bool isAdvCheck = false;
                // The inner-offset arrays replace the outer ones only when the mode supports
                // non-contiguous carriers, carrier allocation is NonContiguous, and the region is
                // Inner.
                if (SemUtilities.SupportNonContiguous(_measMode))
                {
                    if (_measMode == MeasMode.TDDLTEADV || _measMode == MeasMode.FDDLTEADV || _measMode == MeasMode.NR5G)
                    {
                        // The LTE-Advanced and NR5G modes store CarrierAllocation with a different
                        // enum type than the other non-contiguous modes, so the raw value is cast
                        // accordingly.
                        var carrierAllocType = (LteAdvCarrierAllocType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value;
                        var measRegionType = (Msr.InterferenceRegionType)_data.SafeGet<IEnumParameter>("NonContiguousMeasRegion").Value;
                        if (carrierAllocType == LteAdvCarrierAllocType.NonContiguous &&
                            measRegionType == Msr.InterferenceRegionType.Inner)
                        {
                            isAdvCheck = true;
                        }
                    }
                    else
                    {
                        var carrierAllocType = (BriroDor.Measurements.Msr.CarrierAllocationType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value;
                        var measRegionType = (Msr.InterferenceRegionType)_data.SafeGet<IEnumParameter>("NonContiguousMeasRegion").Value;
                        if (carrierAllocType == Msr.CarrierAllocationType.NonContiguous &&
                            measRegionType == Msr.InterferenceRegionType.Inner)
                        {
                            isAdvCheck = true;
                        }
                    }
                }

                if (isAdvCheck)
                {
                    if (radioDeviceIndex == 0)
                    {
                        offsetMeasUncalArrayName = "InnerOffsetMeasUncalArrayBTS";
                        offsetStateArrayDepInfoName = "InnerOffsetStateBTS";
                    }
                    else
                    {
                        offsetMeasUncalArrayName = "InnerOffsetMeasUncalArrayMS";
                        offsetStateArrayDepInfoName = "InnerOffsetStateMS";
                    }
                    // Element 0 has already been read from the outer array; only the per-offset
                    // flags come from the inner array.
                    measUncalArray = _data.SafeGet<IBooleanParameterArray>(offsetMeasUncalArrayName);
                }

                var offsetStateArray = _data.SafeGet<IBooleanParameterArray>(offsetStateArrayDepInfoName);

                // Offset i maps to meas-uncal element i+1, because element 0 is the overall flag.
                // For example, if only offset 2 is enabled and element 3 is true, the result is
                // true. A disabled offset's flag is ignored.
                for (int i = 0; i < offsetStateArray.Size; ++i)
                {
                    if (offsetStateArray[i].Value)
                    {
                        value |= measUncalArray[1 + i].Value;

                        if (value)
                        {
                            break;
                        }
                    }
                }
            }

            // Writing and status-bit updates happen only on a real change, so repeated Adjust
            // calls with the same inputs raise nothing.
            if (((IBooleanParameter)_externalObj).Value != value)
            {
                ((IBooleanParameter)_externalObj).Value = value;

                // While the measurement is inactive the parameter still updates, but the status
                // bit is left alone.
                if (m_theMeasurement.IsActive)
                {
                    if (value)
                    {
                        m_messageService.SetStatusBit(BriroDor.Types.StatusQuestionableIntegrityUncal.MeasUncal);
                    }
                    else
                    {
                        m_messageService.ClearStatusBit(BriroDor.Types.StatusQuestionableIntegrityUncal.MeasUncal);
                    }
                }
            }
        }
    }
}
