/*
 * Tests helper functions directly with small inputs and checks their exact results. The helpers
 * cover quality classification from status code bits and the reverse mapping from quality class to
 * status code. They also cover the fixed four-byte UTF-8 form of one character, query target
 * checks on option flags, text splitting, and a stream read that loops until the requested count
 * is filled.
 */
using System;
using System.IO;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.DataPoints;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Xunit;

namespace CommonData.Tests
{
    public class HelperTests
    {
        [Fact]
        public void QualityClassIsReadFromBits7And6()
        {
            // Only bits 7 and 6 count. 0xC0 has both set, 0x80 only bit 7, 0x7F only bit 6, and
            // 0xFF3F neither in its low byte, so the high byte is ignored.
            Assert.Equal(
                new[] { CHROMQuality.GoodCascade, CHROMQuality.Good, CHROMQuality.Uncertain, CHROMQuality.Bad },
                new ushort[] { 0xC0, 0x80, 0x7F, 0xFF3F }.Select(StatusCodeUtility.GetChromQuality));

            Assert.True(StatusCodeUtility.IsGood(0xC0) && StatusCodeUtility.IsGoodCascade(0xC0) && !StatusCodeUtility.IsNotGood(0xC0));
            Assert.True(StatusCodeUtility.IsGood(0x80) && !StatusCodeUtility.IsGoodCascade(0x80) && StatusCodeUtility.IsNotUncertain(0x80));
            Assert.True(StatusCodeUtility.IsUncertain(0x40) && StatusCodeUtility.IsNotGood(0x40) && StatusCodeUtility.IsNotBad(0x40));
            Assert.True(StatusCodeUtility.IsBad(0x3F) && !StatusCodeUtility.IsNotBad(0x3F) && !StatusCodeUtility.IsUncertain(0x3F));
        }

        [Fact]
        public void UncertainPointsAreGoodOnlyWhenLenient()
        {
            // Quality 0x40 is Uncertain: passing true rejects it and passing false accepts it. A
            // quality of 0 is never good, and a null point returns false without throwing.
            var uncertain = new DataPoint { Quality = 0x40 };

            Assert.False(StatusCodeUtility.IsGood(uncertain, true));
            Assert.True(StatusCodeUtility.IsGood(uncertain, false));
            Assert.False(StatusCodeUtility.IsGood(new DataPoint { Quality = 0 }, false));
            Assert.False(StatusCodeUtility.IsGood(null, false));
        }

        [Fact]
        public void StatusCodesCarryOnlyTheClassBits()
        {
            // Only the two class bits are produced, so GoodCascade maps to 0x80 like Good rather
            // than to 0xC0. An undefined class such as 9 falls back to 0.
            Assert.Equal(
                new ushort[] { 0x00, 0x40, 0x80, 0x80, 0x00 },
                new[] { CHROMQuality.Bad, CHROMQuality.Uncertain, CHROMQuality.Good, CHROMQuality.GoodCascade, (CHROMQuality)9 }.Select(StatusCodeUtility.GetStatusCodeFor));
        }

        [Fact]
        public void OneCharacterBecomesFourUtf8BytesAndBack()
        {
            // A character that takes two bytes is padded with zeros to four bytes, and the zeros
            // are removed again when decoding.
            var bytes = "\u00e4".StringToUtf8ByteArray();
            Assert.Equal(new byte[] { 0xC3, 0xA4, 0, 0 }, bytes);
            Assert.Equal("\u00e4", bytes.Utf8ByteArrayToString());

            // A character stored as a surrogate pair fills all four bytes and still round trips.
            Assert.Equal("\U0001F600", "\U0001F600".StringToUtf8ByteArray().Utf8ByteArrayToString());
        }

        [Fact]
        public void MoreOrLessThanOneCharacterIsRefused()
        {
            // The input must be exactly one character: two characters or a lone surrogate throw
            // ArgumentOutOfRangeException, and null throws ArgumentNullException. Byte array
            // validation likewise rejects two leading non-zero bytes and a length of five instead
            // of four.
            Assert.Throws<ArgumentOutOfRangeException>(() => "ab".StringToUtf8ByteArray());
            Assert.Throws<ArgumentOutOfRangeException>(() => "\ud83d".StringToUtf8ByteArray());
            Assert.Throws<ArgumentNullException>(() => ((string)null).StringToUtf8ByteArray());
            Assert.Throws<ArgumentOutOfRangeException>(() => new byte[] { 0x61, 0x62, 0, 0 }.GetValidatedFixedLenghtUtf8ByteArray());
            Assert.Throws<ArgumentOutOfRangeException>(() => new byte[] { 0x61, 0, 0, 0, 0 }.GetValidatedFixedLenghtUtf8ByteArray());
        }

        [Fact]
        public void QueryTargetsFollowTheTwoLowBits()
        {
            // 4 sets neither target flag, so on its own it counts as no target. OR-ing it into
            // local still gives the local-only result, and the target mask drops it.
            var none = (QueryOptionFlags)4;
            var local = QueryOptionFlags.LocalChannel | none;
            var lta = QueryOptionFlags.Lta;
            var both = QueryOptionFlags.LocalChannel | QueryOptionFlags.Lta;

            Assert.Equal(new[] { false, false, true, false }, new[] { none, local, lta, both }.Select(o => o.IsLtaOnlyQuery()));
            Assert.Equal(new[] { false, true, false, false }, new[] { none, local, lta, both }.Select(o => o.IsLocalOnlyQuery()));
            Assert.Equal(new[] { false, false, false, true }, new[] { none, local, lta, both }.Select(o => o.IsLocalAndLtaQuery()));
            Assert.Equal(QueryResultFlags.LocalChannel | QueryResultFlags.Lta, (both | none).ToQueryResultFlagsTargetMask());
        }

        [Fact]
        public void TextSplitsInPartsOfAGivenLength()
        {
            Assert.Equal(new[] { "abc", "def", "g" }, "abcdefg".SplitInParts(3));
            Assert.Empty("".SplitInParts(3));
            // SplitInParts is lazy: a part length of 0 raises ArgumentException only when the
            // result is enumerated, here by ToList.
            var parts = "abc".SplitInParts(0);
            Assert.Throws<ArgumentException>(() => parts.ToList());
        }

        /// <summary>
        /// Returns at most two bytes per Read call, so ReadToEnd has to loop to fill the requested
        /// count.
        /// </summary>
        private class TrickleStream : MemoryStream
        {
            public TrickleStream(byte[] data) : base(data) { }

            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 2));
        }

        [Fact]
        public void StreamIsReadUntilTheBufferIsFull()
        {
            var buffer = new byte[6];
            // Five bytes are read into the buffer starting at offset 1. Index 0 therefore stays 0,
            // and the source's last two bytes remain unread.
            new TrickleStream(new byte[] { 1, 2, 3, 4, 5, 6, 7 }).ReadToEnd(buffer, 1, 5);
            Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5 }, buffer);

            var shortBuffer = new byte[4];
            // When the stream ends early, the bytes that arrived are kept, the rest of the buffer
            // stays 0, and no exception is expected.
            new TrickleStream(new byte[] { 9, 9, 9 }).ReadToEnd(shortBuffer, 0, 4);
            Assert.Equal(new byte[] { 9, 9, 9, 0 }, shortBuffer);
        }
    }
}
