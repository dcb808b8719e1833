/*
 * Sets up the monitor spectrum measurement for MeasMode.CDMA1XEVDO with a 2 MHz span, gating off,
 * 30 kHz resolution bandwidth and 300 kHz video bandwidth. InitializeDataObjects applies these
 * values when the data objects are built. On the first setup, OnSetup applies the gate and
 * bandwidth values again, before the base setup runs; a boolean flag kept in the data dictionary
 * tracks that first run. Dependency setup drops the inherited gate length rule and adds the mode's
 * own rules.
 */
using BriroDor.Measurements;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MonitorSpectrum;
using BriroDor.Application.CDMA1XEVDO;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class Cdma1xevMonitorSpectrum : MonitorSpecMeasurement
    {
        public Cdma1xevMonitorSpectrum(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.CDMA1XEVDO)
        {
        }

        protected override void InitializeDataObjects()
        {
            base.InitializeDataObjects();

            // 2 MHz span; the default and the current value are both set so that a preset gives
            // back the same figure.
            m_span.DefaultValue = 2e6;
            this.m_span.Value = 2e6;

            // Gate view and gate state are both off, as default and as current value.
            Keysight.SA.Data.IBooleanParameter param = _dataDictionary.SafeGet<IBooleanParameter>("GateView");
            param.DefaultValue = false;
            param.Value = param.DefaultValue;

            param = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            param.DefaultValue = false;
            param.Value = param.DefaultValue;

            // Resolution bandwidth is 30 kHz and video bandwidth is 300 kHz, ten times larger.
            IFrequencyParameter resBw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            resBw.DefaultValue = 30000;
            resBw.Value = resBw.DefaultValue;

            IFrequencyParameter videoBw = _dataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth");
            videoBw.DefaultValue = 300000;
            videoBw.Value = videoBw.DefaultValue;
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            // Removal is by the type's name and comes after the base call, so a rule the base
            // registered under that name is dropped.
            this.DependencyResolver.Remove(typeof(GateLengthDepInfo).Name);

            CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(this.DependencyResolver, this.DataDictionary, this);
        }

        protected override void OnSetup()
        {
            // The first-run flag lives in the data dictionary, so it keeps its value across
            // OnSetup calls. The as casts yield null if an entry is missing or has another type.
            IBooleanParameter firstRun = this.DataDictionary["MonotorSpectrumFirstRun"] as IBooleanParameter;
            IBooleanParameter gateState = this.DataDictionary["GateState"] as IBooleanParameter;

            // The flag is set to true at the top of the block, so later setups skip it until
            // something else clears the flag.
            if (!firstRun.Value)
             {
                 firstRun.Value = true;
                 gateState.DefaultValue = false;
                 gateState.Value = false;

                 IFrequencyParameter resBw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
                 resBw.DefaultValue = 30000;
                 resBw.Value = resBw.DefaultValue;

                 IFrequencyParameter videoBw = _dataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth");
                 videoBw.DefaultValue = 300000;
                 videoBw.Value = videoBw.DefaultValue;
             }

            // The base setup runs after the CDMA values are in place, so it sees them.
            base.OnSetup();
        }
    }

}
