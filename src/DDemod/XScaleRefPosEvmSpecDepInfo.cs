/*
 * Copies one X reference-position choice for error-vector-spectrum traces into the per-window
 * XRefPos array on the first change. It gives the base null in place of a superiors list and has
 * no Adjust override.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.DDemod
{
   public class XScaleRefPosEvmSpecDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;

       private IEnumParameterArray _winTraceData;
       private IEnumParameterArray _xRefPosValues;

       public XScaleRefPosEvmSpecDepInfo(IDataDictionary data, string xRefPos)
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
                // Slots 0 to 5 are checked. Only those showing ErrorVectorSpectrum get the shared
                // position, with no format test.
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _xRefPosValues[i].Value = _xRefPos.Value;
                }
            }
        }
    }
}
