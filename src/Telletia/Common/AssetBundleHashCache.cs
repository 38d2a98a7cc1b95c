/*
 * Remembers the hash of each downloaded asset bundle by file name, in a file under the persistent
 * path, so that a later run can load the bundle from the cache when the server cannot be reached.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Telletia.Common
{
    public static class AssetBundleHashCache
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "AssetBundleHashes.txt"); }
        }

        public static void AddEntry(string fileName, Hash128 hash)
        {
            var entries = Read();
            entries[fileName] = hash;
            File.WriteAllLines(FilePath, entries.Select(entry => entry.Key + "\t" + entry.Value));
        }

        public static bool HasEntry(string fileName)
        {
            return Read().ContainsKey(fileName);
        }

        public static Hash128 GetEntry(string fileName)
        {
            return Read()[fileName];
        }

        private static Dictionary<string, Hash128> Read()
        {
            var entries = new Dictionary<string, Hash128>();
            if (File.Exists(FilePath))
            {
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var parts = line.Split('\t');
                    entries[parts[0]] = Hash128.Parse(parts[1]);
                }
            }

            return entries;
        }
    }
}
