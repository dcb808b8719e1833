/*
 * Keeps one X-axis auto-scale switch for channel-frequency-response traces in step with the
 * per-window XScaleAuto array. It also clears that switch when the user edits the matching X-scale
 * width or reference. FirstChange copies the switch into every window slot showing ChFreqResponse
 * in LogMag format. Adjust looks at which parameter started the current pass. The switch is looked
 * up by the name given to the constructor, and the selection, format and XScaleAuto arrays are
 * looked up by fixed names.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleAutoAmptdVsFreqDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Names handed to the base constructor; they are the same two names that Adjust compares
        /// with the instigator.
        /// </summary>
        private static String[] _superiors = new String[] {
                                                                "XScaleWidthAmptdVsFreq",
                                                                "XScaleRefAmptdVsFreq",
                                                            };

        private IBooleanParameter _xAutoScale;
        private string _xScaleRef = string.Empty;
        private string _xScaleWidth = string.Empty;
        private string _traceCf = string.Empty;
        private string _traceBw = string.Empty;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoAmptdVsFreqDepInfo(IDataDictionary data,
                                           string xAutoScale,
                                           string xScaleRef,
                                           string xScaleWidth,
                                           string traceCf,
                                           string traceBw)
           : base((IParameter)data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors, xAutoScale)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleRef = xScaleRef;
            _xScaleWidth = xScaleWidth;
            _traceCf = traceCf;
            _traceBw = traceBw;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Walks six window slots, indices 0 to 5. A slot is written only when its result is
            // ChFreqResponse and its format is LogMag, so every other window keeps its own auto
            // flag.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.LogMag)
                {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // With no instigator the pass is not tied to a width or reference edit, so the switch
            // is left as it is after the base work.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String instigatorName = _dependencyResolver.Instigator.Name;
            // An explicit width or reference edit for this trace type hands the axis to the user,
            // so auto scaling is turned off. Any other instigator leaves it unchanged.
            if (instigatorName == "XScaleWidthAmptdVsFreq" || instigatorName == "XScaleRefAmptdVsFreq")
            {
                _xAutoScale.Value = false;
            }
        }
    }
}
