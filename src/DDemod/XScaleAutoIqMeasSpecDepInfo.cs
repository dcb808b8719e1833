/*
 * Keeps one X-axis auto-scale switch for IQ measured-spectrum traces in step with the per-window
 * XScaleAuto array. It also turns that switch off when the matching width or reference is edited.
 * FirstChange copies the switch into every window slot whose result selection is IqMeasSpectrum.
 * Adjust checks which parameter started the current pass. The switch is found by the constructor's
 * name, and the selection and XScaleAuto arrays by fixed names.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleAutoIqMeasSpecDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Names given to the base constructor; Adjust compares the instigator's name with these
        /// same two strings.
        /// </summary>
        private static String[] _superiors = new String[] {
                                                                "XScaleWidthIqMeasSpectrum",
                                                                "XScaleRefIqMeasSpectrum",
                                                            };

        private IBooleanParameter _xAutoScale;
        private string _xScaleRef = string.Empty;
        private string _xScaleWidth = string.Empty;
        private string _traceCf = string.Empty;
        private string _traceBw = string.Empty;

        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoIqMeasSpecDepInfo(IDataDictionary data,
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
                // Only windows whose result selection is IqMeasSpectrum receive the shared value.
                // The format array is not consulted for this trace type.
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.IqMeasSpectrum)
                {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // With a null instigator the method returns after the base work, keeping the switch
            // unchanged.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String instigatorName = _dependencyResolver.Instigator.Name;
            // A width or reference edit on this trace type disables auto scaling, and other
            // instigators leave it alone.
            if (instigatorName == "XScaleWidthIqMeasSpectrum" || instigatorName == "XScaleRefIqMeasSpectrum")
            {
                _xAutoScale.Value = false;
            }
        }
    }
}
