/*
 * Exposes Unity's standard folders and builds temporary file names from the current tick count.
 */
using System;
using UnityEngine;

namespace Telletia.Common
{
    public static class StandardPaths
    {
        public static string StreamingAssets { get { return Application.streamingAssetsPath; } }

        public static string TemporaryCache { get { return Application.temporaryCachePath; } }

        public static string Storage { get { return Application.persistentDataPath; } }

        public static string GenerateTemporaryFileName(string extension = "txt")
        {
            // The dot is added only when an extension is given: ticks 123 with txt gives 123.txt,
            // and an empty extension gives 123. Two calls in the same tick produce the same name.
            return string.Format((!string.IsNullOrEmpty(extension) ? "{0}." : "{0}") + extension, DateTime.Now.Ticks);
        }

        public static string GenerateTemporaryFilePath(string extension = "txt")
        {
            // This only builds a path inside the temporary cache folder; no file is created.
            return PathTools.Combine(Application.temporaryCachePath, GenerateTemporaryFileName(extension));
        }
    }
}
