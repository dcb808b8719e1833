// Stand-in for the host platform's VSA engine: VsaDataVectorClass (TallalorVsaDataLib), the
// engine's data vector. It keeps its points as floats (real and imaginary parts interleaved when
// complex), one array a scan, with a state of its own; copies in and out go through raw pointers
// of float (4) or double (5) elements.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TallalorVsaDataLib
{
    public class VsaDataVectorClass : AgtVsaDataLib.VsaState, AgtVsaDataLib.VsaDataVector
    {
        private const short NumTypeFloat = 4;
        private const short NumTypeDouble = 5;
        private static int _nextId;
        private readonly List<float[]> _scans = new List<float[]> { new float[0] };
        private float[] _alt = new float[0];
        private GCHandle _pin;
        private int _points;

        public int ID { get; } = System.Threading.Interlocked.Increment(ref _nextId);
        public object UnkDataVector { get { return this; } }
        public bool Complex { get; set; }
        public short DataType { get; private set; } = NumTypeFloat;
        public bool ForceActive { get; set; }
        public int AltPoints { get { return _alt.Length / (Complex ? 2 : 1); } }
        public int AllocCnt { get { return Current.Length; } }
        public int Points { get { return _points; } set { DataSetNoRealloc(DataType, value, Complex); } }

        private float[] Current { get { return _scans[Scan]; } set { _scans[Scan] = value; } }

        public float[] DataCopy
        {
            get { return (float[])Current.Clone(); }
            set
            {
                var v = value ?? new float[0];
                Current = (float[])v.Clone();
                _points = v.Length / (Complex ? 2 : 1);
            }
        }

        public void DataAllocate(short dataType, int points, bool complex)
        {
            DataType = dataType;
            Complex = complex;
            _points = points;
            Current = new float[points * (complex ? 2 : 1)];
        }
        public void DataSetNoRealloc(short dataType, int points, bool complex)
        {
            int n = points * (complex ? 2 : 1);
            if (n > Current.Length) { var v = Current; System.Array.Resize(ref v, n); Current = v; }
            DataType = dataType; Complex = complex; _points = points;
        }
        public void DataSet(int dataType, int points) { DataSet(dataType, points, false); }
        // The first argument is an element type code, or DataVectorType.Complex for complex float points.
        public void DataSet(int theXY, int theLen, bool final)
        {
            bool complex = theXY == (int)AgtVsaDataLib.DataVectorType.Complex;
            DataAllocate(complex ? NumTypeFloat : (short)theXY, theLen, complex);
        }

        public unsafe void GetDataCopy(object pDest, int numType, int start, int count)
        {
            long addr = System.Convert.ToInt64(pDest);
            var src = Current;
            if (start < 0 || start + count > src.Length) throw new System.ArgumentOutOfRangeException("count");
            if (numType == NumTypeDouble) { double* d = (double*)addr; for (int i = 0; i < count; i++) d[i] = src[start + i]; }
            else { float* f = (float*)addr; for (int i = 0; i < count; i++) f[i] = src[start + i]; }
        }
        public unsafe void SetDataCopy(long pSource, short numType, int start, int count, int size)
        {
            var dst = Current;
            int need = System.Math.Max(size, start + count);
            if (need > dst.Length) { System.Array.Resize(ref dst, need); Current = dst; _points = need / (Complex ? 2 : 1); }
            if (numType == NumTypeDouble) { double* d = (double*)pSource; for (int i = 0; i < count; i++) dst[start + i] = (float)d[i]; }
            else { float* f = (float*)pSource; for (int i = 0; i < count; i++) dst[start + i] = f[i]; }
        }

        public long AccessPointer
        {
            get
            {
                UnaccessPointer();
                _pin = GCHandle.Alloc(Current, GCHandleType.Pinned);
                return _pin.AddrOfPinnedObject().ToInt64();
            }
        }
        public void UnaccessPointer() { if (_pin.IsAllocated) _pin.Free(); }

        public void CopyTo(VsaDataVector dst)
        {
            dst.DataAllocate(DataType, Points, Complex);
            dst.DataCopy = Current;
            var st = dst as AgtVsaDataLib.IState;
            if (st != null) CopyTo(st);
        }
        public void AltCopyTo(VsaDataVector dst)
        {
            var d = dst as VsaDataVectorClass;
            if (d != null) d._alt = (float[])_alt.Clone();
        }

        // Scans: PushScan starts a new scan after the last one and makes it current.
        public int Scan { get; set; }
        public int Scans { get { return _scans.Count; } set { while (_scans.Count < value) _scans.Add(new float[0]); if (_scans.Count > value && value > 0) _scans.RemoveRange(value, _scans.Count - value); if (Scan >= _scans.Count) Scan = _scans.Count - 1; } }
        public int AllocScans { get { return _scans.Count; } set { Scans = value; } }
        public int AllocBytes { get { int n = 0; foreach (var s in _scans) n += s.Length * sizeof(float); return n; } set { } }
        public void PushScan() { _scans.Add(new float[Current.Length]); Scan = _scans.Count - 1; }
        public float[] get_DataAtScan(int scan) { return (float[])_scans[scan].Clone(); }
    }
}
