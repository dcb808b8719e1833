/*
 * Maintains the X-scale reference value for IQ reference-spectrum traces and mirrors it into the
 * per-window XRefValue array. If auto scaling is on, Adjust gets the X range that
 * XScaleUtil.GetMaxMinMidValues derives from the dictionary and the two trace parameter names. It
 * then places the reference at that range's minimum, middle or maximum according to the
 * reference-position setting. Whether or not auto is on, the value is then written into every
 * window slot showing IqRefSpectrum. FirstChange does that write without recomputing.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
   public class XScaleRefValueIqRefSpecDepInfo : DataObjDepInfo
    {
       /// <summary>
       /// Names of the reference position, auto switch, demod center frequency, symbol rate, points
       /// per symbol and demod bandwidth, passed to the base constructor.
       /// </summary>
       private static string[] _superiors = new string[] {
                                                                "XScaleRefPosIqRefSpectrum",
                                                                "XScaleAutoIqRefSpectrum",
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

       public XScaleRefValueIqRefSpecDepInfo(IDataDictionary data,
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
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.IqRefSpectrum)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // When auto is off the stored reference stays as set and is only copied out below.
            if (_xAutoScaling.Value)
            {
                double min, max, mid;
                // Results arrive through the out arguments in the order max, min, mid.
                XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out max, out min, out mid);
                double newRef = 0;
                // Example: for min 1e6 and max 3e6, Right yields 3e6, while Left yields 1e6. Any
                // value other than Center or Right also falls to the default and yields 1e6.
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
            // Follows the recompute so that IqRefSpectrum windows get the updated reference in the
            // same call. Windows with other results are left alone.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.IqRefSpectrum)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }
    }
}
