// Stand-in for the host platform's VSA engine: IState (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public interface IState
    {
        bool get_Change(string key);
        bool get_Mark(string key);
        void set_Mark(string key, bool pVal);
        void set_Change(string key, bool pVal);
        object MarkKeys(bool bMark);
        bool ChangeAll { set; }
        void Remove(string key);
        void RemoveAll();
        [System.Runtime.CompilerServices.IndexerName("Value")]
        object this[string key] { get; set; }
        object get_Item(string key);
        void set_Item(string key, object value);
        string get_StrItem(string key, string defVal);
        double get_DblItem(string key, double defVal);
        float get_FltItem(string key, float defVal);
        int get_LongItem(string key, int defVal);
        short get_ShrtItem(string key, short defVal);
        bool get_BoolItem(string key, bool defVal);
        object get_UnkItem(string key, object defVal);
        object get_ItemArrayRef(string key);
        void SetMarkItem(string key, bool newMark, object newVal);
        bool Exists(string key);
        object Keys();
        bool DefaultSetOnGet { get; set; }
        bool EnableChanged { get; set; }
        bool SetEnableChanged(bool bEnableChanged);
        void CopyTo(AgtVsaDataLib.IState toState);
        void CopyRemoveTo(AgtVsaDataLib.IState toState);
        void CopyMarkTo(bool bMark, AgtVsaDataLib.IState toState);
        bool TryGetItem(string key, out object pItem);
        string get_SubKey(string key, string sSubKey, int index);
        void RemoveSubkey(string base_key, string SubKey, int index);
        void ItemArrayDataSet(string key, short iDataType, int nCount);
        void UnaccessPointer(string key);
        long get_AccessPointer(string key);
    }
}
