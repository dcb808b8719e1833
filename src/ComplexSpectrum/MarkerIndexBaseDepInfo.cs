/*
 * Base dependency for marker array parameters that tracks which array element the current resolver
 * pass concerns. ElementFirstChanged records the index a user edited and marks the object changed,
 * and DoneResolvingEvent clears that mark after each resolve. When Adjust runs, GetIndex takes the
 * index from the instigator. Another marker-index dependency supplies its changed index, a
 * selected-marker change supplies the zero-based selected marker, a marker scalar dependency sets
 * the scalar-allowed flag, and any other instigator yields -1. Preset handlers bracket an
 * application preset with the presetting flag.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class MarkerIndexBaseDepInfo : ParameterArrayDepInfo
    {
        #region Fields
        /// <summary>
        /// Index recorded by ElementFirstChanged and exposed through IndexThatChanged, so other
        /// marker-index dependencies can read it in their Adjust.
        /// </summary>
        protected int _IndexInFirstChange = 0;
        /// <summary>
        /// Index worked out in GetIndex, where -1 means the instigator was not marker-related; it
        /// keeps its previous value when there is no instigator or the instigator is a scalar
        /// dependency.
        /// </summary>
        protected int _IndexInAdjust = 0;
        protected bool _HasChanged = false;
        /// <summary>
        /// Set to true by GetIndex when a marker scalar dependency instigates the pass.
        /// </summary>
        protected bool _ScalarAllowed = false;
        protected bool _IsPresettingFlag = false;
        #endregion

        #region Construction
        public MarkerIndexBaseDepInfo(IParameterArray extObj, 
                                      IDataDictionary data,
                                      Type[] superiorList,
                                      IApplication app,
                                      DependencyResolver dependencyResolver)
            : base(extObj, data, superiorList)
        {
            app.Presetting += new EventHandler(app_Presetting);
            app.Presetted += new EventHandler(app_Presetted);
            dependencyResolver.DoneResolvingEvent += new EventHandler(dependencyResolver_DoneResolvingEvent);
            ConnectDataTouchedEvent();
        }
        #endregion

        #region properties
        public int IndexThatChanged
        {
            get { return _IndexInFirstChange; }
        }
        public bool HasChanged
        {
            get { return _HasChanged; }
        }
        #endregion

        #region DependencyInfo Overrides
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            _IndexInFirstChange = indexThatChanged;
            _HasChanged = true;
        }
        public override void Adjust()
        {
            base.Adjust();
            GetIndex();
        }
        #endregion

        #region Overridable methods, called in this file
        public virtual void InitRelatedDepInfo()
        {
        }
        #endregion

        // For presetting, the index is not available,
        // just fill out the element files with defaults.
        // This method is private.
        private void GetIndex()
        {
            // Is someone instigating my Adjust method?
            DependencyInfo instigator = _dependencyResolver.Instigator;

            if (instigator != null)
            {
                MarkerIndexBaseDepInfo info = _dependencyResolver.Instigator as MarkerIndexBaseDepInfo;
                if (info != null)
                {
                    _IndexInAdjust = info.IndexThatChanged;

                }
                else
                {
                    MarkerSelectedDepInfo selInfo = _dependencyResolver.Instigator as MarkerSelectedDepInfo;
                    if (selInfo != null)
                    {
                        // SPEC_SelectedMarker is one-based, so selected marker 1 maps to array
                        // index 0.
                        _IndexInAdjust = _data.SafeGet<IIntParameter>("SPEC_SelectedMarker").Value - 1;
                    }
                    else
                    {
                        MarkerScalarBaseDepInfo scaInfo = _dependencyResolver.Instigator as MarkerScalarBaseDepInfo;
                        if (scaInfo != null)
                        {
                            _ScalarAllowed = true;
                        }
                        else
                        {
                            _IndexInAdjust = -1;
                        }
                    }
                }
            }
        }

        #region Refactor: working-around lack of presetting events
        protected virtual void app_Presetting(object sender, EventArgs e)
        {
            _IsPresettingFlag = true;
        }

        protected virtual void app_Presetted(object sender, EventArgs e)
        {
            _IsPresettingFlag = false;
        }

        /// <summary>
        /// Clearing the flag after each full resolve keeps HasChanged true only during the pass in
        /// which an element was edited.
        /// </summary>
        private void dependencyResolver_DoneResolvingEvent(object sender, EventArgs e)
        {
            _HasChanged = false;
        }
        #endregion
    }
}
