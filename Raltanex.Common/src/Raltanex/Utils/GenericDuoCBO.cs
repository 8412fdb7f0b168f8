using System;

namespace Raltanex.Utils
{
    /// <summary>
    /// A pair of values sent over the network and bound to list controls by the names of its
    /// properties; the text of a pair is the text of its first value.
    /// </summary>
    [Serializable]
    public class GenericDuoCBO<T1, T2>
    {
        public GenericDuoCBO(T1 firstObject, T2 secondObject)
        {
            FirstObject = firstObject;
            SecondObject = secondObject;
        }

        public T1 FirstObject { get; set; }

        public T2 SecondObject { get; set; }

        public override string ToString()
        {
            return FirstObject == null ? string.Empty : FirstObject.ToString();
        }
    }
}
