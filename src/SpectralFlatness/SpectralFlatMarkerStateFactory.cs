/*
 * Creates the marker search actions of the spectral flatness measurement. These are all-off,
 * maximum, next peak, next left, next right, minimum and peak-to-peak. Each is an ImmediateAction
 * whose callback is a method on the supplied data handler, bound to a SCPI command under
 * :CALCulate:FLATness:MARKer. Each is also added to the inherited DataDictionary under a string
 * key so other code can find it. The base class receives the FLATness name, the marker count, the
 * parameter array types, the trace and the handler.
 */
using System;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.SpectralFlatness
{
    [DesignerCategory("")]
    public class SpectralFlatMarkerStateFactory : CommonMarkerStateFactory
    {
        #region Constants
        public const int TOTAL_MARKER_NUM = 12;
        #endregion

        #region Member variables
        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerPkToPk;
        private SpectralFlatnessMeasurement m_Meas;
        #endregion

        public SpectralFlatMarkerStateFactory(SpectralFlatnessMeasurement meas, Int32 markerCount, SpectralFlatnessMarkerDataHandler dataHandler)
            : base("FLATness", markerCount, typeof(ExtendedDoubleParameterArray), typeof(ExtendedDoubleParameterArray),
            MarkerTrace.FLATness,  dataHandler)
        {
            // Built from markerCount, so a count of 12 gives ":CALCulate:FLATness:MARKer<12>".
            // Each search action then appends a suffix, for example ":MAXimum:NEXT".
            string baseCmd = ":CALCulate:FLATness:MARKer" + "<" + markerCount.ToString() + ">";
            m_Meas = meas;
            // m_markerAOff is inherited. Its callback takes no marker index, unlike the search
            // actions, and its command puts nothing between the angle brackets instead of
            // markerCount.
            this.m_markerAOff = new ImmediateAction();
            this.m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(this.m_markerAOff,
                             ":CALCulate:FLATness:MARKer" + "<" + "" + ">" + ":AOFF");
            this.DataDictionary.Add("AllOffAction", this.m_markerAOff);

            #region "Between" and its sub parameters
            // The search actions are marked IsArray and use PeakSearchDelegate, so the callback
            // receives an Int32 marker index. None of them takes method or SCPI parameters.
            this.m_markerMax = new ImmediateAction();
            this.m_markerMax.CustomerVisible = true;
            this.m_markerMax.DisabledErrorMessage = "";
            this.m_markerMax.IsArray = true;
            this.m_markerMax.MethodParameters = null;
            this.m_markerMax.ScpiParameters = null;
            this.m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);
            meas.ScpiExtender.SetImmediateActionCommand(this.m_markerMax,
                                baseCmd + ":MAXimum");

            // The next-peak action calls PeakSearchNext and is bound to ":MAXimum:NEXT".
            this.m_markerNextLower = new ImmediateAction();
            this.m_markerNextLower.CustomerVisible = true;
            this.m_markerNextLower.DisabledErrorMessage = "";
            this.m_markerNextLower.IsArray = true;
            this.m_markerNextLower.MethodParameters = null;
            this.m_markerNextLower.ScpiParameters = null;
            this.m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext);
            meas.ScpiExtender.SetImmediateActionCommand(this.m_markerNextLower,
                                baseCmd + ":MAXimum:NEXT");

            // The left and right variants call PeakSearchNextLeft and PeakSearchNextRight and end
            // in ":MAXimum:LEFT" and ":MAXimum:RIGHt".
            this.m_markerNextLeft = new ImmediateAction();
            this.m_markerNextLeft.CustomerVisible = true;
            this.m_markerNextLeft.DisabledErrorMessage = "";
            this.m_markerNextLeft.IsArray = true;
            this.m_markerNextLeft.MethodParameters = null;
            this.m_markerNextLeft.ScpiParameters = null;
            this.m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft);
            meas.ScpiExtender.SetImmediateActionCommand(this.m_markerNextLeft,
                                baseCmd + ":MAXimum:LEFT");

            this.m_markerNextRight = new ImmediateAction();
            this.m_markerNextRight.CustomerVisible = true;
            this.m_markerNextRight.DisabledErrorMessage = "";
            this.m_markerNextRight.IsArray = true;
            this.m_markerNextRight.MethodParameters = null;
            this.m_markerNextRight.ScpiParameters = null;
            this.m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight);
            meas.ScpiExtender.SetImmediateActionCommand(this.m_markerNextRight,
                                baseCmd + ":MAXimum:RIGHt");

            this.m_markerMin = new ImmediateAction();
            this.m_markerMin.CustomerVisible = true;
            this.m_markerMin.DisabledErrorMessage = "";
            this.m_markerMin.IsArray = true;
            this.m_markerMin.MethodParameters = null;
            this.m_markerMin.ScpiParameters = null;
            this.m_markerMin.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin);
            meas.ScpiExtender.SetImmediateActionCommand(this.m_markerMin,
                                baseCmd + ":MINimum");

            // Peak-to-peak calls PeakSearchPkToPk and is bound to the ":PTPeak" suffix.
            this.m_markerPkToPk = new ImmediateAction();
            this.m_markerPkToPk.CustomerVisible = true;
            this.m_markerPkToPk.DisabledErrorMessage = "";
            this.m_markerPkToPk.IsArray = true;
            this.m_markerPkToPk.MethodParameters = null;
            this.m_markerPkToPk.ScpiParameters = null;
            this.m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk);
            meas.ScpiExtender.SetImmediateActionCommand(this.m_markerPkToPk,
                                baseCmd + ":PTPeak");


            #endregion

            // m_markerCoupling comes from the base class; here it is only made visible to the
            // customer.
            this.m_markerCoupling.CustomerVisible = true;
            // Other code finds these actions by these exact key strings, so renaming a key breaks
            // that lookup.
            this.DataDictionary.Add("PeakSearchAction", this.m_markerMax);
            this.DataDictionary.Add("NextPeakAction", this.m_markerNextLower);
            this.DataDictionary.Add("NextPeakLeftAction", this.m_markerNextLeft);
            this.DataDictionary.Add("NextPeakRightAction", this.m_markerNextRight);
            this.DataDictionary.Add("MinSearchAction", this.m_markerMin);
            this.DataDictionary.Add("PeakToPeakAction", this.m_markerPkToPk);
        }

        #region Delegates
        /// <summary>
        /// Handler methods such as PeakSearchMax must take a single Int32 and return void to be
        /// wrapped by this delegate.
        /// </summary>
        private delegate void PeakSearchDelegate(Int32 index);
        #endregion
    }
}
