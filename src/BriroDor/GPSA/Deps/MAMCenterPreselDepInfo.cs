using System;
using System.Collections;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Class which defines the MAM Center Preselector dependencies
    /// </summary>
    internal class MAMCenterPreselDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for MAMCenterPresel Dependencies
        /// </summary>
        /// <param name="info">Data info from the parent measurement</param>
        public MAMCenterPreselDepInfo(IDataDictionary info) :
            base(info["MAMCenterPresel"], info, _superiors, null)
        {
            _mamCenterPresel = (IBooleanParameter)_externalObj;
            Hashtable hash = info.SafeGet<Hashtable>("PlatformDatabase");
            string[] options = hash["Options"] as string[];
            // Only the first option string is used as the frequency option; a null or empty option
            // list would throw here.
            _freqOpt = options[0];
        }

        /// <summary>
        /// if the analyzer has frequency Option 503, the C.F. Pres.Opt parameter is set to Off
        /// </summary>
        public override void FirstChange()
        {
            // With option 503, turning the center-frequency preselector on is undone at once;
            // turning it off is left alone.
            if (_freqOpt == "503" && _mamCenterPresel.Value)
            {
                _mamCenterPresel.Value = false;
            }
        }

        string _freqOpt;
        static Type[] _superiors = new Type[] { };
        IBooleanParameter _mamCenterPresel = null;
    }
}
