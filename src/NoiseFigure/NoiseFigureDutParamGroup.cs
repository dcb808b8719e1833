/*
 * Binds a fixed set of DUT parameters from the data dictionary into a name-keyed table, then
 * overwrites their live values from a stored profile. The keys are NoiseFigureDutProfile.DutKeys
 * plus SignalPathConfigKeys, the latter only when the dictionary contains the signal path config
 * entry. LoadProfile walks every bound key and expects the profile's Parameters dictionary to hold
 * an entry of the same kind under that key.
 */
#region Using directives

using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using static BriroDor.Names;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

#endregion

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// A class consisting of DUT parameters.
    /// </summary>
    public class NoiseFigureDutParamGroup
    {
        #region Fields

        /// <summary>
        /// Map of parameter names to corresponding parameter/parameter array instances
        /// </summary>
        private Hashtable _parameters;

        #endregion

        /// <summary>
        /// Constructs a group of DUT parameters
        /// </summary>
        /// <param name="data"></param>
        public NoiseFigureDutParamGroup(IDataDictionary data)
        {
            _parameters = new Hashtable();

            foreach (string dutParamKey in NoiseFigureDutProfile.DutKeys)
            {
                // Hashtable.Add throws on a repeated key, so each name may appear only once across
                // both key lists.
                _parameters.Add(dutParamKey, data.SafeGet(dutParamKey));
            }

            // Optional Parameter(s)
            if (data.Contains(NameStrings.SignalPathConfig))
            {
                foreach (string signalPathCfgKey in NoiseFigureDutProfile.SignalPathConfigKeys)
                {
                    _parameters.Add(signalPathCfgKey, data.SafeGet(signalPathCfgKey));
                }
            }
        }

        /// <summary>
        /// Load parameter values from a DUT profile.
        /// </summary>
        /// <param name="profile"></param>
        public void LoadProfile(NoiseFigureDutProfile profile)
        {
            Dictionary<String, Object> profileParams = profile.Parameters;

            // Hashtable key order is not defined, so parameters are written in no fixed sequence.
            foreach (string dutParamKey in _parameters.Keys)
            {
                // Parameter Arrays
                IParameterArray parameterArray = _parameters[dutParamKey] as IParameterArray;

                if (parameterArray != null)
                {
                    // The Dictionary indexer throws if the profile lacks this key, so every bound
                    // key must be present in the profile.
                    IParameterArray array = (IParameterArray)profileParams[dutParamKey];
                    // The loop is bounded by the stored array's size, so the live array needs at
                    // least that many elements.
                    for (int i = 0; i < array.Size; ++i)
                    {
                        parameterArray[i].Value = ((IParameterArray)profileParams[dutParamKey])[i].Value;
                    }
                }

                // Parameters
                IParameter parameter = _parameters[dutParamKey] as IParameter;
                if (parameter != null)
                {
                    IListParameter lp = parameter as IListParameter;

                    if (lp != null)
                    {
                        // Enabling first and restoring afterwards lets a disabled list take the
                        // stored value, and it ends with the enabled state saved in the profile.
                        lp.Enabled = true;
                        lp.Value = new ListValue(((IListParameter)profileParams[dutParamKey]).Value.ToArray());
                        lp.Enabled = ((IParameter)profileParams[dutParamKey]).Enabled;
                    }
                    else
                    {
                        // Enum params will generate an Order error if an unavailable value was recalled.
                        // Therefore, set any unavailable values to available before settting to their new default value.
                        IEnumParameter ep = parameter as IEnumParameter;
                        if (ep != null)
                        {
                            IEnumParameter epProfileParam = (IEnumParameter)profileParams[dutParamKey];

                            Enum paramValue = epProfileParam.Value as Enum;

                            EnumMemberInfo memberInfo = ep.GetEnumMemberInfo(paramValue);

                            // Only members that are disabled now but enabled by default get
                            // re-enabled; members disabled by default are left alone.
                            if ((memberInfo != null) &&
                                (!memberInfo.Enabled) &&
                                (memberInfo.DefaultEnableState == true))
                            {
                                memberInfo.Enabled = true;
                            }
                        } 

                        // The same enable, write, restore order as for lists applies to every
                        // other single parameter, including enums.
                        parameter.Enabled = true;
                        parameter.Value = ((IParameter)profileParams[dutParamKey]).Value;
                        parameter.Enabled = ((IParameter)profileParams[dutParamKey]).Enabled;
                    }
                }
            }
        }        
    } // NoiseFigureDutParamGroup class
} // Namespace
