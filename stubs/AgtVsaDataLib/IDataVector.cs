// Stand-in for the host platform's VSA engine: IDataVector (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public interface IDataVector
    {
        object AccessPointer { get; set; }
        int AllocCnt { get; set; }
        int AltPoints { get; set; }
        bool Complex { get; set; }
        float[] DataCopy { get; set; }
        object DataType { get; set; }
        bool ForceActive { get; set; }
        object ID { get; set; }
        int Points { get; set; }
        object UnkDataVector { get; set; }
        void AltCopyTo(TallalorVsaDataLib.VsaDataVector p0);
        void CopyTo(TallalorVsaDataLib.VsaDataVector p0);
        void DataAllocate(short p0, int p1, bool p2);
        void DataSet(int p0, int p1);
        void DataSet(int theXY, int theLen, bool final);
        void DataSetNoRealloc(short p0, int p1, bool p2);
        void GetDataCopy(long p0, int p1, int p2, int p3);
        void SetDataCopy(long p0, short p1, int p2, int p3, int p4);
        void UnaccessPointer();
    }
}
