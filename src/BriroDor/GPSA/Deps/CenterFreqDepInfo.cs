using System;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
	/// <v_at_m>
	/// <D>DependencyInfo-derived class to encapsulate the CenterFreq dependencies</D>
	/// </summary>
	public class CFUIDepInfo : DataObjDepInfo
	{
		#region Constructors

		/// <ctor>CFUIDepInfo(IDataDictionary)</ctor>
		///
		/// <R>Creates a new CFUIDepInfo object</R>
		public CFUIDepInfo(IDataDictionary info)
			: base(info["Center Frequency UI"], info, _superiors)
		{
            _centerFreqUI = _externalObj as IFrequencyParameter;
            _zoneCenter = info.SafeGet<IFrequencyParameter>("ZoneCenter");
            _zoneSpanViewOn = info.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            _zoneSpanWindowOn = info.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
        }
		#endregion

        #region DependencyInfo Member Overiddables
        public override void FirstChange()
        {
            base.FirstChange();

            // The zone center follows the UI center only while both the zone span view and its
            // zoom window are on.
            if (_zoneSpanViewOn.Value && _zoneSpanWindowOn.Value)
            {
                _zoneCenter.Value = _centerFreqUI.Value;
            }
        }
        #endregion

        #region data members
        IFrequencyParameter _centerFreqUI;
        IFrequencyParameter _zoneCenter;
        IBooleanParameter _zoneSpanViewOn;
        IBooleanParameter _zoneSpanWindowOn;
        #endregion

        static Type[] _superiors = { };
	}

	/// <v_at_m>
	/// <D>DependencyInfo-derived class to encapsulate the CenterFreq dependencies</D>
	/// </summary>
	public class CenterFreqDepInfo : DataObjDepInfo
	{
		#region Constructors

		/// <ctor>CenterFreqDepInfo(IDataDictionary)</ctor>
		///
		/// <R>Creates a new CenterFreqDepInfo object</R>
		public CenterFreqDepInfo(IDataDictionary info)
			: base(info["Center Frequency"], info, _superiors)
		{
            _cf = _externalObj as IFrequencyParameter;
            _start = info.SafeGet<IFrequencyParameter>("Start Frequency");
            _stop = info.SafeGet<IFrequencyParameter>("Stop Frequency");
            _span = info.SafeGet<IFrequencyParameter>("Span");
            _zoneSpanViewOn = info.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
		    _zoneSpanWindowOn = info.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
		}
		#endregion

		#region DependInfo Overrides
        public override void Adjust()
        {
		    global::Common.DR.DependencyInfo instigator = _dependencyResolver.Instigator;

            if ( (instigator is ZoneSpanZoomWindowOnDepInfo) && _zoneSpanViewOn.Value && _zoneSpanWindowOn.Value )
            {
                IBooleanParameter initialZoneSpanViewSwitch = _data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");
                // Only after the initial view switch has happened does enabling the zoom window
                // move the center to the zone center.
                if (!initialZoneSpanViewSwitch.Value)
                {
                    IFrequencyParameter zoomWindowCenter = _data.SafeGet<IFrequencyParameter>("ZoneCenter");
                    _cf.Value = zoomWindowCenter.Value;
                }
            }

            double xCF = _cf.Value;
            double xStart = 0;
            //if the start freq changed, let's move the cf (uless this is a start freq dep)
		    if (!(instigator is StartUIDepInfo))
		    {
                xStart = xCF - _span.Value / 2;
		        _start.Value = xStart;
		    }
		    else
		    {//this dep is the start freq, so let's use the new val
		        xStart = _start.Value;
		    }

            //check to see if the correction freq changed
            int adjustment = (int)(_start.Value - xStart);
            if (adjustment != 0)
            {
                xCF = _start.Value + (_span.Value / 2);
                _cf.Value = xCF;
            }


            //check to see if the stop freq needs to change
            double xStop = xCF + (_span.Value / 2);
            _stop.Value = xStop;

            //check to see if the correction freq changed
            adjustment = (int)(_stop.Value - xStop);
            if (adjustment != 0)
            {
                xCF = _stop.Value - (_span.Value / 2);
                _cf.Value = xCF;

                //kick the start
                if (instigator is SpanDepInfo)
                {
                    _start.Value = _cf.Value - (_span.Value / 2);
                }
		    }
        }
		#endregion

        #region data members
        IFrequencyParameter _cf;
        IFrequencyParameter _start;
        IFrequencyParameter _stop;
        IFrequencyParameter _span;
        IBooleanParameter _zoneSpanViewOn;
        IBooleanParameter _zoneSpanWindowOn;
        #endregion

        static Type[] _superiors = { typeof(SpanDepInfo), typeof(ZoneCenterDepInfo) };
	}
}
