/*
 * Connects the modulation-format settings for the 11ah 8 and 16 MHz, 11p and 11af bandwidths to
 * the dependency framework. Each class finds one dictionary entry by its fixed key through
 * DDUtil.NullCheck, casts it to IEnumParameter and passes it to the DataObjDepInfo base, adding no
 * further behaviour.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    public class ModFormat11ah8MDepInfo : DataObjDepInfo
    {
        public ModFormat11ah8MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "ModFormatAH8"))
        {
        }
    }
    public class ModFormat11ah16MDepInfo : DataObjDepInfo
    {
        public ModFormat11ah16MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "ModFormatAH16"))
        {
        }
    }
    public class ModFormat11p10MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The 10 MHz class uses the key ModFormatJP10 and the 5 MHz class uses ModFormatP5, so the
        /// key string alone decides which parameter is bound.
        /// </summary>
        public ModFormat11p10MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "ModFormatJP10"))
        {
        }
    }
    public class ModFormat11p5MDepInfo : DataObjDepInfo
    {
        public ModFormat11p5MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "ModFormatP5"))
        {
        }
    }
    public class ModFormat11af6MDepInfo : DataObjDepInfo
    {
        public ModFormat11af6MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "ModFormatAF6"))
        {
        }
    }
    public class ModFormat11af7MDepInfo : DataObjDepInfo
    {
        public ModFormat11af7MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "ModFormatAF7"))
        {
        }
    }
    /// <summary>
    /// No class in this group overrides Adjust or declares superiors.
    /// </summary>
    public class ModFormat11af8MDepInfo : DataObjDepInfo
    {
        public ModFormat11af8MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "ModFormatAF8"))
        {
        }
    }
}
