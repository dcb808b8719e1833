/*
 * Recomputes the x-scale per-division value of the phase-error trace while its x-scale auto switch
 * is true. The base call lists that switch and trace updates, and XScaleUtil divides the trace's
 * index span by the division count.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;



namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
	{
		IDoubleParameter _xScaleDiv;
		IBooleanParameter _xScaleAuto;
		ArraySegmentEx<float> _trace;
		double _numOfDivs;
		
		public XScaleDivPhaseErrorDepInfo(IDoubleParameter xScaleDiv, 
										IBooleanParameter xScaleAuto, 
										ArraySegmentEx<float> trace, 
										double numOfDivs)
			: base(xScaleDiv, typeof(XScaleAutoPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo))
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
			
			// While auto is off, the div value the user set is left as is.
			if (_xScaleAuto.Value)
			{
				_xScaleDiv.SetIfDifferent(XScaleUtil.GetXScaleDivValue(_trace, _numOfDivs));
			}
		}
	}


}
