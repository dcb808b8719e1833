/*
 * Maintains the X-scale reference value for error-vector-spectrum traces and mirrors it into the
 * per-window XRefValue array. When the auto switch is on, Adjust asks
 * XScaleUtil.GetMaxMinMidValues for the X range tied to the two trace parameter names. It sets the
 * reference to that range's minimum, middle or maximum according to the reference-position
 * setting. Either way, it then copies the reference into every window slot whose result is
 * ErrorVectorSpectrum. FirstChange performs only that copy.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
   public class XScaleRefValueEvmSpecDepInfo : DataObjDepInfo
    {
       /// <summary>
       /// Names of the position, auto switch, demod center frequency, symbol rate, points per
       /// symbol and demod bandwidth, handed to the base constructor.
       /// </summary>
       private static string[] _superiors = new string[] {
            "XScaleRefPosEvmSpectrum",
            "XScaleAutoEvmSpectrum",
            "ResDemodCenterFreq",
	        "SymbolRate",
	        "PointsPerSymbol",
            "ResDemodBandwidth"
                                                            };

        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
       private IBooleanParameter _xAutoScaling;
       private string _traceCf = string.Empty;
       private string _traceBw = string.Empty;

       private IEnumParameterArray _winTraceData;
       private IDoubleParameterArray _xRefValues;

       public XScaleRefValueEvmSpecDepInfo(IDataDictionary data,
            string xRefValue,
            string xScaleRefPos,
            string xAutoScale,
            string traceCf,
            string traceBw)
           : base((IParameter)data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors, xRefValue)
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
           _traceCf = traceCf;
           _traceBw = traceBw;

           _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
           _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");

        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // Auto off skips the recompute and keeps whatever reference is stored.
            if (_xAutoScaling.Value)
            {
                double min, max, mid;
                XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out max, out min, out mid);
                double newRef = 0;
                // Center takes mid and Right takes max. Left and any unlisted position take min;
                // for a range of 0 to 1e6, Left yields 0.
                switch ((XRefPosition)((IDataObject)_xScaleRefPos).Value)
                {
                    case XRefPosition.Center:
                        newRef = mid;
                        break;
                    case XRefPosition.Right:
                        newRef = max;
                        break;
                    case XRefPosition.Left:
                    default:
                        newRef = min;
                        break;
                }
                _xScaleRefValue.Value = newRef;
            }
            // Comes after the recompute so that ErrorVectorSpectrum windows see the fresh value;
            // there is no format test.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }
    }
}
