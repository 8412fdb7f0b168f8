/*
 * A serializable holder of three values of any types. The constructor sets all three, and each can
 * be changed afterwards through its property.
 */
using System;

namespace Raltanex.Utils
{
    [Serializable]
    public class GenericTrio<T1, T2, T3>
    {
        public GenericTrio(T1 firstObject, T2 secondObject, T3 thirdObject)
        {
            FirstObject = firstObject;
            SecondObject = secondObject;
            ThirdObject = thirdObject;
        }

        public T1 FirstObject { get; set; }

        public T2 SecondObject { get; set; }

        public T3 ThirdObject { get; set; }
    }
}
