/*
 * Converts file paths between absolute and relative forms against a base directory, using the
 * Windows shlwapi path functions. GetRelativePath asks PathRelativePathTo for a route from the
 * base directory to the target. GetAbsolutePath joins a relative path onto the full base path and
 * canonicalizes the result. Both return the input unchanged when conversion yields nothing.
 */
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Belrilor;
using Belrilor.Can;

namespace StandaloneConfig
{
    internal abstract class PathUtility
    {
        /// <summary>
        /// Passed for basePath so PathRelativePathTo treats it as a directory; the target gets 0,
        /// meaning a file.
        /// </summary>
        private const uint FileAttributeDirectory = 16;

        [DllImport("shlwapi.dll", EntryPoint = "PathRelativePathTo")]
        static extern bool PathRelativePathTo(StringBuilder result, string fromPath, uint fromAttributes, string toPath, uint toAttributes);
        [DllImport("shlwapi.dll", EntryPoint = "PathIsRelative")]
        static extern bool PathIsRelative(string path);
        [DllImport("shlwapi.dll", EntryPoint = "PathCanonicalize")]
        static extern bool PathCanonicalize(StringBuilder result, string path);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRelativePath(object path, object basePath)
        {
            string relativePath = null;
            // Paths that are already relative are returned as given.
            if (PathIsRelative((string)path))
            {
                return (string)path;
            }
            var builder = new StringBuilder(1024);
            PathRelativePathTo(builder, (string)basePath, FileAttributeDirectory, (string)path, 0);
            if (0 < GetBuilderLength(builder))
            {
                relativePath = builder.ToString();
            }
            // An empty native result falls back to the original absolute path.
            if (relativePath == null || GetStringLength(relativePath) == 0)
            {
                relativePath = (string)path;
            }
            return relativePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAbsolutePath(object path, object basePath)
        {
            string absolutePath = null;
            // Only relative paths with a directory part are resolved; a bare name like "a.txt" has
            // an empty directory name and is returned unchanged.
            if (PathIsRelative((string)path) && 0 < GetStringLength(Path.GetDirectoryName((string)path)))
            {
                // The base is made absolute against the current directory before joining.
                basePath = GetFullPath(basePath);
                string combinedPath = (string)CombinePaths(basePath, path);
                var builder = new StringBuilder(1024);
                // Canonicalizing folds "." and ".." segments, e.g. base C:\p with "..\d\f.txt"
                // gives C:\d\f.txt.
                if (PathCanonicalize(builder, combinedPath)) absolutePath = builder.ToString();
            }
            if (absolutePath == null || GetStringLength(absolutePath) == 0)
            {
                absolutePath = (string)path;
            }
            return absolutePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFullPath(object path)
        {
            return Path.GetFullPath((string)path);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }
    }
}
