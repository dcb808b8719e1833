/*
 * Maintains the X-scale reference value for channel-frequency-response traces and mirrors it into
 * the per-window XRefValue array. When auto scaling is on, Adjust recomputes the reference from
 * the X range that XScaleUtil.GetMaxMinMidValues derives from the dictionary and the two trace
 * parameter names. It picks the minimum, middle or maximum of that range according to the
 * reference-position setting. Then, auto or not, it copies the value into each window slot showing
 * ChFreqResponse in LogMag format. FirstChange does the same copy without recomputing.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
   public class XScaleRefValueAmptdVsFreqDepInfo : DataObjDepInfo
    {
       /// <summary>
       /// Reference position, auto switch, center frequency, symbol rate, points per symbol and
       /// demod bandwidth names, passed to the base constructor.
       /// </summary>
       private static string[] _superiors = new string[] {
            "XScaleRefPosAmptdVsFreq",
            "XScaleAutoAmptdVsFreq",
            "Center Frequency",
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
       private IEnumParameterArray _winTraceFormat;
       private IDoubleParameterArray _xRefValues;

       public XScaleRefValueAmptdVsFreqDepInfo(IDataDictionary data,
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
           _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
           _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");

        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.LogMag)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // With auto off the stored reference is not recomputed, so a hand-set value reaches
            // the windows unchanged.
            if (_xAutoScaling.Value)
            {
                double min, max, mid;
                // The out arguments are received in the order max, min, mid.
                XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out max, out min, out mid);
                double newRef = 0;
                // Example: with min -2e6 and max 2e6, Right gives 2e6. Left, or any position value
                // other than Center or Right, falls to the default and gives -2e6.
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
            // Runs after the recompute, so the windows receive the new reference in the same pass.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.LogMag)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }
    }
}
