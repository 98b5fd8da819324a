/*
 * Checks that SystemManager.GetMD5Sum gives a fixed expected digest for a fixed ASCII input, and
 * that VerifyChecksum accepts a separate copy of that digest.
 */
using EvteTo;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>
    /// The download checksum (Md5) that FileDownloadCmd / WriteFileCmd check.
    /// </summary>
    public class ChecksumTests
    {
        [Fact]
        public void Md5OfKnownBytesMatchesTheDigestAndVerifyComparesIt()
        {
            byte[] digest = SystemManager.GetMD5Sum(System.Text.Encoding.ASCII.GetBytes("abcdefghij"));
            Assert.Equal("a925576942e94b2ef57a066101b48876", System.BitConverter.ToString(digest).Replace("-", "").ToLowerInvariant());
            // Clone gives a distinct array, so the check compares contents rather than references.
            Assert.True(SystemManager.VerifyChecksum(digest, (byte[])digest.Clone()));
        }
    }
}
