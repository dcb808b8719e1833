/*
 * Recomputes the x-scale per-division value of the second symbol-power trace while x-scale auto is
 * on. The base call lists its auto switch and trace updates, and XScaleUtil turns the point count
 * into index span over divisions.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleDivSymbolPower2DepInfo : DataObjDepInfo
	{
		IDoubleParameter _xScaleDiv;
		IBooleanParameter _xScaleAuto;
		ArraySegmentEx<float> _trace;
		double _numOfDivs;
		
		public XScaleDivSymbolPower2DepInfo(IDoubleParameter xScaleDiv, 
										IBooleanParameter xScaleAuto, 
										ArraySegmentEx<float> trace, 
										double numOfDivs)
			: base(xScaleDiv, typeof(XScaleAutoSymbolPower2DepInfo), typeof(TraceUpdatedDepInfo))
		{            
			_xScaleDiv = xScaleDiv;
			_xScaleAuto = xScaleAuto;
			_trace = trace;
			_numOfDivs = numOfDivs;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;
			
			if (_xScaleAuto.Value)
			{
				// With a single-point trace the span is 0, so the div becomes 0.
				_xScaleDiv.SetIfDifferent(XScaleUtil.GetXScaleDivValue(_trace, _numOfDivs));
			}
		}
	}


}
