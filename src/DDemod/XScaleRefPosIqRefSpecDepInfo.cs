/*
 * Copies one X reference-position choice for IQ reference-spectrum traces into the per-window
 * XRefPos array on the first change. It hands the base null instead of a superiors list and
 * defines no Adjust.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
namespace BriroDor.Measurements.DDemod
{
   public class XScaleRefPosIqRefSpecDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;

       private IEnumParameterArray _winTraceData;
       private IEnumParameterArray _xRefPosValues;

       public XScaleRefPosIqRefSpecDepInfo(IDataDictionary data, string xRefPos)
           : base((IParameter)data.SafeGet<IEnumParameter>(xRefPos), null, xRefPos)
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);

           _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
           _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                // Only slots among 0 to 5 whose result is IqRefSpectrum receive the shared
                // position. The format is not checked.
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.IqRefSpectrum)
                {
                    _xRefPosValues[i].Value = _xRefPos.Value;
                }
            }
        }
    }
}
