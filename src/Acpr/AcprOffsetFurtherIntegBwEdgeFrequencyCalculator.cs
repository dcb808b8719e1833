/*
 * Computes an edge frequency for an ACPR offset's integration band by adding bandwidth terms to
 * the offset frequency. The inputs are that offset's frequency, integration bandwidth, filter
 * alpha and method flag. The instance method takes these arrays and the frequency-define setting
 * from its properties and passes them to the static form, which callers can also use directly. The
 * bandwidth is first widened by alpha when the flag is set, then placed according to how the
 * offset frequency is defined.
 */
namespace BriroDor.Measurements.Acpr
{
    using Keysight.SA.Data;
    using BriroDor.Types;

    public class AcprOffsetFurtherIntegBwEdgeFrequencyCalculator
	{
         public IEnumParameter OffsetFreqDefine
         {
             get;
             set;
         }
         public IFrequencyParameterArray OffsetFreqArray
         {
             get;
             set;
         }
         public IBooleanParameterArray OffsetMethodArray
         {
             get;
             set;
         }
         public IDoubleParameterArray OffsetFilterAlphaArray
         {
             get;
             set;
         }
         public IFrequencyParameterArray OffsetIntegBwArray
         {
             get;
             set;
         }

        public double CalculateFurtherIntegBWEdgeFrequency(double channelSpacing, Offset offset)
        {
            // No property is checked here; an unset one makes the static method throw
            // NullReferenceException.
            return DoCalculateFurtherIntegBWEdgeFrequency(channelSpacing, offset, OffsetFreqDefine, OffsetFreqArray, OffsetMethodArray, OffsetFilterAlphaArray, OffsetIntegBwArray);
        }

        public static double DoCalculateFurtherIntegBWEdgeFrequency(double  channelSpacing, Offset offset, IEnumParameter offsetFreqDefine, IFrequencyParameterArray offsetFreqArray, IBooleanParameterArray offsetMethodArray, IDoubleParameterArray offsetFilterAlphaArray, IFrequencyParameterArray offsetIntegBwArray)
        {
           // All four arrays are indexed by the Offset value's integer form.
           var offsetFrequency = offsetFreqArray[(int)offset].Value;
           var offsetMethod = offsetMethodArray[(int)offset].Value;
           var offsetIntegBw= offsetIntegBwArray[(int)offset].Value;
           var alpha = offsetFilterAlphaArray[(int)offset].Value;

           var filteredOffsetIntegBw= FilteredOffsetIntegBandwidth(offsetMethod, offsetIntegBw, alpha);
           
            // Example with offset frequency 10, filtered bandwidth 3 and channel spacing 4, all in
            // the same units: Lower gives 11.5, Upper gives 13, Edge gives 9.5 and Span gives 11.
            // Any other define value is handled like Edge.
            switch ((OffsetFreqDefineType)offsetFreqDefine.Value)
            {
                case OffsetFreqDefineType.Lower:
                    return offsetFrequency + (filteredOffsetIntegBw / 2.0);

                case OffsetFreqDefineType.Upper:
                    return offsetFrequency + filteredOffsetIntegBw;

                case OffsetFreqDefineType.Edge:
                    return (offsetFrequency - (channelSpacing / 2.0)) + (filteredOffsetIntegBw / 2.0);

                case OffsetFreqDefineType.Span:
                    return (offsetFrequency - (channelSpacing / 2.0)) + filteredOffsetIntegBw;

                default:
                    return (offsetFrequency - (channelSpacing / 2.0)) + (filteredOffsetIntegBw / 2.0);
            }
        }

        // if offsetMethod is true, the bandwidth is being used for filter RBW, so the ACPR filter further
        //    modifies the bandwidth
        private static double FilteredOffsetIntegBandwidth(bool offsetMethod, double integBw, double alpha)
        {
            double FilteredOffsetIntegBw;

            // Example: integBw 2 with alpha 0.5 gives 3 when the flag is set and 2 otherwise.
            if (offsetMethod == true)
            {
                FilteredOffsetIntegBw = integBw * (1 + alpha);
            }
            else
            {
                FilteredOffsetIntegBw = integBw;
            }

            return FilteredOffsetIntegBw;
        }
        
    }
}
