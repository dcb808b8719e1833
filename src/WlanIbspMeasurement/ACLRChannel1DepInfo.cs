/*
 * Keeps the ACLRChannel1 parameter equal to element 0 of the ACLR array that belongs to the
 * current power class, where classes 1 to 5 each have their own array. The constructor looks up
 * the power class, the target and the five arrays once, and Adjust copies the value when the
 * resolver's instigator is the power class or one of the five array dependencies. The sups list
 * given to the base constructor names exactly those six instigator types.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class ACLRChannel1DepInfo : DataObjDepInfo
    {
        IIntParameter m_powerClass;
        IRelativeAmplitudeParameter m_aclrChan1;
        /// <summary>
        /// Per-class arrays for power classes 1 to 5; only element 0 of each is read here, so each
        /// must hold at least one entry.
        /// </summary>
        IRelativeAmplitudeParameterArray m_pclass1AclrArray;
        IRelativeAmplitudeParameterArray m_pclass2AclrArray;
        IRelativeAmplitudeParameterArray m_pclass3AclrArray;
        IRelativeAmplitudeParameterArray m_pclass4AclrArray;
        IRelativeAmplitudeParameterArray m_pclass5AclrArray;


        public ACLRChannel1DepInfo(IDataDictionary dd)
            : base((IParameter)dd["ACLRChannel1"], dd, sups)

        {
            m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");
            m_aclrChan1 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
            m_pclass1AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass1AclrArray");
            m_pclass2AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass2AclrArray");
            m_pclass3AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass3AclrArray");
            m_pclass4AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass4AclrArray");
            m_pclass5AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass5AclrArray");
            
        }

        public override void Adjust()
        {
            base.Adjust();
            // A block copies only if the instigator is the power class or that block's own array
            // and the power class matches its number. With power class 3 and instigator
            // PClass3AclrDepInfo, the first two blocks are skipped and m_pclass3AclrArray[0] is
            // copied. With instigator PClass1AclrDepInfo and power class 3, nothing is copied, and
            // the same holds for any class outside 1 to 5.
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass1AclrDepInfo)
            {
               if( m_powerClass.Value == 1)
               {
                   m_aclrChan1.Value = m_pclass1AclrArray[0].Value;
                   // Returning here skips the later blocks, which could not match a power class of
                   // 1 anyway.
                   return;
               }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass2AclrDepInfo)
            {
                if (m_powerClass.Value == 2)
                {
                    m_aclrChan1.Value = m_pclass2AclrArray[0].Value;
                    return;
                }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass3AclrDepInfo)
            {
                if (m_powerClass.Value == 3)
                {
                    m_aclrChan1.Value = m_pclass3AclrArray[0].Value;
                    return;
                }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass4AclrDepInfo)
            {
                if (m_powerClass.Value == 4)
                {
                    m_aclrChan1.Value = m_pclass4AclrArray[0].Value;
                    return;
                }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass5AclrDepInfo)
            {
                if (m_powerClass.Value == 5)
                {
                    m_aclrChan1.Value = m_pclass5AclrArray[0].Value;
                }
            }

        }

        /// <summary>
        /// These are the same six types that Adjust tests the instigator against.
        /// </summary>
        private static Type[] sups = new Type[]{typeof(PowerClassDepInfo),
                                                typeof(PClass1AclrDepInfo),
                                                typeof(PClass2AclrDepInfo),
                                                typeof(PClass3AclrDepInfo),
                                                typeof(PClass4AclrDepInfo),
                                                typeof(PClass5AclrDepInfo)};

    }
}
