/*
 * Converts objects to and from XML text with DataContractSerializer, and int lists to and from a
 * pipe-delimited string. Deserialize<T> reads what Serialize writes for the same type, and
 * ConvertStringToIntList reverses ConvertIntListToString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Zalmera
{
    public class Utils
    {
        ///////////////////////// XML SERIALIZATION /////////////////////////
        public static string Serialize(object obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var reader = new StreamReader(memoryStream))
            {
                var serializer = new DataContractSerializer(obj.GetType());
                serializer.WriteObject(memoryStream, obj);
                // The stream is rewound after writing so that the reader sharing it starts at the
                // beginning of the XML.
                memoryStream.Position = 0;
                return reader.ReadToEnd();
            }
        }
        public static T Deserialize<T>(string xmlString)
        {
            // Input that is only whitespace returns default(T), which is null for reference types,
            // without using the serializer.
            if (xmlString.Trim().Length == 0)
                return default(T);

            System.IO.Stream stream = new System.IO.MemoryStream();
            try
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(xmlString);
                stream.Write(data, 0, data.Length);
                stream.Position = 0;
                var deserializer = new DataContractSerializer(typeof(T));
                return (T)deserializer.ReadObject(stream);
            }
            finally
            {
                if (stream != null) stream.Dispose();
            }
        }

        public static string ConvertIntListToString(List<int> list) {
            string finalString = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                // Every value is followed by a pipe, so [3, 7] becomes "3|7|" and an empty list
                // gives an empty string.
                finalString += list[i] + "|";
            }
            return finalString;
        }

        public static List<int> ConvertStringToIntList(string str) {
            List<int> list = new List<int>();
            string[] listItems = str.Split('|');
            // The trailing pipe leaves an empty last element, and the loop skips it: "3|7|" splits
            // into "3", "7" and "" and yields [3, 7].
            for (int i = 0; i < listItems.Length - 1; i++)
            {
                list.Add(int.Parse(listItems[i]));
            }
            return list;
        }

    }

}
