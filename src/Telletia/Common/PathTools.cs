/*
 * String helpers for file paths. They give a path relative to a directory, rename a file while
 * keeping its folder and extension, join any number of segments and split a path into parts.
 */
using System;
using System.IO;

namespace Telletia.Common
{
    public static class PathTools
    {
        public static string GetRelativePath(string path, string directory)
        {
            var pathUri = new Uri(path);
            // The trailing separator makes Uri treat the directory as a folder; without it, /a/b
            // and /a/b/c.txt would resolve against /a and give b/c.txt instead of c.txt.
            if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                directory += Path.DirectorySeparatorChar;

            var directoryUri = new Uri(directory);
            // Uri output uses forward slashes and percent escapes, so both are turned back into
            // native form.
            return Uri.UnescapeDataString(
                directoryUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
        }

        public static string ChangeFilename(string filepath, string newFilename)
        {
            // For example, /d/old.png renamed to new gives /d/new.png.
            return Combine(Path.GetDirectoryName(filepath), newFilename + Path.GetExtension(filepath));
        }

        /// <summary>
        /// Each segment goes through Path.Combine, so a rooted segment drops everything before it.
        /// </summary>
        public static string Combine(string firstPath, string secondPath, params string[] paths)
        {
            var result = Path.Combine(firstPath, secondPath);
            foreach (var path in paths)
            {
                result = Path.Combine(result, path);
            }

            return result;
        }

        public static string[] ExplodePath(string path)
        {
            return path.Split(new[] {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar},
                StringSplitOptions.RemoveEmptyEntries);

        }
    }
}
