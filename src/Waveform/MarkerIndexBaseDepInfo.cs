/*
 * Base for dep infos owning a per-marker parameter array that track which marker index a
 * resolution pass concerns. When an element first changes, its index and a changed flag are stored
 * for dependants to read. On Adjust the index is taken from the instigator: another node of this
 * type passes its changed index, the one-based selected marker is converted to zero-based, a
 * scalar instigator sets a permission flag, and anything else gives -1. The changed flag is
 * cleared when the resolver finishes, and preset events toggle a presetting flag.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.Waveform
{
    public class MarkerIndexBaseDepInfo: ParameterArrayDepInfo
    {
        protected int m_IndexInFirstChange;
        protected int m_IndexInAdjust;
        protected bool m_HasChanged;
        protected bool m_ScalarAllowed;
        protected bool m_IsPresettingFlag;

        /// <summary>
        /// Subscribes to the application's preset events and the given resolver's done event, so
        /// those sources keep a reference to this instance.
        /// </summary>
        public MarkerIndexBaseDepInfo(IParameterArray extObj, 
                                      BriroDor.InstInterfaces.IDataDictionary data,
                                      Type[] superiorList,
                                      IApplication app,
                                      DependencyResolver dependencyResolver)
            :base(extObj, data, superiorList)
        {
            app.Presetting += new EventHandler(app_Presetting);
            app.Presetted += new EventHandler(app_Presetted);
            dependencyResolver.DoneResolvingEvent += new EventHandler(dependencyResolver_DoneResolvingEvent);

            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Read by dependants during their Adjust; holds the last first-changed index and, unlike
        /// HasChanged, is not reset when resolving is done.
        /// </summary>
        public int IndexThatChanged 
        {
            get { return m_IndexInFirstChange; }
        }

        public bool HasChanged
        {
            get { return m_HasChanged; }
        }


        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Save the index
            m_IndexInFirstChange = indexThatChanged;
            m_HasChanged = true;
        }
        public override void Adjust()
        {
            
	        base.Adjust();

            // Get the index from the dep info we are listening to
            GetIndex();
        }

        public virtual void InitRelatedDepInfo()
        {
        }

        private void GetIndex()
        {
            // With no instigator, neither the index nor the scalar flag changes.
            if (_dependencyResolver.Instigator != null)
            {
                // Another marker-index node is tried first; the selected-marker and scalar cases
                // are reached only when that cast fails.
                MarkerIndexBaseDepInfo indexObj = _dependencyResolver.Instigator as MarkerIndexBaseDepInfo;
                if (indexObj != null)
                {
                    m_IndexInAdjust = indexObj.IndexThatChanged;
                }
                else
                {
                    MarkerSelectedDepInfo selectObj = 
                        _dependencyResolver.Instigator as MarkerSelectedDepInfo;
                    if(selectObj != null)
                    {
                        //  Load the corresponding parameters that need to be adjusted to represent the selected marker's state
                        m_IndexInAdjust = _data.SafeGet<IIntParameter>
                                            ("WAV_SelectedMarker").Value - 1; // the console is one based
                    }
                    else
                    {
                        MarkerScalarBaseDepInfo  scalarObj = 
                            _dependencyResolver.Instigator as MarkerScalarBaseDepInfo;
                        if(scalarObj != null)
                        {
                  			// A scalar instigator only sets m_ScalarAllowed and keeps the index
                  			// from the previous pass.
                  			m_ScalarAllowed = true;
                        }
                        else
                        {
                            // -1 marks that no specific marker applies to this pass.
                            m_IndexInAdjust = -1;
                        }
                    }
                }
            }
        }

        protected virtual void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected virtual void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        private void dependencyResolver_DoneResolvingEvent(object sender, 
                                                           EventArgs e)
        {
            // Reset has changed.
            m_HasChanged = false;
        }
    }
}
