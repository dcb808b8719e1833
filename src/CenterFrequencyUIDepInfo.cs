/*
 * Keeps the user-facing center frequency and the hardware center frequency linked through the
 * frequency offset, where hardware equals UI minus offset. FirstChange pushes a UI value down to
 * hardware, and Adjust pulls hardware back up to the UI. Either parameter may be a
 * FrequencySetParameter holding one frequency per input port. When both are sets, each port's pair
 * is mapped, and only the RF input entry applies the offset. When only one is a set, the current
 * input port picks its entry.
 */
using System;

using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;

using Common.DR;

using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    public class CenterFrequencyUIDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// When true, Adjust also shifts the RF entry's UI min and max limits by the offset. The
        /// one-argument constructor passes true.
        /// </summary>
        private readonly bool _adjustMinMax;

        public CenterFrequencyUIDepInfo(IDataDictionary dict)
            : this(dict, true)
        {
        }

        public CenterFrequencyUIDepInfo(IDataDictionary dict, bool adjustMinMax)
            : base(dict.SafeGet("Center Frequency UI") as IParameter, dict, m_superiors)
        {
            _adjustMinMax = adjustMinMax;
        }

        /// <summary>
        /// Types passed to the base as superiors: the frequency offset and center frequency
        /// dependency objects.
        /// </summary>
        private static readonly Type[] m_superiors = { typeof(FrequencyOffsetDepInfo), typeof(CenterFreqDepInfo) };

        /// <summary>
        /// Writes the UI value down to hardware. Example on RF input with UI 1.0e9 and offset
        /// 1.0e8: hardware becomes 9.0e8.
        /// </summary>
        public override void FirstChange()
        {
            var externalFreqAxis = _externalObj as FrequencySetParameter;
            var hwFreqAxis = _data[GpsaObjKey.CenterFrequencyString] as FrequencySetParameter;
            var actualUi = _data.SafeGet("Center Frequency UI") as IFrequencyParameter;
            var actualHw = _data.SafeGet("Center Frequency") as IFrequencyParameter;

            // Both parameters hold per-port values, so only the current port's entry is written. A
            // port outside the four cases writes nothing.
            if (externalFreqAxis != null && hwFreqAxis != null)
            {
                var port = IoUtils.InputPortValue;
                switch (port)
                {
                    case SignalInput.AalignPortAdownconverted:
                        actualUi = externalFreqAxis.GetFreqParm(SignalInput.AalignPortAdownconverted);
                        actualHw = hwFreqAxis.GetFreqParm(SignalInput.AalignPortAdownconverted);
                        actualHw.Value = actualUi.Value;
                        break;
                    case SignalInput.AmptErcAlOutputWithLo:
                        actualUi = externalFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                        actualHw = hwFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                        actualHw.Value = actualUi.Value;
                        break;
                    // RF input is the only port in this branch that subtracts the frequency
                    // offset.
                    case SignalInput.RfInput:
                        actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput);
                        actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput);
                        var actualOffset = _data.SafeGet(GpsaObjKey.FrequencyOffsetString) as IFrequencyParameter;

                        actualHw.Value = actualUi.Value - actualOffset.Value;
                        break;
                    case SignalInput.RfInput1MOhm:
                        actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                        actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                        actualHw.Value = actualUi.Value;
                        break;
                }
            }
            else
            {
                // Here the port comes from the InputPort enum parameter rather than IoUtils, and
                // the downconverted align port skips the update entirely.
                var port = (SignalInput)_data.SafeGet<IEnumParameter>(GpsaObjKey.InputPort).Value;
                if (port != SignalInput.AalignPortAdownconverted)
                {
                    // When only one side is a per-port set, the current port selects its entry.
                    // The other side stays the plain parameter fetched by name above.
                    if ((externalFreqAxis != null) && (hwFreqAxis == null))
                    {
                        switch (port)
                        {
                            case SignalInput.RfInput:
                                actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput);
                                break;
                            case SignalInput.RfInput1MOhm:
                                actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                                break;
                            case SignalInput.AmptErcAlOutputWithLo:
                                actualUi = externalFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                                break;
                        }
                    }
                    else if ((externalFreqAxis == null) && (hwFreqAxis != null))
                    {
                        switch (port)
                        {
                            case SignalInput.RfInput:
                                actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput);
                                break;
                            case SignalInput.RfInput1MOhm:
                                actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                                break;
                            case SignalInput.AmptErcAlOutputWithLo:
                                actualHw = hwFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                                break;
                        }
                    }
                    // Outside the both-sets case, the offset is subtracted for every port handled
                    // here, unlike the branch above.
                    var actualOffset = _data.SafeGet(GpsaObjKey.FrequencyOffsetString) as IFrequencyParameter;
                    actualHw.Value = actualUi.Value - actualOffset.Value;
                }
            }
        }

        /// <summary>
        /// Pulls hardware values back into the UI parameters, the inverse of FirstChange: the
        /// offset is added instead of subtracted.
        /// </summary>
        public override void Adjust()
        {
            var externalFreqAxis = _externalObj as FrequencySetParameter;
            var hwFreqAxis = _data[GpsaObjKey.CenterFrequencyString] as FrequencySetParameter;

            // Every port entry is refreshed, not only the active one, and only the RF entry gets
            // the offset.
            if (externalFreqAxis != null && hwFreqAxis != null)
            {
                var actualUi = externalFreqAxis.GetFreqParm(SignalInput.AalignPortAdownconverted);
                var actualHw = hwFreqAxis.GetFreqParm(SignalInput.AalignPortAdownconverted);
                actualUi.Value = actualHw.Value;

                actualUi = externalFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                actualHw = hwFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                actualUi.Value = actualHw.Value;

                actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                actualUi.Value = actualHw.Value;

                actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput);
                actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput);
                var actualOffset = _data.SafeGet(GpsaObjKey.FrequencyOffsetString) as IFrequencyParameter;

                // The limits move with the offset. Example: a hardware range of 10e6 to 26.5e9
                // with offset 1e9 gives a UI range of 1.01e9 to 27.5e9.
                if (_adjustMinMax)
                {
                    // A positive offset sets max before min, and a zero or negative offset sets
                    // min before max. Either way, the limit that moves outward from the hardware
                    // range is written first.
                    if (actualOffset.Value > 0)
                    {
                        actualUi.MaxValue = actualHw.MaxValue + actualOffset.Value;
                        actualUi.MinValue = actualHw.MinValue + actualOffset.Value;
                    }
                    else
                    {
                        actualUi.MinValue = actualHw.MinValue + actualOffset.Value;
                        actualUi.MaxValue = actualHw.MaxValue + actualOffset.Value;
                    }
                }

                // RF entry example: hardware 2.0e9 and offset -5e8 give a UI value of 1.5e9.
                actualUi.Value = actualHw.Value + actualOffset.Value;
            }
            else
            {
                // These defaults stand when neither parameter is a per-port set, so the plain UI
                // and hardware parameters are linked directly.
                var actualUi = _data.SafeGet("Center Frequency UI") as IFrequencyParameter;
                var actualHw = _data.SafeGet("Center Frequency") as IFrequencyParameter;
                var port = (SignalInput)_data.SafeGet<IEnumParameter>(GpsaObjKey.InputPort).Value;
                // Unlike FirstChange, the downconverted align port is handled here too, so the
                // offset is added for every port.
                if ((externalFreqAxis != null) && (hwFreqAxis == null))
                {
                    switch (port)
                    {
                        case SignalInput.RfInput:
                            actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput);
                            break;
                        case SignalInput.RfInput1MOhm:
                            actualUi = externalFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                            break;
                        case SignalInput.AmptErcAlOutputWithLo:
                            actualUi = externalFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                            break;
                        case SignalInput.AalignPortAdownconverted:
                            actualUi = externalFreqAxis.GetFreqParm(SignalInput.AalignPortAdownconverted);
                            break;
                    }
                }
                else if ((externalFreqAxis == null) && (hwFreqAxis != null))
                {
                    switch (port)
                    {
                        case SignalInput.RfInput:
                            actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput);
                            break;
                        case SignalInput.RfInput1MOhm:
                            actualHw = hwFreqAxis.GetFreqParm(SignalInput.RfInput1MOhm);
                            break;
                        case SignalInput.AmptErcAlOutputWithLo:
                            actualHw = hwFreqAxis.GetFreqParm(SignalInput.AmptErcAlOutputWithLo);
                            break;
                        case SignalInput.AalignPortAdownconverted:
                            actualHw = hwFreqAxis.GetFreqParm(SignalInput.AalignPortAdownconverted);
                            break;
                    }
                }
                var actualOffset = _data.SafeGet(GpsaObjKey.FrequencyOffsetString) as IFrequencyParameter;
                actualUi.Value = actualHw.Value + actualOffset.Value;
            }
        }
    }
}
