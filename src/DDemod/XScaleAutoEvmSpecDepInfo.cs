/*
 * Keeps one X-axis auto-scale switch for error-vector-spectrum traces in step with the per-window
 * XScaleAuto array. It also clears that switch when the matching width or reference parameter is
 * edited. FirstChange pushes the switch value into each window slot whose result selection is
 * ErrorVectorSpectrum, with no format check. Adjust reacts to the parameter that started the pass.
 * The switch comes from the dictionary by the constructor's name, and the two arrays come by fixed
 * names.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleAutoEvmSpecDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Base-constructor names, also the exact strings Adjust tests the instigator's name
        /// against.
        /// </summary>
        private static String[] _superiors = new String[] {
                                                                "XScaleWidthEvmSpectrum",
                                                                "XScaleRefEvmSpectrum",
                                                            };

        private IBooleanParameter _xAutoScale;
        private string _xScaleRef = string.Empty;
        private string _xScaleWidth = string.Empty;
        private string _traceCf = string.Empty;
        private string _traceBw = string.Empty;

        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoEvmSpecDepInfo(IDataDictionary data,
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
            // Slots 0 to 5. Windows showing any other result keep their own XScaleAuto entry.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // A pass with no instigator returns right after the base work and does not touch the
            // switch.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String instigatorName = _dependencyResolver.Instigator.Name;
            // Only an edit of this trace type's width or reference turns auto scaling off. Edits
            // from other instigators leave it as is.
            if (instigatorName == "XScaleWidthEvmSpectrum" || instigatorName == "XScaleRefEvmSpectrum")
            {
                _xAutoScale.Value = false;
            }
        }
    }
}
