// Stand-in for the CYNORIX standard (namespace Cynorix.Datatypes): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Datatypes
{
    [DataContract]
    public abstract class CynorixDatatype<T> : ICloneable where T : CynorixDatatype<T>
    {
        public T Clone()
        {
            return (T)MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
