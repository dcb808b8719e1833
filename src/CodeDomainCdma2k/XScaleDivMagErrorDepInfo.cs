/*
 * Recomputes the x-scale per-division value of the magnitude-error trace whenever x-scale auto is
 * on. The base call names the matching auto switch and trace updates, and the value is the trace
 * index span divided by the division count.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;




namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleDivMagErrorDepInfo : DataObjDepInfo
	{
		IDoubleParameter _xScaleDiv;
		IBooleanParameter _xScaleAuto;
		ArraySegmentEx<float> _trace;
		double _numOfDivs;
		
		public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv, 
										IBooleanParameter xScaleAuto, 
										ArraySegmentEx<float> trace, 
										double numOfDivs)
			: base(xScaleDiv, typeof(XScaleAutoMagErrorDepInfo), typeof(TraceUpdatedDepInfo))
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
				// With 201 points and 8 divisions the result is 200 / 8 = 25.
				_xScaleDiv.SetIfDifferent(XScaleUtil.GetXScaleDivValue(_trace, _numOfDivs));
			}
		}
	}


}
