/*
 * Rounds a typed-in sweep time up to a whole multiple of the sweep-time quantum for the current
 * Sweep Points, using SweepTimeRule.CalcQuantizedSweepTime. The candidate passes through unchanged
 * in three cases: while state is being recalled, when the sweep type is DC or IQ, or when Sweep
 * Points is not an integer parameter.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
	public class AcpSweepTimeEntryQuantizer: INumericQuantizationProvider, INumericQuantizationProvider<double>
	{
		IDataDictionary m_dataDictionary;
		AcprMeasurement m_acpMeasurement;

        public AcpSweepTimeEntryQuantizer(IDataDictionary dataDictionary, AcprMeasurement acpMeasurement)
		{
			m_dataDictionary = dataDictionary;
			m_acpMeasurement = acpMeasurement;
		}

		#region INumericQuantizationProvider Members

		public double AdjustValue(double candidate)
		{
			// During state recall the saved value is returned as stored, without being quantized
			// again.
			if(m_acpMeasurement.ParentApplication.IsStateRecalling)
				return candidate;
			//For DC (Fast mode) and IQ capture, we need to skip this quantization
			IEnumParameter sweepTypeUi = m_dataDictionary["MeasSweepTypeUI"] as IEnumParameter;
			if(sweepTypeUi != null)
			{
				if( (AcquisitionTech)sweepTypeUi.Value == AcquisitionTech.AcqTechDc || 
					(AcquisitionTech)sweepTypeUi.Value == AcquisitionTech.AcqTechIQ)
					return candidate;
			}

			IIntParameter sweepPoints = m_dataDictionary["Sweep Points"] as IIntParameter;
			if(sweepPoints == null)
				return candidate;
			
			// Example with 1001 points: the quantum is 1000/15E6, about 66.67 µs. Then 1 ms (15
			// quanta) is kept, and 1.01 ms (15.15 quanta) is raised to 16 quanta, about 1.0667 ms.
			double newCandidate = SweepTimeRule.CalcQuantizedSweepTime(candidate, sweepPoints.Value);
			
			return newCandidate;
		}

		#endregion
	}
}
