/*
 * Keeps list parameters, each holding a device's offset values as one list, in step with the
 * per-offset array parameters they mirror. Element 0 of a list array is BTS and element 1 is MS.
 * When a list is first edited, its contents are loaded into the matching array. For double and int
 * arrays the values are then limit-checked, and the list is rewritten from the array if that check
 * fails or the lengths differ. When the "CoptMsToBts" flag is set, an MS edit is also copied to
 * the BTS list and its array. Adjust goes the other way: it rewrites a list from its array when a
 * superior array changes. Each value type has an array-based form covering both devices and a
 * per-device form built on one list element.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Has no state of its own. Adjust just raises a change, so a change in any of the given
    /// superiors is passed on as a change of this dep info.
    /// </summary>
    public class IntegratedParamArrayInstigatorDepInfo: SADepInfo
    {
        public IntegratedParamArrayInstigatorDepInfo(string[] superiors,string depInfoName) :
            base(superiors,  depInfoName)
        {
        }
        public override void Adjust()
        {
            OnChanged(this,EventArgs.Empty);
        }
    }

    /// <summary>
    /// Covers both elements of a double-valued list array. The two superiors are the BTS and MS
    /// array dep infos, and their names are kept to tell which one triggered Adjust.
    /// </summary>
    public class ListParamArrayWithDoubleArraySuperiorsDepInfo : ParameterArrayDepInfo
    {
        private IListParameterArray m_listParameterArray;
        private IDoubleParameterArray m_paramArrayMS;
        private IDoubleParameterArray m_paramArrayBTS;
        private string m_superiorNameBTS;
        private string m_superiorNameMS;
        private readonly IBooleanParameter _copyMsToBts;



        public ListParamArrayWithDoubleArraySuperiorsDepInfo(IDataDictionary dictionary, string listParamArrayName, string paramArrayBTSName, string paramArrayMSName, string superiorNameBTS, string superiorNameMS, string depInfoName) :
            base(dictionary, listParamArrayName, new string[] { superiorNameBTS, superiorNameMS }, depInfoName)
        {
            this.m_listParameterArray = _data.SafeGet<IListParameterArray>(listParamArrayName);
            this.m_paramArrayBTS = _data.SafeGet<IDoubleParameterArray>(paramArrayBTSName);
            this.m_paramArrayMS = _data.SafeGet<IDoubleParameterArray>(paramArrayMSName);

            this.m_superiorNameBTS = superiorNameBTS;
            this.m_superiorNameMS = superiorNameMS;
            _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }

        /// <summary>
        /// A rejected or wrongly sized list is rewritten from the array, so the list never keeps a
        /// value the array did not accept. With the copy flag set, an MS edit overwrites the BTS
        /// list and then reloads the BTS array from it.
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            //MS (Index==1)
            if (index == 1)
            {
                SemUtilities.GetOffsetList<double>(m_paramArrayMS, m_listParameterArray[index]);

                bool retVal = SemUtilities.CheckDoubleValueLimitAndQuantize(m_listParameterArray[index], m_paramArrayMS);

                if ((!retVal) || (m_listParameterArray[index].Value.Length != m_paramArrayMS.Size ))
                {
                    SemUtilities.SetOffsetList<double>(m_listParameterArray[index], m_paramArrayMS);
                }

                if (_copyMsToBts.Value)
                {
                    SemUtilities.CopyOffsetList<double>(m_listParameterArray[0], m_listParameterArray[index]);
                    SemUtilities.GetOffsetList<double>(m_paramArrayBTS, m_listParameterArray[0]);
                }
            }
            else//BTS (Index==0)
            {
                SemUtilities.GetOffsetList<double>(m_paramArrayBTS, m_listParameterArray[index]);

                bool retVal = SemUtilities.CheckDoubleValueLimitAndQuantize(m_listParameterArray[index], m_paramArrayBTS);
                if ((!retVal) || (m_listParameterArray[index].Value.Length != m_paramArrayBTS.Size))
                {
                    SemUtilities.SetOffsetList<double>(m_listParameterArray[index], m_paramArrayBTS);
                }
            }
        }


        public override void Adjust()
        {
            // With an instigator, only the list matching it is refreshed. Any instigator whose
            // name is not the MS superior name is treated as BTS.
            if (_dependencyResolver.Instigator == null)//first change; when BMF loads
            {
                SemUtilities.SetOffsetList<double>(m_listParameterArray[1], m_paramArrayMS);
                SemUtilities.SetOffsetList<double>(m_listParameterArray[0], m_paramArrayBTS);
            }
            else
            {
                if (_dependencyResolver.Instigator.Name == m_superiorNameMS)
                {
                    SemUtilities.SetOffsetList<double>(m_listParameterArray[1], m_paramArrayMS);
                }
                else
                {
                    SemUtilities.SetOffsetList<double>(m_listParameterArray[0], m_paramArrayBTS);
                }
            }
        }
    }

    /// <summary>
    /// Works on one element, chosen by radioDeviceIndex, of a double-valued list array, with
    /// free-form superiors. Optional auto and counter arrays supply extra inputs for reading the
    /// list and for the BTS copy.
    /// </summary>
    public class ListParamArrayWithDoubleParamSuperiorsDepInfo : DataObjDepInfo
    {

        private IDoubleParameterArray m_paramArray;
        private IBooleanParameterArray m_paramAutoArray;
        private int m_radioDeviceIndex;
        private string _listParamArrayName;
        private IDoubleParameterArray _counterParamArray;
        private IBooleanParameterArray _counterParamAutoArray;
        private readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// Passes null for the auto array, so FirstChange uses the plain GetOffsetList path.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo(IDataDictionary dictionary, string listParamArrayName, string paramArrayName, string[] superiorNames, string depInfoName, int radioDeviceIndex,string counterParamArrayName = null, string counterParamAutoArrayName = null) :
                this(dictionary, listParamArrayName, paramArrayName, null, superiorNames, depInfoName, radioDeviceIndex, counterParamArrayName, counterParamAutoArrayName)
        {
            
        }

        /// <summary>
        /// The external object is the list element at radioDeviceIndex, so the index must be valid
        /// for that list array. The counter arrays are looked up only when their names are given.
        /// </summary>
        public ListParamArrayWithDoubleParamSuperiorsDepInfo(IDataDictionary dictionary, string listParamArrayName, string paramArrayName,string paramAutoArrayName, string[] superiorNames, string depInfoName, int radioDeviceIndex, string counterParamArrayName = null, string counterParamAutoArrayName = null) :
            base((IParameter)dictionary.SafeGet<IListParameterArray>(listParamArrayName)[radioDeviceIndex], dictionary, superiorNames, depInfoName)
        {
            this.m_paramArray = _data.SafeGet<IDoubleParameterArray>(paramArrayName);
            if (paramAutoArrayName != null)
            {
                this.m_paramAutoArray = _data.SafeGet<IBooleanParameterArray>(paramAutoArrayName);
            }
            this.m_radioDeviceIndex = radioDeviceIndex;
            
            _listParamArrayName = listParamArrayName;
            if (counterParamArrayName != null)
            {
                _counterParamArray = _data.SafeGet<IDoubleParameterArray>(counterParamArrayName);
            }
            if (counterParamAutoArrayName != null)
            {
                _counterParamAutoArray = _data.SafeGet<IBooleanParameterArray>(counterParamAutoArrayName);
            }
            _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }

        
        /// <summary>
        /// Runs when the user edits this list element. It loads the list into the array, using the
        /// auto array when one was given. If the limit check fails or the lengths differ, it
        /// rewrites the list from the array.
        /// </summary>
        public override void FirstChange()
        {
            var extObj = (IListParameter)_externalObj;
            if (m_paramAutoArray == null)
            {
                //read in from regular params
                SemUtilities.GetOffsetList<double>(m_paramArray, extObj);
            }
            else
            {
                //get list as doubles
                SemUtilities.GetOffsetDoubleList(m_paramArray, extObj, m_paramAutoArray);
            }
            bool retVal = SemUtilities.CheckDoubleValueLimitAndQuantize(extObj, m_paramArray);
            if ((!retVal) || (extObj.Value.Length != m_paramArray.Size))
            {
                SemUtilities.SetOffsetList<double>(extObj, m_paramArray);
            }

            // Only the MS instance (index 1) copies into the BTS list. The BTS array is refreshed
            // from it only when a counter array name was given. A counter auto array without a
            // counter array is ignored.
            if (m_radioDeviceIndex == 1 && _copyMsToBts.Value)
            {
                var parentDevice = _data.SafeGet<IListParameterArray>(_listParamArrayName);
                var btsList = parentDevice[0];
                SemUtilities.CopyOffsetList<double>(btsList, extObj);
                if (_counterParamArray != null)
                {
                    if (_counterParamAutoArray == null)
                    {
                        SemUtilities.GetOffsetList<double>(_counterParamArray, btsList);
                    }
                    else
                    {
                        SemUtilities.GetOffsetDoubleList(_counterParamArray, btsList, _counterParamAutoArray);
                    }
                }
            }
        }


        /// <summary>
        /// Always rewrites the whole list from the array, whatever superior changed; the auto array
        /// is not used here.
        /// </summary>
        public override void Adjust()
        {
            SemUtilities.SetOffsetList<double>((IListParameter)_externalObj, m_paramArray);
        }
    }

    /// <summary>
    /// Boolean counterpart of the double array form. Boolean values have no limits, so only a
    /// length mismatch makes the list be rewritten from the array.
    /// </summary>
    public class ListParamArrayWithBooleanArraySuperiorsDepInfo : ParameterArrayDepInfo
    {
        private IListParameterArray m_listParameterArray;
        private IBooleanParameterArray m_paramArrayMS;
        private IBooleanParameterArray m_paramArrayBTS;
        private string m_superiorNameBTS;
        private string m_superiorNameMS;
        private readonly IBooleanParameter _copyMsToBts;

        public ListParamArrayWithBooleanArraySuperiorsDepInfo(IDataDictionary dictionary, string listParamArrayName, string paramArrayBTSName, string paramArrayMSName, string superiorNameBTS, string superiorNameMS, string depInfoName) :
            base(dictionary, listParamArrayName, new string[] { superiorNameBTS, superiorNameMS }, depInfoName)
        {
            this.m_listParameterArray = _data.SafeGet<IListParameterArray>(listParamArrayName);
            this.m_paramArrayBTS = _data.SafeGet<IBooleanParameterArray>(paramArrayBTSName);
            this.m_paramArrayMS = _data.SafeGet<IBooleanParameterArray>(paramArrayMSName);

            this.m_superiorNameBTS = superiorNameBTS;
            this.m_superiorNameMS = superiorNameMS;
            _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }

        /// <summary>
        /// Same order as the double form: load the edited list, fix its length, and for an MS edit
        /// with the copy flag set, copy to the BTS list and reload the BTS array.
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            //MS (Index==1)
            if (index == 1)
            {
                SemUtilities.GetOffsetList<bool>(m_paramArrayMS, m_listParameterArray[index]);

                if (m_listParameterArray[index].Value.Length != m_paramArrayMS.Size)
                {
                    SemUtilities.SetOffsetList<bool>(m_listParameterArray[index], m_paramArrayMS);
                }

                if (_copyMsToBts.Value)
                {
                    SemUtilities.CopyOffsetList<bool>(m_listParameterArray[0], m_listParameterArray[index]);
                    SemUtilities.GetOffsetList<bool>(m_paramArrayBTS, m_listParameterArray[0]);
                }
            }
            else//BTS (Index==0)
            {
                SemUtilities.GetOffsetList<bool>(m_paramArrayBTS, m_listParameterArray[index]);

                if (m_listParameterArray[index].Value.Length != m_paramArrayBTS.Size)
                {
                    SemUtilities.SetOffsetList<bool>(m_listParameterArray[index], m_paramArrayBTS);
                }
            }
        }


        public override void Adjust()
        {
            // BTS is refreshed for any instigator whose name differs from the MS superior name.
            if (_dependencyResolver.Instigator == null)//first change; when BMF loads
            {
                SemUtilities.SetOffsetList<bool>(m_listParameterArray[1], m_paramArrayMS);
                SemUtilities.SetOffsetList<bool>(m_listParameterArray[0], m_paramArrayBTS);
            }
            else
            {
                if (_dependencyResolver.Instigator.Name == m_superiorNameMS)
                {
                    SemUtilities.SetOffsetList<bool>(m_listParameterArray[1], m_paramArrayMS);
                }

                else
                {
                    SemUtilities.SetOffsetList<bool>(m_listParameterArray[0], m_paramArrayBTS);
                }
            }
        }
    }

    /// <summary>
    /// Boolean counterpart of the per-device double form, with no auto arrays and no limit check.
    /// </summary>
    public class ListParamArrayWithBooleanParamSuperiorsDepInfo : DataObjDepInfo
    {

        private IBooleanParameterArray m_paramArray;
        private int m_radioDeviceIndex;
        private string _listParamArrayName;
        private IBooleanParameterArray _counterParamArrayName;
        private readonly IBooleanParameter _copyMsToBts;

        public ListParamArrayWithBooleanParamSuperiorsDepInfo(IDataDictionary dictionary, string listParamArrayName, string paramArrayName, string[] superiorNames, string depInfoName, int radioDeviceIndex, string counterParamArrayName = null) :
            base((IParameter)dictionary.SafeGet<IListParameterArray>(listParamArrayName)[radioDeviceIndex], dictionary, superiorNames, depInfoName)
        {
            this.m_paramArray = _data.SafeGet<IBooleanParameterArray>(paramArrayName);


            this.m_radioDeviceIndex = radioDeviceIndex;

            _listParamArrayName = listParamArrayName;
            if (counterParamArrayName != null)
            {
                _counterParamArrayName = _data.SafeGet<IBooleanParameterArray>(counterParamArrayName);
            }
            _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }


        /// <summary>
        /// A list whose length differs from the array size is rewritten from the array. An MS edit
        /// with the copy flag set is copied to the BTS list, and then to the counter array if one
        /// was given.
        /// </summary>
        public override void FirstChange()
        {
            var extObj = (IListParameter)_externalObj;
            SemUtilities.GetOffsetList<bool>(m_paramArray, extObj);
  
            if (extObj.Value.Length != m_paramArray.Size)
            {
                SemUtilities.SetOffsetList<bool>(extObj, m_paramArray);
            }


            if (m_radioDeviceIndex == 1 && _copyMsToBts.Value)
            {
                var parentDevice = _data.SafeGet<IListParameterArray>(_listParamArrayName);
                var btsList = parentDevice[0];
                SemUtilities.CopyOffsetList<bool>(btsList, extObj);
                if (_counterParamArrayName != null)
                {
                    SemUtilities.GetOffsetList<bool>(_counterParamArrayName, btsList);
                }
            }
        }


        /// <summary>
        /// Rewrites the list from the array on every Adjust, whichever superior triggered it.
        /// </summary>
        public override void Adjust()
        {
            SemUtilities.SetOffsetList<bool>((IListParameter)_externalObj, m_paramArray);
        }
    }


    /// <summary>
    /// Integer counterpart of the double array form. Values are checked against the array's own
    /// MaximumValue and MinimumValue instead of being quantized.
    /// </summary>
    public class ListParamArrayWithIntArraySuperiorsDepInfo : ParameterArrayDepInfo
    {
        private IListParameterArray m_listParameterArray;
        private IIntParameterArray m_paramArrayMS;
        private IIntParameterArray m_paramArrayBTS;
        private string m_superiorNameBTS;
        private string m_superiorNameMS;
        private readonly IBooleanParameter _copyMsToBts;



        public ListParamArrayWithIntArraySuperiorsDepInfo(IDataDictionary dictionary, string listParamArrayName, string paramArrayBTSName, string paramArrayMSName, string superiorNameBTS, string superiorNameMS, string depInfoName) :
            base(dictionary, listParamArrayName, new string[] { superiorNameBTS, superiorNameMS }, depInfoName)
        {
            this.m_listParameterArray = _data.SafeGet<IListParameterArray>(listParamArrayName);
            this.m_paramArrayBTS = _data.SafeGet<IIntParameterArray>(paramArrayBTSName);
            this.m_paramArrayMS = _data.SafeGet<IIntParameterArray>(paramArrayMSName);

            this.m_superiorNameBTS = superiorNameBTS;
            this.m_superiorNameMS = superiorNameMS;
            _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }

        /// <summary>
        /// For example, if the MS array allows 0 to 10 and the edited list holds 12, the check
        /// fails and the MS list is rewritten from the array. Only after that does the copy to BTS
        /// run.
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            //MS (Index==1)
            if (index == 1)
            {
                SemUtilities.GetOffsetList<int>(m_paramArrayMS, m_listParameterArray[index]);

                bool retVal = SemUtilities.CheckIntValueLimit(m_listParameterArray[index], m_paramArrayMS.MaximumValue, m_paramArrayMS.MinimumValue);
 
                if ((!retVal) ||  (m_listParameterArray[index].Value.Length != m_paramArrayMS.Size ))
                {
                    SemUtilities.SetOffsetList<int>(m_listParameterArray[index], m_paramArrayMS);
                }

                if (_copyMsToBts.Value)
                {
                    SemUtilities.CopyOffsetList<int>(m_listParameterArray[0], m_listParameterArray[index]);
                    SemUtilities.GetOffsetList<int>(m_paramArrayBTS, m_listParameterArray[0]);
                }
            }
            else//BTS (Index==0)
            {
                SemUtilities.GetOffsetList<int>(m_paramArrayBTS, m_listParameterArray[index]);

                bool retVal = SemUtilities.CheckIntValueLimit(m_listParameterArray[index], m_paramArrayBTS.MaximumValue, m_paramArrayBTS.MinimumValue); 
                if ((!retVal) || (m_listParameterArray[index].Value.Length != m_paramArrayBTS.Size))
                {
                    SemUtilities.SetOffsetList<int>(m_listParameterArray[index], m_paramArrayBTS);
                }
            }
        }


        public override void Adjust()
        {
            // An instigator that is not the MS superior refreshes the BTS list.
            if (_dependencyResolver.Instigator == null)//first change; when BMF loads
            {
                SemUtilities.SetOffsetList<int>(m_listParameterArray[1], m_paramArrayMS);
                SemUtilities.SetOffsetList<int>(m_listParameterArray[0], m_paramArrayBTS);
            }
            else
            {
                if (_dependencyResolver.Instigator.Name == m_superiorNameMS)
                {
                    SemUtilities.SetOffsetList<int>(m_listParameterArray[1], m_paramArrayMS);
                }

                else
                {
                    SemUtilities.SetOffsetList<int>(m_listParameterArray[0], m_paramArrayBTS);
                }
            }
        }
    }

    /// <summary>
    /// Per-device form for enum arrays. T is the element type passed through to the SemUtilities
    /// list helpers, so it must match what the list and the enum array hold.
    /// </summary>
    public class ListParamArrayWithEnumParamSuperiorsDepInfo<T> : DataObjDepInfo
    {

        private IEnumParameterArray m_paramArray;
        private int m_radioDeviceIndex;
        private string _listParamArrayName;
        private IEnumParameterArray _counterParamArrayName;
        private readonly IBooleanParameter _copyMsToBts;

        public ListParamArrayWithEnumParamSuperiorsDepInfo(IDataDictionary dictionary, string listParamArrayName, string paramArrayName, string[] superiorNames, string depInfoName, int radioDeviceIndex, string counterParamArrayName = null) :
            base((IParameter)dictionary.SafeGet<IListParameterArray>(listParamArrayName)[radioDeviceIndex], dictionary, superiorNames, depInfoName)
        {
            this.m_paramArray = _data.SafeGet<IEnumParameterArray>(paramArrayName);
            this.m_radioDeviceIndex = radioDeviceIndex;
            _listParamArrayName = listParamArrayName;
            if (counterParamArrayName != null)
            {
                _counterParamArrayName = _data.SafeGet<IEnumParameterArray>(counterParamArrayName);
            }
            _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }


        /// <summary>
        /// Enum values get only the length check. The MS copy to BTS, and then to the counter
        /// array, follows the same rule as the other per-device forms.
        /// </summary>
        public override void FirstChange()
        {
            var extObj = (IListParameter)_externalObj;
            SemUtilities.GetOffsetList<T>(m_paramArray, extObj);

            if (extObj.Value.Length != m_paramArray.Size)
            {
                SemUtilities.SetOffsetList<T>(extObj, m_paramArray);
            }

            if (m_radioDeviceIndex == 1 && _copyMsToBts.Value)
            {
                var parentDevice = _data.SafeGet<IListParameterArray>(_listParamArrayName);
                var btsList = parentDevice[0];
                SemUtilities.CopyOffsetList<T>(btsList, extObj);
                if (_counterParamArrayName != null)
                {
                    SemUtilities.GetOffsetList<T>(_counterParamArrayName, btsList);
                }
            }
        }


        /// <summary>
        /// Rewrites the list element from the enum array on every Adjust.
        /// </summary>
        public override void Adjust()
        {
            SemUtilities.SetOffsetList<T>((IListParameter)_externalObj, m_paramArray);
        }
    }

    /// <summary>
    /// Wraps one parameter as a dep info with no behaviour of its own, passing null as the middle
    /// base argument.
    /// </summary>
    public class InstigationDepInfo : DataObjDepInfo
    {
        public InstigationDepInfo(IParameter parameter,  string depInfoName):
            base(parameter, null, depInfoName)
        {
        }
    }
}
