using System;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Display;


namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Derives the displayed marker position from the absolute point index. It is the absolute
    /// index in normal mode and the offset from the reference marker in delta mode.
    /// </summary>
    public class MarkerXPositionDepInfo : MarkerIndexBaseDepInfo
    {
        private IDoubleParameterArray _MarkerXPositionAbs;
        private IDoubleParameterArray _MarkerXPosition;
        private IEnumParameterArray _MarkerMode;
        private IIntParameterArray _RelativeTo;
        private IBooleanParameterArray _Is_A_RelativeMarker;

        private bool _NeedAllSyncWithXPosAbs = false; //only for ON->OFF in delta
        private bool _RefMarkerActivated = false;
        private bool _IsActuallyNORM = false;


        public MarkerXPositionDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base( data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPosition"), data, _superiors, app, theDR)
        {
            _MarkerXPositionAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            _MarkerXPosition = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPosition");
            _MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            _RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            _Is_A_RelativeMarker = data.SafeGet<IBooleanParameterArray>("SPEC_IsRelativeToMarker");
        }

        public bool NeedAllSyncWithXPosAbs
        {
            get
            {
                return _NeedAllSyncWithXPosAbs;
            }
            set
            {
                _NeedAllSyncWithXPosAbs = value;
            }
        }


        /// <summary>
        /// If delta reference is turned ON, set this to true.
        /// If this is set to true, the delta reference depInfo should set the position for the reference marker.
        /// </summary>
        public bool RefMarkerActivated
        {
            get
            {
                return _RefMarkerActivated;
            }
            set
            {
                _RefMarkerActivated = value;
            }
        }

        /// <summary>
        /// Force the behavior to be norm even though the marker is in delta mode.
        /// This is set when the marker trace changes.
        /// </summary>
        public bool IsActuallyNORM
        {
            get
            {
                return _IsActuallyNORM;
            }
            set
            {
                _IsActuallyNORM = value;
            }
        }

        #region IDepInfo implementation

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // When a reference marker moves, each delta marker that points to it (RelativeTo is
            // 1-based) keeps its absolute position, and its relative offset is recomputed.
            if (_Is_A_RelativeMarker[_IndexInFirstChange].Value == true)
            {
                for (int i = 0; i < 12; ++i)
                {
                    if ((i != _IndexInFirstChange) && (eMarkerMode)_MarkerMode[i].Value == eMarkerMode.Delta &&
                        _RelativeTo[i].Value == _IndexInFirstChange + 1)
                    {
                        //Absolute position is just the sum of marker position in delata mode and reference position.    
                        double newRelativePos = _MarkerXPositionAbs[i].Value - _MarkerXPosition[_IndexInFirstChange].Value;
                        _MarkerXPosition[i].Value = newRelativePos;

                    }
                }
            }

        }

        public override void Adjust()
        {
            base.Adjust();
            // Set by the absolute-position preset path. All 12 positions are copied straight from
            // the absolute ones, and the flag is cleared either way so it lasts only one Adjust.
            if (_NeedAllSyncWithXPosAbs && _IsPresettingFlag)
            {
                _NeedAllSyncWithXPosAbs = false;
                for (int j = 0; j < 12; ++j)
                {
                    _MarkerXPosition[j].Value = _MarkerXPositionAbs[j].Value;
                }
                return;
            }
            else
            {
                _NeedAllSyncWithXPosAbs = false;
            }
            int index = _IndexInAdjust;
            if (index < 0)
            {
                return;
            }
            // The && binds tighter than ||, so IsActuallyNORM alone forces the normal copy. It is
            // a one-shot flag and is cleared here.
            if (((eMarkerMode)_MarkerMode[index].Value != eMarkerMode.Delta) && !_RefMarkerActivated || _IsActuallyNORM)
            {
                _IsActuallyNORM = false;
                _MarkerXPosition[index].Value = _MarkerXPositionAbs[index].Value; //normal behavior
            }
            else
            {
                int reftomkr = _RelativeTo[index].Value - 1;

                //Absolute position is just the sum of marker position in delata mode and reference position.
                double refPos = _MarkerXPositionAbs[index].Value - _MarkerXPositionAbs[reftomkr].Value;
                _MarkerXPosition[index].Value = refPos;
                // The reference marker takes its absolute position once, right after it is
                // activated.
                if (_RefMarkerActivated)
                {
                    _RefMarkerActivated = false;
                    _MarkerXPosition[reftomkr].Value = _MarkerXPositionAbs[reftomkr].Value;

                }
            }

            // Delta markers that use this marker as their reference are re-offset against its new
            // absolute position.
            if (_Is_A_RelativeMarker[index].Value == true)
            {
                for (int i = 0; i < 12; ++i)
                {
                    if ((i != index) && (eMarkerMode)_MarkerMode[i].Value == eMarkerMode.Delta &&
                        _RelativeTo[i].Value == index + 1)
                    {
                        //Absolute position is just the sum of marker position in delata mode and reference position.    
                        double newRelativePos = _MarkerXPositionAbs[i].Value - _MarkerXPositionAbs[index].Value;
                        _MarkerXPosition[i].Value = newRelativePos;

                    }
                }
            }


        }

        #endregion


        private static Type[] _superiors  =
        { 
            typeof(MarkerXPositionAbsDepInfo),
        };
    }

}
