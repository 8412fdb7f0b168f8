/*
 * Byte-array helpers: BinaryFormatter round trips for serializable objects, an element-by-element
 * equality test, and joining an array into text.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Raltanex.Utils
{
    public static class ArrayTools
    {
        public static byte[] BinarySerializeObject(object objectToSerialize)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, objectToSerialize);
                return ms.ToArray();
            }
        }

        public static object BinaryDeserializeObject(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        public static bool CompareArrays(byte[] first, byte[] second)
        {
            if (first == null || second == null || first.Length != second.Length)
            {
                // Reached on a null or a length mismatch. It gives true only when both are null,
                // so null against an empty array is false.
                return first == second;
            }
            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static string ArrayValuesToString<T>(T[] values, string separator)
        {
            // string.Join calls ToString on each element, and null elements become empty text.
            return string.Join(separator, values);
        }
    }
}
