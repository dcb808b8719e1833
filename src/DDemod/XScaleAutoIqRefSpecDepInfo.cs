/*
 * Keeps one X-axis auto-scale switch for IQ reference-spectrum traces in step with the per-window
 * XScaleAuto array. It also turns that switch off when the matching width or reference is edited.
 * FirstChange writes the switch into every window slot whose result selection is IqRefSpectrum.
 * Adjust inspects the parameter that started the pass. The switch is found by the constructor's
 * name, and the selection and XScaleAuto arrays by fixed names.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleAutoIqRefSpecDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Names given to the base constructor; they match the two strings Adjust tests the
        /// instigator against.
        /// </summary>
        private static String[] _superiors = new String[] {
                                                                "XScaleWidthIqRefSpectrum",
                                                                "XScaleRefIqRefSpectrum",
                                                            };

        private IBooleanParameter _xAutoScale;
        private string _xScaleRef = string.Empty;
        private string _xScaleWidth = string.Empty;
        private string _traceCf = string.Empty;
        private string _traceBw = string.Empty;

        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoIqRefSpecDepInfo(IDataDictionary data,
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
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                // Only IqRefSpectrum windows are written, with no format check. Other windows keep
                // their own auto flag.
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.IqRefSpectrum)
                {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // No instigator means the switch stays as it is after the base work.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String instigatorName = _dependencyResolver.Instigator.Name;
            // An edit of this trace type's width or reference takes the axis out of auto, so the
            // switch is set to false.
            if (instigatorName == "XScaleWidthIqRefSpectrum" || instigatorName == "XScaleRefIqRefSpectrum")
            {
                _xAutoScale.Value = false;
            }
        }
    }
}
