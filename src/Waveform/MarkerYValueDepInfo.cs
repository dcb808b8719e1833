using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Dependency node whose own data object is WAV_MarkerYValue, so the base class tracks element
    /// changes in that array.
    /// </summary>
    public class MarkerYValueDepInfo : MarkerIndexBaseDepInfo
    {
        /// <summary>
        /// Passed to the base constructor as this node's superiors: absolute X position, trace
        /// choice, function type, mode and results updates.
        /// </summary>
        private static Type[] m_superiors = { 
            typeof(MarkerXPositionAbsDepInfo),
            typeof(MarkerTraceDepInfo),   
            typeof(MarkerFunctionTypeDepInfo),
            typeof(MarkerModeDepInfo),
            typeof(ResultsUpdatedDepInfo)                                                                                                                                                                                            
        }; 
	   
		/// <summary>
		/// Built from the same data dictionary. GetBandFunction calls DoBandCalculation on it for
		/// one marker and then reads the result property that matches the function type.
		/// </summary>
		public BandFunctionGenerator m_BandFunctionGenerator;
		
        private MarkerStateDepInfo m_StateDepInfo;

        private MarkerModeDepInfo m_MarkerModeDepInfo;

        private MarkerTraceDepInfo m_MarkerTraceDepInfo;

		/// <summary>
		/// Per-marker arrays, all indexed by the zero-based marker index used in the loops below.
		/// </summary>
		private IDoubleParameterArray m_MarkerYValue;
        private IDoubleParameterArray m_MarkerIValue;
        private IDoubleParameterArray m_MarkerQValue;
        private IDoubleParameterArray m_MarkerBandResultValue;
        private ITimeParameterArray m_MarkerXPositionAbs;
        private IEnumParameterArray m_MarkerTrace;
		private IBooleanParameterArray m_MarkerState;
		private IEnumParameterArray m_MarkerMode;
		private IIntParameterArray m_RelativeTo;	
		private IIntParameter m_MarkerSelected;		
        private IEnumParameterArray m_BandFunctionType;
        private IDoubleParameterArray m_MarkerYDisplayValue;

        /// <summary>
        /// Trace sample lists, indexed by the integer sample position taken from
        /// WAV_MarkerXPositionAbs.
        /// </summary>
        private NativeSingleListParameter m_RfEnvTrace;
        private NativeSingleListParameter m_ITrace;
        private NativeSingleListParameter m_QTrace;

        /// <summary>
        /// The base gets the same WAV_MarkerYValue array that m_MarkerYValue holds, so element
        /// changes the base records refer to this readout.
        /// </summary>
        public MarkerYValueDepInfo(IDataDictionary data, IApplication app, global::Common.DR.DependencyResolver theDR)
            : base(data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue"), data, m_superiors, app, theDR)
        {
            this.m_BandFunctionGenerator = new BandFunctionGenerator(data); 
			m_MarkerYValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
            m_MarkerIValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerIValue");
            m_MarkerQValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerQValue");
            m_MarkerBandResultValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerFunctionResult");
            m_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
			m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
			m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
		    m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
			m_MarkerSelected = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            m_BandFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");
            m_MarkerYDisplayValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYDisplayValue");

            m_RfEnvTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }

        /// <summary>
        /// Caches the state, mode and trace nodes from the resolver; Adjust dereferences
        /// m_StateDepInfo and m_MarkerModeDepInfo, so calling Adjust before this fails.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            m_StateDepInfo = (MarkerStateDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo));
            m_MarkerModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
            m_MarkerTraceDepInfo = (MarkerTraceDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerTraceDepInfo));
        }

		public override void ElementFirstChanged(int indexThatChanged)
		{
            base.ElementFirstChanged(indexThatChanged);
		}

        public override void Adjust()
        {
            base.Adjust();
            // Element index set by the base; when negative, the per-element checks are skipped and
            // only the full refresh at the end runs.
            int index = m_IndexInAdjust;
            if (index >= 0)
            {
                // During preset, only the adjusted element is cleared (when below 12), and the
                // return skips recomputing anything from the traces.
                if (m_IsPresettingFlag == true)
                {
                    if (index < 12)
                        SetNaN_DataObjects(index);
                    return;
                }

                // With no instigator nothing is recomputed and earlier values stay.
                if (_dependencyResolver.Instigator == null)
                    return;

                // Clears the adjusted element when the change came from its state being switched
                // off, or from its mode being set to Off (below).
                if (m_StateDepInfo.HasChanged == true)
                {
                    if (m_MarkerState[index].Value == false)
                        SetNaN_DataObjects(index);
                }
                if (m_MarkerModeDepInfo.HasChanged == true)
                {
                    if ((eMarkerMode)m_MarkerMode[index].Value == eMarkerMode.Off)
                        SetNaN_DataObjects(index);
                }            

            }
			// Recomputes all twelve markers, not only the adjusted element, because a trace update
			// moves every marker's reading.
			UpdateYTraceValue();
        }

		/****************************************************
			If the marker Y value has changed because of
			a change relating to the trace then update
			the marker Y value.
		****************************************************/
		private void UpdateYTraceValue()
		{
			for(int index = 0; index < 12; index++)
			{
				// Inactive markers are cleared only when their Y value is not already NaN, which
				// avoids rewriting values that are already cleared.
				if (m_MarkerState[index].Value == false || (eMarkerMode)m_MarkerMode[index].Value == eMarkerMode.Off)
				{
					if (!Double.IsNaN(m_MarkerYValue[index].Value))	
						SetNaN_DataObjects(index);
				}
				else
				{
					MarkerTraceType markerTrace = (MarkerTraceType)m_MarkerTrace[index].Value;
                    if ((markerTrace == MarkerTraceType.I) || (markerTrace == MarkerTraceType.IQ))
                        SetIVal_DataObjects(index);
                    else if (markerTrace == MarkerTraceType.Q)
                        SetQVal_DataObjects(index);
                    else
                        SetYVal_DataObjects(index);					    				
				}
			}
		}

        /// <summary>
        /// With a band function on, the same value, NaN included, goes to both the Y value and the
        /// function result; with it off, the function result keeps its previous value.
        /// </summary>
        private void SetYVal_DataObjects(int index)
        {
            double YVal = GetYVal(index);

            if ((eBandFunctionType)m_BandFunctionType[index].Value != eBandFunctionType.Off)
            {
                if (Double.IsNaN(YVal))
                {
                    m_MarkerYValue[index].Value = Double.NaN;
                    m_MarkerBandResultValue[index].Value = Double.NaN;
                }
                else
                {
                    m_MarkerYValue[index].Value = YVal;
                    m_MarkerBandResultValue[index].Value = YVal;
                } 
                
            }
            else
                m_MarkerYValue[index].Value = YVal;
        }
		
		private void SetIVal_DataObjects(int index)
        {
            m_MarkerIValue[index].Value = GetYVal_I(index,true);
            m_MarkerQValue[index].Value = GetYVal_Q(index,false);
            m_MarkerYValue[index].Value = m_MarkerIValue[index].Value;            		    
        }
        
        private void SetQVal_DataObjects(int index)
        {
            m_MarkerIValue[index].Value = GetYVal_I(index ,false);
            m_MarkerQValue[index].Value = GetYVal_Q(index, true);
            m_MarkerYValue[index].Value = m_MarkerQValue[index].Value;            		    
        }
        
        /// <summary>
        /// Leaves the display value and the band function result untouched.
        /// </summary>
        private void SetNaN_DataObjects(int index)
        {
            m_MarkerYValue[index].Value = Double.NaN;
            m_MarkerIValue[index].Value = Double.NaN;
            m_MarkerQValue[index].Value = Double.NaN;		    
        }

        /// <summary>
        /// Returns NaN for a negative position. Otherwise it takes the band function or the
        /// interpolated envelope value, and writes the absolute reading to the display value before
        /// any delta subtraction. Example: marker at -20 and reference at -35 gives Y = 15, while
        /// the display value stays -20.
        /// </summary>
        private double GetYVal(int index)
        {
            double YVal = 0.0;

            int xPos = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                YVal = Double.NaN;
                m_MarkerYDisplayValue[index].Value = YVal;
                return YVal;
            }

            if ((eBandFunctionType)m_BandFunctionType[index].Value != eBandFunctionType.Off)
            {
                YVal = GetBandFunction(index);
                // Read right after GetBandFunction(index) and before any reference calculation, so
                // the average band power belongs to this marker rather than to the reference.
                m_MarkerYDisplayValue[index].Value = m_BandFunctionGenerator.AvgBandPower;
            }
            else
            {
                YVal = GetRfEnvVal(index);
                m_MarkerYDisplayValue[index].Value = YVal;
            }

            if ((eMarkerMode)this.m_MarkerMode[index].Value == eMarkerMode.Delta)
            {
                double relYVal = Double.NaN;
                // The reference marker is stored one-based; for example, RelativeTo 3 reads array
                // index 2. The reference is evaluated with its own band function type and its own
                // X position.
                int relIndex = m_RelativeTo[index].Value - 1;  // TK info is 0 base
                if ((eBandFunctionType)m_BandFunctionType[relIndex].Value != eBandFunctionType.Off)
                {
                    relYVal = GetBandFunction(relIndex);
                    YVal = YVal - relYVal;
                }
                else
                {
                    relYVal = GetRfEnvVal(relIndex);
                    YVal = YVal - relYVal;
                }
            }

            return YVal;
        }
        
        private double GetYVal_I(int index,bool ITraceSelected)
        {
            double YVal = 0.0;

            int xPos = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                YVal = Double.NaN;
                return YVal;
            }

            YVal = GetIVal(index);

            if (ITraceSelected == true)
                m_MarkerYDisplayValue[index].Value = YVal;

            if ((eMarkerMode)this.m_MarkerMode[index].Value == eMarkerMode.Delta)
            {
                double relYVal = Double.NaN;
                int relIndex = m_RelativeTo[index].Value - 1;  // TK info is 0 base
                relYVal = GetIVal(relIndex);
                YVal = YVal - relYVal;
            }

            return YVal;
        }

        /// <summary>
        /// Mirror of GetYVal_I for the Q trace; the display value is written only when Q is the
        /// selected trace.
        /// </summary>
        private double GetYVal_Q(int index,bool QTraceSelected)
        {
            double YVal = 0.0;

            int xPos = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                YVal = Double.NaN;
                return YVal;
            }

            YVal = GetQVal(index);
            if (QTraceSelected == true)
                m_MarkerYDisplayValue[index].Value = YVal;

            if ((eMarkerMode)this.m_MarkerMode[index].Value == eMarkerMode.Delta)
            {
                double relYVal = Double.NaN;
                int relIndex = m_RelativeTo[index].Value - 1;  // TK info is 0 base
                relYVal = GetQVal(relIndex);
                YVal = YVal - relYVal;
            }

            return YVal;
        }

        /// <summary>
        /// Has no negative check of its own; InterpolateYValue returns NaN for any position outside
        /// the trace.
        /// </summary>
        private double GetRfEnvVal(int index)
        {
            double YVal;
            int xPos = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[index].Value);

            YVal = InterpolateYValue(index,xPos,m_RfEnvTrace);

            return YVal;
        }
        
        private double GetIVal(int index)
        {
            double YVal = 0.0;

            int xPos = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[index].Value);
           
            YVal = InterpolateYValue(index, xPos, m_ITrace);

            return YVal;
        }
        
        private double GetQVal(int index)
        {
            double YVal = 0.0;

            int xPos = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[index].Value);
            
            YVal = InterpolateYValue(index, xPos, m_QTrace);
            
            return YVal;
        }

        /// <summary>
        /// A position outside 0 to Length-1 gives NaN. Otherwise the result is the current sample
        /// plus the difference to a neighbour, scaled by the absolute fractional offset. Example:
        /// current 2.0, next 4.0, offset 0.25 gives 2.5; previous 1.0, offset -0.5 gives 1.5.
        /// </summary>
        private double InterpolateYValue(int index, int xPos, NativeSingleListParameter trace)
        {
            double val;
            if ((xPos >= 0) && (xPos < trace.Value.Length))
            {
                double dist;
                // Looked up by name on every call rather than cached in a field.
                var markerXPositionDiff = _data.SafeGet<IDoubleParameterArray>("WAV_MarkerXPositionDiff");
                double xPositionDiff = markerXPositionDiff[index].Value;

                // NaN offsets and offsets beyond one sample are treated as zero, so the raw sample
                // at xPos is returned.
                if ((Double.IsNaN(xPositionDiff) == true) || (Math.Abs(xPositionDiff) > 1.0))
                    xPositionDiff = 0.0;

                double curVal = trace.Value[xPos];
                double refVal = 0.0;

                // At either end of the trace the current sample is reused as the neighbour, so
                // dist is 0 and no neighbour outside the array is read.
                if (xPositionDiff < 0)
                {
                    if (xPos - 1 >= 0)
                        refVal = trace.Value[xPos - 1];
                    else
                        refVal = trace.Value[xPos];
                }
                else
                {
                    if ((xPos + 1) < (trace.Value.Length))
                        refVal = trace.Value[xPos + 1];
                    else
                        refVal = trace.Value[xPos];
                }

                dist = refVal - curVal;

                val = curVal + (dist * Math.Abs(xPositionDiff));
            }
            else
            {
                val = Double.NaN;
            }


            return val;
        }

        /// <summary>
        /// Runs the band calculation for this marker before reading the result; function types
        /// other than Noise, Bdensity and Bpower return NaN.
        /// </summary>
        private double GetBandFunction(int index)
        {
            double val = Double.NaN;
            eBandFunctionType bandFuncType = (eBandFunctionType)m_BandFunctionType[index].Value;
            m_BandFunctionGenerator.DoBandCalculation(index);
            switch (bandFuncType)
            {
                case eBandFunctionType.Noise:
                    val = m_BandFunctionGenerator.BandNoise;
                    break;
                case eBandFunctionType.Bdensity:
                    val = m_BandFunctionGenerator.BandDensity;
                    break;
                case eBandFunctionType.Bpower:
                    val = m_BandFunctionGenerator.BandPower;
                    break;
            }
            return val;
        }
        
    }
}
