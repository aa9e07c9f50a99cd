/*
 * Checks that DriverSetupFilePayload splits a path below a root into file name, full path,
 * relative path, lower-case architecture and upper-case hash, with or without a trailing slash on
 * the root. It also checks that paths with any other number of segments are rejected.
 */
using System;
using Xunit;

namespace Bootstrapper.Core.Tests
{
    public class DriverSetupFilePayloadTests
    {
        [Theory]
        [InlineData("/payloads")]
        [InlineData("/payloads/")]
        public void ReadsArchitectureAndHashBelowTheRoot(string root)
        {
            var payload = new DriverSetupFilePayload(root, "/payloads/drivers/AMD64/ab12cd/setup.exe");

            Assert.Equal("setup.exe", payload.Name);
            Assert.Equal("/payloads/drivers/AMD64/ab12cd/setup.exe", payload.FullPath);
            Assert.Equal("drivers/AMD64/ab12cd/setup.exe", payload.RelativePath);
            Assert.Equal("amd64", payload.Architecture);
            Assert.Equal("AB12CD", payload.Hash);
        }

        [Theory]
        [InlineData("/payloads/amd64/setup.exe")]
        [InlineData("/payloads/drivers/amd64/ab12cd/more/setup.exe")]
        public void OtherSegmentCountsThrow(string path)
        {
            // Three or five segments below the root throw, while the valid shape has four: folder,
            // architecture, hash and file name.
            Assert.Throws<FormatException>(() => new DriverSetupFilePayload("/payloads", path));
        }
    }
}
