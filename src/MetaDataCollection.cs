/*
 * Keeps an ordered list of MetaData items, each with a unique key, and exports them in list order
 * as CSV or MDF lines. Parse reads "key,values" lines back against the defined items and returns
 * new, unbound MetaData objects. Add, Insert and their range forms reject keys that are already
 * present, while the move methods reorder items relative to a target position. Derived classes
 * fill the list from Initialize, which the constructor calls, and can change how values are
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Collection of <see cref="MetaData"/>
    /// </summary>
    public class MetaDataCollection : IMetaDataCollection, IDisposable
    {
        /// <summary>
        /// List order is export order. Keys are matched by exact, case-sensitive comparison through
        /// IndexOf.
        /// </summary>
        protected  List<MetaData> _metaDataList = new List<MetaData>();

        public int Count
        {
            get { return _metaDataList.Count; }
        }

        /// <summary>
        /// Unlike IndexOf, which returns -1, a null or blank key throws here.
        /// </summary>
        public bool ContainsKey(string key)
        {
            if (key == null || key.Trim() == string.Empty)
            {
                throw new ArgumentException("Null or empty key not supported", "key");
            }

            return IndexOf(key) >= 0;
        }

        public MetaData this[string key]
        {
            get
            {
                if (key == null || key.Trim() == string.Empty)
                {
                    throw new ArgumentException("Null or empty key not supported", "key");
                }

                int index = IndexOf(key);
                if (index == -1)
                {
                    throw new KeyNotFoundException(string.Format("{0} key not found", key));
                }

                return _metaDataList[index];
            }
        }

        /// <summary>
        /// Returns a copy of the list, so changing the returned array does not change the
        /// collection.
        /// </summary>
        public virtual MetaData[] Values
        {
            get
            {
                return _metaDataList.ToArray();
            }
        }

        /// <summary>
        /// The same index selection is applied to every item; a scalar item still writes its single
        /// value.
        /// </summary>
        public virtual void ToMdfString(int[] arrayIndexes, StreamWriterEx sw)
        {
            foreach (var metaData in _metaDataList)
            {
                metaData.ExportMdf(arrayIndexes, sw);
            }
        }

        public virtual void ToCsvString(int[] arrayIndexes, StreamWriterEx sw)
        {
            foreach (var metaData in _metaDataList)
            {
                metaData.Export(arrayIndexes, sw);
            }
        }

        /// <summary>
        /// Exports every value of every item.
        /// </summary>
        public void ToCsvString(StreamWriterEx sw)
        {
            foreach (var metaData in _metaDataList)
            {
                metaData.Export(sw);
            }
        }

        /// <summary>
        /// Each line is split at its first comma into a key and a value string. A line with no
        /// comma, with a key that is not defined here, or with a value that fails to parse is
        /// skipped. For example, "Span,1E6,2E6," gives key "Span" and values "1E6,2E6", parsed with
        /// the defined item's ValueType.
        /// </summary>
        public virtual MetaData[] Parse(string[] metaDataLines)
        {
            var results = new List<MetaData>();
            char[] sep = new[] { ',' };
            
            var parsed = new Dictionary<string, string>();
            var undefinedLines = new List<string>();

            var keyNotFounds = new List<string>();

            for (int i = 0; i < metaDataLines.Length; i++)
            {
                // Trailing commas are removed so that an exported line with an empty last field
                // still splits cleanly.
                string line = metaDataLines[i].Trim().Trim(new[] { '\n' }).TrimEnd(new[] { ',' });
                string[] items = line.Split(sep, 2);
                if (items.Length != 2)
                {
                    undefinedLines.Add(line);
                    continue;
                }

                string key = items[0];
                string valueString = items[1];
                int index = IndexOf(key);
                if (index == -1)
                {
                    keyNotFounds.Add(key);
                    undefinedLines.Add(line);
                    continue;
                }

                Array objValues = null;
                if (!Parse(_metaDataList[index], valueString, out objValues))
                {
                    undefinedLines.Add(line);
                    continue;
                }

                // The result holds the parsed array as its default value, so it is always
                // array-valued and not bound to any dictionary.
                results.Add(new MetaData(key, objValues));
            }

            return results.ToArray();
        }

        /// <summary>
        /// A collection not bound to a data dictionary, such as the metadata read from an imported
        /// file.
        /// </summary>
        public MetaDataCollection() : this(null)
        {
        }

        /// <summary>
        /// Initialize is virtual and runs after DataDictionary is set, so an override can read the
        /// dictionary to build its items.
        /// </summary>
        public MetaDataCollection(IDataDictionary dataDictionary)
        {
            DataDictionary = dataDictionary;
            Initialize();
        }


        /// <summary>
        /// Returns the position of the first item whose key matches exactly, or -1 for a null,
        /// blank or unknown key.
        /// </summary>
        public int IndexOf(string key)
        {
            if (key == null || key.Trim() == string.Empty)
            {
                return -1;
            }

            var md = _metaDataList.FirstOrDefault(item => item.Key == key);
            if (md == null || md.Key == null || md.Key == string.Empty)
            {
                return -1;
            }

            return _metaDataList.IndexOf(md);
        }

        public void Clear()
        {
             _metaDataList.Clear();
        }

        public void Add(MetaData metaData)
        {
            if (metaData == null)
            {
                throw new ArgumentNullException("metaData");
            }

            // Keys must be unique; a duplicate throws and leaves the list unchanged.
            if (IndexOf(metaData.Key) >= 0)
            {
                throw new ArgumentException(string.Format("An element with the same key {0} already exists", metaData.Key), "metaData.Key");
            }

            _metaDataList.Add(metaData);
        }

        /// <summary>
        /// Every item is checked against the existing keys before any is added, so a null or
        /// existing key throws with nothing added.
        /// </summary>
        public void AddRange(IEnumerable<MetaData> metaDataList)
        {
            var keyList = new List<string>();
            var finalIndexList = new List<int>();

            int count = metaDataList.Count();
            for (int i = 0; i < count; i++)
            {
                MetaData metaData = metaDataList.ElementAt(i);

                if (metaData == null)
                {
                    throw new ArgumentNullException("metaData", "One of items is null");
                }

                if (IndexOf(metaData.Key) >= 0)
                {
                    throw new ArgumentException(string.Format("An element with the same key {0} already exists", metaData.Key), "metaData.Key");
                }

                // A key repeated within the input is kept only at its first occurrence; later
                // items with that key are skipped.
                if (!keyList.Contains(metaData.Key))
                {
                    keyList.Add(metaData.Key);
                    finalIndexList.Add(i);
                }
            }

            foreach (var index in finalIndexList)
            {
                Add(metaDataList.ElementAt(index));
            }
        }

        public void Remove(string key)
        {
            if (key == null || key.Trim() == string.Empty)
            {
                throw new ArgumentException("Null or empty key not supported", "key");
            }

            int index = IndexOf(key);

            if (index == -1)
            {
                throw new KeyNotFoundException(string.Format("{0} not found", key));
            }

            _metaDataList.RemoveAt(index);
        }

        /// <summary>
        /// Duplicate keys are reduced to one. A missing key throws, and keys removed before it stay
        /// removed.
        /// </summary>
        public void RemoveRange(IEnumerable<string> keyList)
        {
            var distinct = keyList.Distinct();

            foreach (var key in distinct)
            {                
                Remove(key);
            }
        }

        /// <summary>
        /// There is no key validation; an out-of-range index throws from the list.
        /// </summary>
        public void RemoveAt(int index)
        {
            _metaDataList.RemoveAt(index);
        }

        /// <summary>
        /// All items are checked against the existing keys before the insert.
        /// </summary>
        public void InsertRange(int index, IEnumerable<MetaData> metaDataList)
        {
            if (metaDataList == null)
            {
                throw new ArgumentNullException("metaDataList");
            }

            foreach (var metaData in metaDataList)
            {
                if (metaData == null)
                {
                    throw new ArgumentNullException("metaData");
                }

                if (IndexOf(metaData.Key) >= 0)
                {
                    throw new ArgumentException(string.Format("An element with the same key {0} already exists", metaData.Key));
                }
            }

            _metaDataList.InsertRange(index, metaDataList);
        }

        public void Insert(int index, MetaData metaData)
        {
            if (metaData == null)
            {
                throw new ArgumentNullException("metaData");
            }

            if (IndexOf(metaData.Key) >= 0)
            {
                throw new ArgumentException(string.Format("An element with the same key {0} already exists", metaData.Key), "metaData");
            }

            _metaDataList.Insert(index, metaData);
        }

        /// <summary>
        /// The new item takes the old item's position. Later lookups use the new item's own key.
        /// </summary>
        public void Replace(string key, MetaData metaData)
        {
            if (metaData == null)
            {
                throw new ArgumentNullException("metaData");
            }
            if (key == null || key.Trim() == string.Empty)
            {
                throw new ArgumentException("Null or empty key not supported", "key");
            }

            int index = IndexOf(key);
            if (index == -1)
            {
                throw new KeyNotFoundException(string.Format("{0} not found", key));
            }

            _metaDataList[index] = metaData;
        }

        /// <summary>
        /// The item is removed and then inserted before the item that was at index. With A,B,C,D,
        /// Move(3,"A") gives B,C,A,D, and Move(0,"C") gives C,A,B,D.
        /// </summary>
        public void Move(int index, string key)
        {
            if (index < 0 || index >= _metaDataList.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (key == null || key.Trim() == string.Empty)
            {
                throw new ArgumentException("Null or empty key not supported", "key");
            }

            int sourceIndex = IndexOf(key);
            if (sourceIndex == -1)
            {
                throw new KeyNotFoundException(string.Format("{0} key not found", key));
            }

            if (sourceIndex == index) return;

            var toItem = _metaDataList[index];
            var fromItem = _metaDataList[sourceIndex];
            _metaDataList.RemoveAt(sourceIndex);
            // The target's position is looked up again because removing the source can shift it
            // down by one.
            _metaDataList.Insert(IndexOf(toItem.Key), fromItem);
        }

        /// <summary>
        /// The listed items, without duplicates and in key-list order, are placed together just
        /// before the item that was at index. With A,B,C,D, MoveRange(3, {"A","B"}) gives C,A,B,D.
        /// A key naming the item at index is skipped.
        /// </summary>
        public void MoveRange(int index, IEnumerable<string> keyList)
        {
            if (index < 0 || index >= _metaDataList.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            var toItem = _metaDataList[index];

            var fromItems = new List<MetaData>();
            foreach (var key in keyList)
            {
                if (key == null || key.Trim() == string.Empty)
                {
                    throw new ArgumentException("Null or empty key not supported", "key");
                }

                int sourceIndex = IndexOf(key);
                if (sourceIndex == -1)
                {
                    throw new KeyNotFoundException(string.Format("{0} key not found", key));
                }

                if (sourceIndex != index && !fromItems.Contains(_metaDataList[sourceIndex]))
                {
                    fromItems.Add(_metaDataList[sourceIndex]);
                }
            }

            foreach (var fromItem in fromItems)
            {
                _metaDataList.Remove(fromItem);
            }

            _metaDataList.InsertRange(IndexOf(toItem.Key), fromItems);
        }

        /// <summary>
        /// This is null for a collection built with the parameterless constructor.
        /// </summary>
        public IDataDictionary DataDictionary { get; private set; }

        protected virtual void PreParse(IDictionary<string, string> metaDataValues)
        {
        }

        /// <summary>
        /// Override point for Parse; by default the defined item parses the text with its own
        /// ValueType.
        /// </summary>
        protected virtual bool Parse(MetaData metaData, string strValue, out Array objValues)
        {
            return metaData.Parse(strValue, out objValues);
        }

        /// <summary>
        /// Called once from the constructor; by default the collection starts empty.
        /// </summary>
        protected virtual void Initialize()
        {

        }

        /// <summary>
        /// The virtual hook runs first, then each item is disposed, and then the list is emptied.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            foreach (var metaData in _metaDataList)
            {
                var d = metaData as IDisposable;
                if (d != null)
                {
                    d.Dispose();
                }

            }

            _metaDataList.Clear();
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
