/*
 * Recomputes the x-scale per-division value of the EVM trace while x-scale auto is on. The base
 * call lists the EVM auto switch and trace updates, and Adjust spreads the trace's index span
 * evenly over the divisions through XScaleUtil.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;




namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class XScaleDivEvmDepInfo : DataObjDepInfo
	{
		IDoubleParameter _xScaleDiv;
		IBooleanParameter _xScaleAuto;
		ArraySegmentEx<float> _trace;
		double _numOfDivs;
		
		public XScaleDivEvmDepInfo(IDoubleParameter xScaleDiv, 
										IBooleanParameter xScaleAuto, 
										ArraySegmentEx<float> trace, 
										double numOfDivs)
			: base(xScaleDiv, typeof(XScaleAutoEvmDepInfo), typeof(TraceUpdatedDepInfo))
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
				// A 101-point trace over 10 divisions gives (101 - 1) / 10 = 10.
				_xScaleDiv.SetIfDifferent(XScaleUtil.GetXScaleDivValue(_trace, _numOfDivs));
			}
		}
	}


}
