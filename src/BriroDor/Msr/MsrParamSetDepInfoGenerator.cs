/*
 * Adds dependency-resolver entries, and produces their names, for one parameter key across the
 * parameter-set dictionaries of all seven radio formats. The constructor fixes the list of
 * dictionary-key arrays. AddAllCommonDictionaryParamDepInfo and
 * CreateAllCommonDictionaryParamDepInfoNames both walk this list and skip the LTE FDD or LTE TDD
 * array when its ignore flag is set. Every name is a dictionary name, a space, and the parameter
 * key.
 */
using System;
using System.Collections.Generic;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Measurements.VSA;

namespace BriroDor.Msr
{
    public class MsrParamSetDepInfoGenerator
    {
        /// <summary>
        /// The ignore checks compare by reference against the MsrKeyStrings arrays, so this list
        /// must hold those same array instances.
        /// </summary>
        private List<string[]> _listOfFormatDicKeys; 

        public bool IgnoreLteFdd { get; set; }
        public bool IgnoreLteTdd { get; set; }

        public MsrParamSetDepInfoGenerator()
        {
            IgnoreLteFdd = false;
            IgnoreLteTdd = false;

            _listOfFormatDicKeys = new List<string[]>
                                       {
                                           MsrKeyStrings.LteFddParamSet,
                                           MsrKeyStrings.WcdmaParamSet,
                                           MsrKeyStrings.GsmParamSet,
                                           MsrKeyStrings.Cdma2kParamSet,
                                           MsrKeyStrings.EvdoParamSet,
                                           MsrKeyStrings.LteTddParamSet,
                                           MsrKeyStrings.TdscdmaParamSet
                                       };
        }

        public void AddAllCommonDictionaryParamDepInfo(IDependencyResolver dependencyResolver, IDataDictionary dic, string paramKeyName)
        {
            foreach(var dicKeys in _listOfFormatDicKeys)
            {
                if (IgnoreLteFdd && dicKeys.Equals(MsrKeyStrings.LteFddParamSet))
                {
                    continue;
                }

                if (IgnoreLteTdd && dicKeys.Equals(MsrKeyStrings.LteTddParamSet))
                {
                    continue;
                }

                AddDictionaryParamDepInfo(dependencyResolver, dic, dicKeys, paramKeyName);
            }
        }

        /// <summary>
        /// For each named sub-dictionary, the key is looked up: a single parameter gets a
        /// PureSuperiorDepInfo, a parameter array gets a PureSuperiorArrayDepInfo, and anything
        /// else is skipped. The entry name uses the dictionary's own Name, so a dictionary named
        /// "A" with the key "B" gives "A B".
        /// </summary>
        public static void AddDictionaryParamDepInfo(IDependencyResolver dependencyResolver, IDataDictionary appDic,
            string[] dicNames, string paramKeyName)
        {
            foreach (var dicName in dicNames)
            {
                var dic = appDic.SafeGet<IDataDictionary>(dicName);
                var sub = dic.SafeGet(paramKeyName);

                var dependencyInfoName = CreateDicParamDepInfoName(((ISaveRecallable)dic).Name, paramKeyName);

                // add an item
                var paramItem = sub as IParameter;
                if (paramItem != null)
                {
                    dependencyResolver.Add(new PureSuperiorDepInfo(dic, paramKeyName, dependencyInfoName));
                    continue;
                }

                // add array items
                var arrayItem = sub as IParameterArray;
                if (arrayItem != null)
                {
                    var depInfo = new PureSuperiorArrayDepInfo(dic, paramKeyName, dependencyInfoName);
                    dependencyResolver.Add(depInfo);
                }
            }
        }



        private static string CreateDicParamDepInfoName(string dicName, string paramKeyName)
        {
            return dicName + " " + paramKeyName;
        }

        public IList<string> CreateAllCommonDictionaryParamDepInfoNames(string paramKeyName)
        {
            return DoCreateAllCommonDictionaryParamDepInfoNames(paramKeyName);
        }

        /// <summary>
        /// Unlike the entries added above, these names are built from the key strings in
        /// _listOfFormatDicKeys, not from the dictionaries' Name properties.
        /// </summary>
        public IList<string> DoCreateAllCommonDictionaryParamDepInfoNames(string paramKeyName)
        {
            var depenInfoNames = new List<string>();

            foreach (var lookupKeys in _listOfFormatDicKeys)
            {
                AddDepInfoNames(depenInfoNames, lookupKeys, paramKeyName);
            }

            return depenInfoNames;
        }

        private void AddDepInfoNames(ICollection<string> names, IEnumerable<string> dicNames, string paramKeyName)
        {
            foreach (var dicName in dicNames)
            {
                // The check tests the whole array rather than the current element, so an ignored
                // format contributes no names at all.
                if (IgnoreLteFdd && dicNames.Equals(MsrKeyStrings.LteFddParamSet))
                {
                    continue;
                }

                if (IgnoreLteTdd && dicNames.Equals(MsrKeyStrings.LteTddParamSet))
                {
                    continue;
                }

                names.Add(CreateDicParamDepInfoName(dicName, paramKeyName));
            }
        }
        
    }
}
