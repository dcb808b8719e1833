// Stand-in for the host platform's VSA engine: IDataVector (TallalorVsaDataLib), also named AgtVsaDataLib.IDataVector.
namespace TallalorVsaDataLib
{
    public interface IDataVector
    {
        long AccessPointer { get; }
        int AllocCnt { get; }
        int AltPoints { get; }
        bool Complex { get; set; }
        float[] DataCopy { get; set; }
        short DataType { get; }
        bool ForceActive { get; set; }
        int ID { get; }
        int Points { get; set; }
        object UnkDataVector { get; }
        void AltCopyTo(TallalorVsaDataLib.VsaDataVector dst);
        void CopyTo(TallalorVsaDataLib.VsaDataVector dst);
        void DataAllocate(short dataType, int points, bool complex);
        void DataSet(int dataType, int points);
        void DataSet(int theXY, int theLen, bool final);
        void DataSetNoRealloc(short dataType, int points, bool complex);
        void GetDataCopy(object pDest, int numType, int start, int count);
        void SetDataCopy(long pSource, short numType, int start, int count, int size);
        void UnaccessPointer();
    }
}
