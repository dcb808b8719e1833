/*
 * Collects the GPSA measurement's bandwidth parameter objects from the shared state dictionary,
 * once, in the constructor. These are the resolution and video bandwidths, their mode and ratio
 * flags, the filter shape and filter bandwidth, and the wide-bandwidth flag. Each one is then
 * exposed through a read/write property. The lookups use fixed string keys, so they must match the
 * keys under which those parameters were registered. Callers change settings on the returned
 * parameter objects directly, and the class adds no coupling logic between them.
 */
using Keysight.SA.Data;
using MeasurementInterfaces = BriroDor.InstInterfaces;
using MeasApplication = BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using System.Collections;
using BriroDor.Application;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Helper class which holds RBW VBW and other freq parameters
    /// caters specifically for GPSA measurements
    /// </summary>
	public class BandGroup
	{
        /// <summary>
        /// Each of these fields is filled by the constructor from the dictionary entry named there;
        /// afterwards only the property setters change them.
        /// </summary>
        IFrequencyParameter _rbw;
        IBooleanParameter _rbwZspanMode;
        IFrequencyParameter _rbwx;
        IFrequencyParameter _vbw;
        IBooleanParameter _vbwMode;
        IDoubleParameter _vbwRbwRatio;
        IBooleanParameter _rbwMode;
        IBooleanParameter _vbwRbwMode;
        RbwShapeEnumParam _rbwShape;
        RbwFilterBwEnumParam _rbwFiltBw;
        IBooleanParameter _wideBw;

        Hashtable _platform;
        IDataDictionary _dataDictionary;
        GPSAMeasurement _theMeas;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="gpsaMeas"></param>
        /// <param name="state"></param>
        public BandGroup(IMeasurement gpsaMeas, IDataDictionary state)
        {
            // The dictionary is read only in this constructor, so every key below must already be
            // registered when a BandGroup is built, and entries replaced in the dictionary later
            // are not seen through this object.
            _dataDictionary = state;
            _platform = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // This is an explicit cast, so an IMeasurement that is not a GPSAMeasurement throws
            // InvalidCastException here, and a BandGroup can only be built for a GPSA measurement.
            _theMeas = (GPSAMeasurement)gpsaMeas;
            _rbw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            // RbwX is read from the "Gaussian3dBRbw" entry, separate from the "Resolution Band
            // Width" entry behind Rbw.
            _rbwx = _dataDictionary.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            _vbw = _dataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth");
            _vbwRbwRatio = _dataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio");
            _rbwMode = _dataDictionary.SafeGet<IBooleanParameter>("RbwMode");
            _rbwZspanMode = _dataDictionary.SafeGet<IBooleanParameter>("Rbw ZspanMode");
            _vbwMode = _dataDictionary.SafeGet<IBooleanParameter>("VbwMode");
            _vbwRbwMode = _dataDictionary.SafeGet<IBooleanParameter>("VbwRbwRatioMode");
            _rbwShape = _dataDictionary.SafeGet<RbwShapeEnumParam>("Resolution Bandwidth Shape");
            _rbwFiltBw = _dataDictionary.SafeGet<RbwFilterBwEnumParam>("Resolution Bandwidth Filter Bandwidth");
            // This is the only lookup done through SafeGetIfExists rather than SafeGet.
            _wideBw = _dataDictionary.SafeGetIfExists<IBooleanParameter>("WideBandwidth");
        }

        /// <summary>
        /// RBW
        /// </summary>
        public IFrequencyParameter Rbw
        {
            get { return _rbw; }
            // Assigning here swaps only the object this group hands out; the dictionary keeps
            // whatever it holds under "Resolution Band Width", and the other setters below behave
            // the same way.
            set { _rbw = value; }
        }

        /// <summary>
        /// RBW complemetary
        /// </summary>
        public IFrequencyParameter RbwX
        {
            get { return _rbwx; }
            set { _rbwx = value; }
        }

        /// <summary>
        /// VBW
        /// </summary>
        public IFrequencyParameter Vbw
        {
            get { return _vbw; }
            set { _vbw = value; }
        }

        public IBooleanParameter VbwMode
        {
            get { return _vbwMode; }
            set { _vbwMode = value; }
        }

        public IDoubleParameter VbwRbwRatio
        {
            get { return _vbwRbwRatio; }
            set { _vbwRbwRatio = value; }
        }

        public IBooleanParameter RbwMode
        {
            get { return _rbwMode; }
            set { _rbwMode = value; }
        }

        public IBooleanParameter RbwZspanMode
        {
            get { return _rbwZspanMode; }
            set { _rbwZspanMode = value; }
        }

        public IBooleanParameter VbwRbwMode
        {
            get { return _vbwRbwMode; }
            set { _vbwRbwMode = value; }
        }

        public RbwShapeEnumParam RbwShape
        {
            get { return _rbwShape; }
            set { _rbwShape = value; }
        }

        public RbwFilterBwEnumParam RbwFilterBw
        {
            get { return _rbwFiltBw; }
            set { _rbwFiltBw = value; }
        }
        /// <summary>
        /// For spans that can be set to 'Wide' bandwidth
        /// </summary>
        public IBooleanParameter WideBandwidth
        {
            get { return _wideBw; }
            set { _wideBw = value; }
        }
    }
}
