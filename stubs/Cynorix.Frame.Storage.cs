// Stand-in for the CYNORIX standard (namespace Cynorix.Frame.Storage): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Frame.Storage
{
    public interface IDataset
    {
        event TransactionStartedEventHandler TransactionStarted;
        event TransactionCommittedEventHandler TransactionCommitted;
        event TransactionClosedEventHandler TransactionClosed;

        IDataSubsetDictionary BulkData { get; }
        IDataSubsetDictionary InstanceData { get; }
        Guid FormatId { get; set; }

        LockResult StartTransaction();
        void CommitTransaction();
        void CloseTransaction(bool commitData);
    }

    public interface IDataSubsetDictionary : IEnumerable<KeyValuePair<string, IDataSubset>>
    {
        IDataSubset this[string key] { get; }

        IDataSubset Add(string key, byte[] data);
        IDataSubset Add(string key, byte[] data, string descriptor);
        bool Remove(string key);
        void Clear();
        bool ContainsKey(string key);
        bool TryGetValue(string key, out IDataSubset dataSubset);
    }

    public interface IDataSubset
    {
        string Key { get; }
        string Descriptor { get; set; }

        byte[] ReadData();
        void WriteData(byte[] data);
    }

    public delegate void TransactionStartedEventHandler();

    public delegate void TransactionCommittedEventHandler(CynorixList<DataSubsetInfo> subsetsChanged);

    public delegate void TransactionClosedEventHandler();

    public enum LockResult
    {
        Granted
    }

    [DataContract] public class DataSubsetInfo : CynorixDatatype<DataSubsetInfo> { }
}
