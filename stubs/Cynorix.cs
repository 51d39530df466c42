// Stand-in for the CYNORIX standard (namespace Cynorix): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix
{
    [CollectionDataContract]
    public class CynorixList<T> : List<T>
    {
        public CynorixList<T> Clone()
        {
            var clone = new CynorixList<T>();
            foreach (T item in this)
            {
                clone.Add(item is ICloneable cloneable ? (T)cloneable.Clone() : item);
            }
            return clone;
        }
    }

    public delegate void ProgressCallback(IAsyncResult asyncResult, ProgressInfo progressInfo);

    public delegate void ProgressCallback<T>(IAsyncResult asyncResult, ProgressInfo<T> progressInfo);

    [DataContract] public class ProgressInfo : CynorixDatatype<ProgressInfo> { }

    [DataContract] public class ProgressInfo<T> : ProgressInfo { }

    [DataContract] public class UserInfo : CynorixDatatype<UserInfo> { }

    [DataContract] public class IdReference : CynorixDatatype<IdReference> { }

    [DataContract] public class BusCategory : CynorixDatatype<BusCategory> { }
}
