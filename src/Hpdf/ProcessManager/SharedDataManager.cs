/*
 * Keeps string key/value pairs and converts them to and from a flat "key:value;" text form; for
 * example, ToolBoxPanelVisible set to "1" serializes to "ToolBoxPanelVisible:1;". DeserializeData
 * merges the parsed pairs into the current map, overwriting matching keys and keeping the rest.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Hpdf.ProcessManager
{
    internal class SharedDataManager
    {
        public static string KeyToolBoxPanelVisible = "ToolBoxPanelVisible";
        public static string KeyToolBarPanelVisible = "ToolBarPanelVisible";

        public static string ValueFalse = "0";
        public static string ValueTrue = "1";

        Dictionary<string, string> sharedData = new Dictionary<string, string>();

        ~SharedDataManager()
        {
            sharedData.Clear();
        }

        public void SetSharedDataItem(string key, string value)
        {
            // Empty keys are ignored, and an existing key is overwritten.
            if (key.Length <= 0)
                return;
            sharedData[key] = value;
        }

        public string SerializeData(string key)
        {
            string result = "";
            string value;
            if (sharedData.TryGetValue(key, out value))
            {
                result += key + ":" + value;
            }

            return result;
        }

        public string SerializeData()
        {
            string result = "";
            List<string> keyList = new List<string>(sharedData.Keys);
            foreach (string key in keyList)
            {
                // Every entry is followed by ";", including the last one.
                result += SerializeData(key) + ";";
            }

            return result;
        }

        public void DeserializeData(string data)
        {
            Dictionary<string, string> pairs = ParseSerializedData(data);
            foreach (string kvp in pairs.Keys)
            {
                SetSharedDataItem(kvp, pairs[kvp]);
            }
        }

        public static Dictionary<string, string> ParseSerializedData(string data)
        {
            // All whitespace is removed first, from keys and values alike, so " a : b ; " parses
            // as key "a" with value "b".
            string strippedData = string.Join("", data.Where(c => !char.IsWhiteSpace(c)));
            var pairs = strippedData.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var pair in pairs)
            {
                var parts = pair.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Entries without exactly one non-empty key and value are dropped, such as "a:" or
                // "a:b:c". A later duplicate key overwrites an earlier one.
                if (parts.Length == 2)
                {
                    dictionary[parts[0]] = parts[1];
                }
            }

            return dictionary;
        }
    }
}
