/*
 * Computes X-axis display scaling for one result window from its auto-scale limits.
 * XScalingDepInfoBase reads the window's auto flag, reference position and result selection. It
 * takes the minimum and maximum either from a scatter list parameter indexed by the X scatter
 * metric, or from the XAutoScaleMin and XAutoScaleMax arrays indexed by the result.
 * XRefValueDepInfo and XScalePerDivDepInfo write their values from those limits only while auto
 * scaling is on. XAutoScalingDepInfo turns auto scaling off when an edit to either of those two
 * values instigates it.
 */
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Pulse
{
    // The base class for DataObjDepInfo which relates to X scaling
    internal abstract class XScalingDepInfoBase : ScalingDepInfoBase
    {
        // Ctor
        public XScalingDepInfoBase( IDataDictionary data, int resultIndex, string key, string[] superiors )
            : base( data, resultIndex, key, superiors )
        {
        }

        // Is X Scaling auto ?
        protected bool IsAutoScaling()
        {
            // The value is unboxed as bool, so the parameter must hold a bool.
            return (bool) GetValue( "XAutoScaling" );
        }

        // Get X Scaling RefPosition
        protected XRefPositionIQ GetRefPosition()
        {
            return (XRefPositionIQ) GetValue( "XRefPosition" );
        }

        // Get Auto scale max
        protected double GetAutoScaleMax()
        {
            // The result selection decides whether the limits come from scatter data or from the
            // per-result arrays.
            ResultData resultData = (ResultData) GetValue( "WindowResultSelection" );
            if ( PulseMeasurement.IsScatter( resultData ) )
            {
                // The full-range flag switches between the full-range scatter maxima and the
                // regular ones.
                string propStr = _data.SafeGetValue<bool>( "IsScatterPlotBasedOnFullRangeAnalysis" ) ? "FullRangeAnalysisScatterMax" : "ScatterMax";
                // The X scatter metric picks the list element; for example, metric 2 reads the
                // third stored maximum.
                int metric = (int) GetScatterMetric( resultData, "XScatterMetric" );
                return _data.SafeGet<Keysight.SA.Data.SAListParameter<float>>( propStr ).Value[ metric ];
            }
            else
            {
                // Non-scatter results index the array by the ResultData value, so each result type
                // keeps its own limit.
                return _data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>( "XAutoScaleMax" )[ (int) resultData ].Value;
            }
        }

        // Get Auto scale min
        protected double GetAutoScaleMin()
        {
            // Mirrors GetAutoScaleMax, but uses the minimum lists and the XAutoScaleMin array.
            ResultData resultData = (ResultData) GetValue( "WindowResultSelection" );
            if ( PulseMeasurement.IsScatter( resultData ) )
            {
                string propStr = _data.SafeGetValue<bool>( "IsScatterPlotBasedOnFullRangeAnalysis" ) ? "FullRangeAnalysisScatterMin" : "ScatterMin";
                int metric = (int) GetScatterMetric( resultData, "XScatterMetric" );
                return _data.SafeGet<Keysight.SA.Data.SAListParameter<float>>( propStr ).Value[ metric ];
            }
            else
            {
                return _data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>( "XAutoScaleMin" )[ (int) resultData ].Value;
            }
        }
    }
        
    // Dependency implementation for XRefValue
    internal class XRefValueDepInfo : XScalingDepInfoBase
    {
        // Ctor
        public XRefValueDepInfo( IDataDictionary data, int resultIndex )
            : base( data, resultIndex, "XRefValue", GetSuperiors( resultIndex ) )
        {
        }

        // Returns the superior keys
        private static string[] GetSuperiors( int resultIndex )
        {
            // XAutoScaleMax is listed here, so a change to the maximum alone also triggers
            // this adjustment.
            return new string[] {
                "XRefPosition" + resultIndex,
                "XAutoScaling" + resultIndex,
                "XAutoScaleMin",
                "XAutoScaleMax",
                "WindowResultSelection" + resultIndex,
                "ScatterMax",
                "ScatterMin",
                "FullRangeAnalysisScatterMax",
                "FullRangeAnalysisScatterMin",
                "IsScatterPlotBasedOnFullRangeAnalysis",
                "XScatterMetric"
            };
        }

        // dependency adjustment
        public override void Adjust()
        {
            // With manual scaling, the user's reference value is left unchanged.
            if (IsAutoScaling())
            {
                double refValue;
                switch ( GetRefPosition() )
                {
                    case XRefPositionIQ.Center:
                        // Center uses the midpoint; for example, min -10 and max 30 give 10.
                        refValue = ( GetAutoScaleMin() + GetAutoScaleMax() ) / 2.0;
                        break;
                    case XRefPositionIQ.Maximum:
                        refValue = GetAutoScaleMax();
                        break;
                    // Any position other than Center or Maximum takes the minimum.
                    default:
                        refValue = GetAutoScaleMin();
                        break;
                }
                _externalObj.Value = refValue;
            }
        }
    }

    // Dependency implementation for XScalePerDiv
    internal class XScalePerDivDepInfo : XScalingDepInfoBase
    {
        // Ctor
        public XScalePerDivDepInfo( IDataDictionary data, int resultIndex )
            : base( data, resultIndex, "XScalePerDiv", GetSuperiors( resultIndex ) )
        {
        }

        // Returns the superior keys
        private static string[] GetSuperiors( int resultIndex )
        {
            return new string[] {
                "XAutoScaling" + resultIndex,
                "XAutoScaleMin",
                "XAutoScaleMax",
                "WindowResultSelection" + resultIndex,
                "ScatterMax",
                "ScatterMin",
                "FullRangeAnalysisScatterMax",
                "FullRangeAnalysisScatterMin",
                "IsScatterPlotBasedOnFullRangeAnalysis",
                "XScatterMetric"
            };
        }

        // dependency adjustment
        public override void Adjust()
        {
            if (IsAutoScaling())
            {
                // Ten divisions span the auto range; for example, min -10 and max 30 give 4 per
                // division.
                _externalObj.Value = ( GetAutoScaleMax() - GetAutoScaleMin() ) / 10.0;
            }
        }
    }

    // Dependency implementation for XRefPosition
    internal class XRefPositionDepInfo : XScalingDepInfoBase
    {
        // Ctor
        public XRefPositionDepInfo( IDataDictionary data, int resultIndex )
            : base( data, resultIndex, "XRefPosition", null )
        {
        }
    }

    // Dependency implementation for XAutoScaling
    internal class XAutoScalingDepInfo : XScalingDepInfoBase
    {
        // Ctor
        public XAutoScalingDepInfo( IDataDictionary data, int resultIndex )
            : base( data, resultIndex, "XAutoScaling", GetSuperiors( resultIndex ) )
        {
        }

        // Returns the superior keys
        private static string[] GetSuperiors( int resultIndex )
        {
            // Both keys carry the result index, so only edits in this window count.
            return new string[] { "XRefValue" + resultIndex, "XScalePerDiv" + resultIndex };
        }

        // dependency adjustment
        public override void Adjust()
        {
            // only adjust when instigater is in superior list
            if ( _dependencyResolver.Instigator != null && GetSuperiors( ResultIndex ).Contains( _dependencyResolver.Instigator.Name ) )
            {
                // An explicit edit of this window's reference value or scale per division turns
                // auto scaling off, so the edit is not overwritten. Changes instigated elsewhere
                // leave auto scaling as it is.
                _externalObj.Value = false;
            }
        }
    }
}
