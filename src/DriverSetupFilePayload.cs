/*
 * Splits a driver setup file path into its file name, its path relative to a payload root, an
 * architecture and a hash. The constructor turns the root into a single canonical prefix and cuts
 * that many characters off the full path. It then requires the remainder to have exactly four
 * segments.
 */
using System;
using System.IO;

namespace Bootstrapper.Core
{
    public class DriverSetupFilePayload
    {
        public DriverSetupFilePayload(string payloadRootDirectory, string driverSetupFilePath)
        {
            FullPath = driverSetupFilePath;
            Name = Path.GetFileName(FullPath);
            // Forward slashes become backslashes and trailing separators are dropped, so
            // "C:/Payload/" and "C:\Payload" both become "C:\Payload\" before its length is used.
            var normalizedDirectory = payloadRootDirectory.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
            payloadRootDirectory = normalizedDirectory + Path.DirectorySeparatorChar;
            // Only the prefix length is used; the full path itself is neither normalized nor
            // compared with the root.
            RelativePath = FullPath.Substring(payloadRootDirectory.Length);

            var segments = RelativePath.Split(Path.DirectorySeparatorChar);
            // For example, "a\x64\abc\setup.exe" gives four segments, so Architecture is "x64" and
            // Hash is "ABC".
            if (segments.Length != 4)
            {
                throw new FormatException("The driver setup file payload path is not valid: " + RelativePath);
            }
            Architecture = segments[1].ToLowerInvariant();
            Hash = segments[2].ToUpperInvariant();
        }

        public string Name { get; }
        public string FullPath { get; }
        public string RelativePath { get; }
        public string Architecture { get; }
        public string Hash { get; }
    }
}
