/*
 * Dependency objects for the fast capture parameters, each wrapping one parameter from the data
 * dictionary as the base's external object. Adjust recomputes that parameter from related ones:
 * availability from licensing and active hardware, and the block size and pointer limits from the
 * capture length. FirstChange with no instigator resets the block size and pointer to a platform
 * maximum and their defaults. In that case block size Adjust also skips its length coupling.
 */
using System;
using System.Collections;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Measurements;
using BriroDor.Utils;

namespace BriroDor.Application
{
    /// <summary>
    /// Depends on SignalInputPortDepInfo by type rather than by parameter name.
    /// </summary>
    public class FastCaptureAvailableDepInfo : global::Common.DR.DataObjDepInfo
    {
        public FastCaptureAvailableDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("FastCaptureAvailable"), data, new Type[] { typeof(SignalInputPortDepInfo) })
        {
        }

        public override void Adjust()
        {
            base.Adjust();
            // True only when fast capture is licensed and the hardware is active; if either is
            // false, the parameter becomes false.
            _externalObj.Value = IoUtils.FastCaptureIsLicensed && FastCaptureCommon.IsFastCaptureHWActive(_data);
        }
    }

    /// <summary>
    /// Dependency on capture length control for Fast Capture.
    /// </summary>
    public class FastCaptureLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        protected IInt64Parameter m_FastCaptureLength;
        protected IInt64Parameter m_FastCaptureBlockSize;
        protected IEnumParameter m_FastCaptureDataFormat;
        protected Hashtable m_pdb;

        public override void Adjust()
        {
            base.Adjust();
        }
        private static string[] m_superiors = new string[] { "FastCaptureDataFormat" };
    }

    public class FastCaptureBlockSizeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IInt64Parameter m_FastCaptureLength;
        private IInt64Parameter m_FastCaptureBlockSize;
        private long m_MaxValue;

        /// <summary>
        /// Handed to the base as this object's superiors: the capture length and the data format.
        /// </summary>
        private static string[] m_superiors = new string[] { "FastCaptureLength", "FastCaptureDataFormat" };

        public FastCaptureBlockSizeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IInt64Parameter>("FastCaptureBlockSize"), data, m_superiors, "FastCaptureBlockSize")
        {
            m_FastCaptureBlockSize = _externalObj as IInt64Parameter;
            m_FastCaptureLength = data.SafeGet<IInt64Parameter>("FastCaptureLength");
            Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");
            // This is an unboxing cast, so the platform database entry must hold a long or it
            // throws InvalidCastException.
            m_MaxValue = (long)pdb["FastCaptureBlockSizeMax"];
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // With no instigator, the max returns to the platform limit before the value returns
            // to its default.
            if (_dependencyResolver.Instigator == null)
            {
                m_FastCaptureBlockSize.MaxValue = m_MaxValue;
                m_FastCaptureBlockSize.Value = m_FastCaptureBlockSize.DefaultValue;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                // return if the instigator is null, means this fuction is called 
                // during the preset/recall/other intialization.
                // Only process the value with the coupling of capture length and avg type
                return;
            }

            // MaxValue becomes the smaller of the length and the platform limit: with a limit of
            // 65536, a length of 4096 caps it at 4096 and a length of 100000 at 65536. Equal
            // values take the else branch with the same result.
            if (m_FastCaptureLength.Value < m_MaxValue)
            {
                m_FastCaptureBlockSize.MaxValue = m_FastCaptureLength.Value;
            }
            else
            {
                m_FastCaptureBlockSize.MaxValue = m_MaxValue;
            }
        }
    }

    public class FastCapturePointerDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IInt64Parameter m_FastCapturePointer;
        private IInt64Parameter m_FastCaptureLength;
        private Hashtable m_pdb;
        private static string[] m_superiors = new string[] { "FastCaptureLength", "FastCaptureDataFormat" };

        public FastCapturePointerDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IInt64Parameter>("FastCapturePointer"), data, m_superiors, "FastCapturePointer")
        {
            m_FastCapturePointer = _externalObj as IInt64Parameter;
            m_FastCaptureLength = data.SafeGet<IInt64Parameter>("FastCaptureLength");
            m_pdb = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            if (_dependencyResolver.Instigator == null)
            {
                // The same unboxing rule applies here: the entry must hold a long.
                m_FastCapturePointer.MaxValue = (long)m_pdb["FastCaptureLengthMaxFloat"];
                m_FastCapturePointer.Value = m_FastCapturePointer.DefaultValue;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // Runs with or without an instigator, so the pointer's max tracks the current length
            // exactly, with no platform cap here.
            m_FastCapturePointer.MaxValue = m_FastCaptureLength.Value;
        }
    }

    public class FastCaptureDataFormatDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Passes null superiors and overrides nothing, relying wholly on the base behaviour.
        /// </summary>
        public FastCaptureDataFormatDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IEnumParameter>("FastCaptureDataFormat"), data, null, "FastCaptureDataFormat")
        {
        }
    }

}
