/*
 * Keeps a Boolean clear-history request for the spectrogram and powergram views: Adjust raises it
 * whenever either view's result state is on, and FirstChange lowers it again once it finds it set.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Class that exposes a Boolean parameter to clear spectrogram/powergram history.
    /// </summary>
    public class ClearTraceHistoryDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The superiors here are given by name as strings rather than as types.
        /// </summary>
        private static string[] _superiors = {"SpectrogramViewDepInfo", 
                                              "SpectrogramResultState", 
                                              "PowergramViewDepInfo"}; 
        private IBooleanParameter _clearTraceHistory;
        private IBooleanParameter _spectrogramOn;
        private IBooleanParameter _powergramOn;
        public ClearTraceHistoryDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("ClearTraceHistory"), dict, _superiors)
        {
            _clearTraceHistory = _externalObj as IBooleanParameter;
            _spectrogramOn = dict.SafeGet<IBooleanParameter>("SpectrogramResultState");
            // Only some dictionaries hold the powergram parameter; when the key is absent the
            // field stays null, and Adjust checks for that before reading it.
            _powergramOn = dict.Contains("PvtPowergram") ? dict.SafeGet<IBooleanParameter>("PvtPowergram") : null; 
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            if (_clearTraceHistory.Value)
            {
                // Reset the clear request once it has been handled.
                _clearTraceHistory.Value = false;
                Visited = true;
            }
        }

        public override void Adjust()
        {
            // Either view being on is enough to raise the request; a null powergram counts as off.
            if (_spectrogramOn.Value || (_powergramOn != null && _powergramOn.Value))
            {
                // To reset when spectrogram/powergram is active.
                _clearTraceHistory.Value = true;
            }
        }
    }
}
