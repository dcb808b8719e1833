/*
 * Computes Y-axis display scaling for one result window from its auto-scale limits.
 * YScalingDepInfoBase reads the window's auto flag, reference position and result selection. It
 * takes the minimum and maximum either from a scatter list parameter indexed by the Y scatter
 * metric, or from the YAutoScaleMin and YAutoScaleMax arrays indexed by the result.
 * YRefValueDepInfo and YScalePerDivDepInfo write the YRefValueArray and YScalePerDivArray values
 * only while auto scaling is on. YAutoScalingDepInfo turns auto scaling off when an edit to either
 * of those values instigates it.
 */
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Pulse
{
    // The base class for DataObjDepInfo which relates to Y scaling
    internal abstract class YScalingDepInfoBase : ScalingDepInfoBase
    {
        // Ctor
        protected YScalingDepInfoBase(IDataDictionary data, int resultIndex, string key, string[] superiors)
            : base(data, resultIndex, key, superiors)
        {
        }

        // Is Y Scaling auto ?
        protected bool IsAutoScaling()
        {
            // The value is unboxed as bool, so the parameter must hold a bool.
            return ( bool )GetValue( "YAutoScaling" );
        }

        // Get Y Scaling RefPosition
        protected YRefPositionIQ GetRefPosition()
        {
            return ( YRefPositionIQ )GetValue( "YRefPosition" );
        }

        // Get Auto scale max
        protected double GetAutoScaleMax()
        {
            // The result selection decides whether the limits come from scatter data or from the
            // per-result arrays.
            ResultData resultData = ( ResultData )GetValue( "WindowResultSelection" );
            if ( PulseMeasurement.IsScatter( resultData ) )
            {
                // The full-range flag switches between the full-range scatter maxima and the
                // regular ones.
                string propStr = _data.SafeGetValue<bool>( "IsScatterPlotBasedOnFullRangeAnalysis" ) ? "FullRangeAnalysisScatterMax" : "ScatterMax";
                // The Y scatter metric picks the list element; for example, metric 1 reads the
                // second stored maximum.
                int metric = ( int )GetScatterMetric( resultData, "YScatterMetric" );
                return _data.SafeGet<Keysight.SA.Data.SAListParameter<float>>( propStr ).Value[ metric ];
            }
            else
            {
                // Non-scatter results index the array by the ResultData value, so each result type
                // keeps its own limit.
                return _data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>( "YAutoScaleMax" )[ ( int )resultData ].Value;
            }
        }

        // Get Auto scale min
        protected double GetAutoScaleMin()
        {
            // Mirrors GetAutoScaleMax, but uses the minimum lists and the YAutoScaleMin array.
            ResultData resultData = ( ResultData )GetValue( "WindowResultSelection" );
            if ( PulseMeasurement.IsScatter( resultData ) )
            {
                string propStr = _data.SafeGetValue<bool>( "IsScatterPlotBasedOnFullRangeAnalysis" ) ? "FullRangeAnalysisScatterMin" : "ScatterMin";
                int metric = ( int )GetScatterMetric( resultData, "YScatterMetric" );
                return _data.SafeGet<Keysight.SA.Data.SAListParameter<float>>( propStr ).Value[ metric ];
            }
            else
            {
                return _data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>( "YAutoScaleMin" )[ ( int )resultData ].Value;
            }
        }
    }

    // Dependency implementation for YRefValue
    internal class YRefValueDepInfo : YScalingDepInfoBase
    {
        // Ctor
        public YRefValueDepInfo( IDataDictionary data, int resultIndex )
            : base( data, resultIndex, "YRefValueArray", GetSuperiors( resultIndex ) )
        {
        }

        // Returns the superior keys
        private static string[] GetSuperiors( int resultIndex )
        {
            // YAutoScaleMax is listed, so a change to the maximum alone also starts this
            // adjustment.
            return new string[] {
                "YRefPosition" + resultIndex,
                "YAutoScaling" + resultIndex,
                "YAutoScaleMin",
                "YAutoScaleMax",
                "WindowResultSelection" + resultIndex,
                "ScatterMax",
                "ScatterMin",
                "FullRangeAnalysisScatterMax",
                "FullRangeAnalysisScatterMin",
                "IsScatterPlotBasedOnFullRangeAnalysis",
                "YScatterMetric"
            };
        }

        // dependency adjustment
        public override void Adjust()
        {
            // With manual scaling, the user's reference value is left unchanged.
            if (IsAutoScaling())
            {
                double refValue;
                switch (GetRefPosition())
                {
                    case YRefPositionIQ.Center:
                        // Center uses the midpoint; for example, min -100 and max 0 give -50.
                        refValue = (GetAutoScaleMin() + GetAutoScaleMax()) / 2.0;
                        break;
                    case YRefPositionIQ.Minimum:
                        refValue = GetAutoScaleMin();
                        break;
                    // Any position other than Center or Minimum takes the maximum, whereas the X
                    // axis's default branch takes the minimum.
                    default:
                        refValue = GetAutoScaleMax();
                        break;
                }
                _externalObj.Value = refValue;
            }
        }
    }

    // Dependency implementation for YScalePerDiv
    internal class YScalePerDivDepInfo : YScalingDepInfoBase
    {
        // Ctor
        public YScalePerDivDepInfo( IDataDictionary data, int resultIndex )
            : base( data, resultIndex, "YScalePerDivArray", GetSuperiors( resultIndex ) )
        {
        }

        // Returns the superior keys
        private static string[] GetSuperiors( int resultIndex )
        {
            return new string[] {
                "YAutoScaling" + resultIndex,
                "YAutoScaleMin",
                "YAutoScaleMax",
                "WindowResultSelection" + resultIndex,
                "ScatterMax",
                "ScatterMin",
                "FullRangeAnalysisScatterMax",
                "FullRangeAnalysisScatterMin",
                "IsScatterPlotBasedOnFullRangeAnalysis",
                "YScatterMetric"
            };
        }

        // dependency adjustment
        public override void Adjust()
        {
            if ( IsAutoScaling() )
            {
                // Ten divisions span the auto range; for example, min -100 and max 0 give 10 per
                // division.
                _externalObj.Value = ( GetAutoScaleMax() - GetAutoScaleMin() ) / 10.0;
            }
        }
    }

    // Dependency implementation for YRefPosition
    internal class YRefPositionDepInfo : YScalingDepInfoBase
    {
        // Ctor
        public YRefPositionDepInfo( IDataDictionary data, int resultIndex)
            : base(data, resultIndex, "YRefPosition", null)
        {
        }
    }

    // Dependency implementation for YAutoScaling
    internal class YAutoScalingDepInfo : YScalingDepInfoBase
    {
        // Ctor
        public YAutoScalingDepInfo( IDataDictionary data, int resultIndex )
            : base( data, resultIndex, "YAutoScaling", GetSuperiors( resultIndex ) )
        {
        }

        // Returns the superior keys
        private static string[] GetSuperiors( int resultIndex )
        {
            // Both keys carry the result index, so only edits in this window count.
            return new string[] { "YRefValueArray" + resultIndex, "YScalePerDivArray" + resultIndex };
        }

        // dependency adjustment
        public override void Adjust()
        {
            // only adjust when instigater is in superior list
            if ( _dependencyResolver.Instigator!=null && GetSuperiors( ResultIndex ).Contains( _dependencyResolver.Instigator.Name ) )
            {
                // An explicit edit of this window's reference value or scale per division turns
                // auto scaling off, so the edit is not overwritten. Changes instigated elsewhere
                // leave auto scaling as it is.
                _externalObj.Value = false;
            }
        }
    }
}
