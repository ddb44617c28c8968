namespace Siemens.ProcessHistorian.Common.Data
{
    using System;
    using System.Text;

    public static class Utf8Helpers
    {
        /// <summary>
        /// Accepts at most 4 bytes that decode, after trailing zeros are stripped, to exactly one
        /// BMP character or one surrogate pair; malformed UTF-8 throws DecoderFallbackException.
        /// Returns the bytes zero-padded to length 4. A null array throws NullReferenceException,
        /// and an empty array throws IndexOutOfRangeException in RemoveEndingZeros.
        /// </summary>
        public static byte[] GetValidatedFixedLenghtUtf8ByteArray(this byte[] value)
        {
            if (value.Length > 4)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            // Trailing zeros are padding and must be stripped before decoding, or they would
            // decode as extra NUL characters and fail the length check.
            string convertedString = new UTF8Encoding(false, true).GetString(value.RemoveEndingZeros());

            // only one chracter allowed ==> check if length is one and string one unicode character
            if (convertedString.Length < 1 || convertedString.Length > 2)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            if (convertedString.Length == 1)
            {
                // cannot be surrogate too
                if (char.IsSurrogate(convertedString[0]))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }

            if (convertedString.Length == 2)
            {
                if (!char.IsHighSurrogate(convertedString[0]) || !char.IsLowSurrogate(convertedString[1]))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }

            // force data length of 4 bytes ==> fixed length
            value = value.AddEndingZeros(4);

            return value;
        }

        /// <summary>
        /// Called only to throw on invalid input; the padded result is discarded.
        /// </summary>
        public static string Utf8ByteArrayToString(this byte[] value)
        {
            value.GetValidatedFixedLenghtUtf8ByteArray();

            return System.Text.Encoding.UTF8.GetString(value.RemoveEndingZeros());
        }

        /// <summary>
        /// Accepts one BMP character or one surrogate pair; its UTF-8 form is 1 to 4 bytes and is
        /// returned padded to 4.
        /// </summary>
        public static byte[] StringToUtf8ByteArray(this string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // emojis can contain two 16bit charaters to display ==> one char can have 2 unicode characters ==> convert to byte
            if (value.Length <= 0 || value.Length > 2)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            // if we have two unicode charaters but not a surrogate pair ==> not allowed
            if (value.Length == 2)
            {
                if (!char.IsSurrogatePair(value, 0))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }

            // one unicode character = one char ==> cannot be surrogate
            if (value.Length == 1)
            {
                if (char.IsSurrogate(value[0]))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }

            return System.Text.Encoding.UTF8.GetBytes(value).GetValidatedFixedLenghtUtf8ByteArray();
        }

        /// <summary>
        /// Returns the same array when the last byte is nonzero, otherwise a trimmed copy. An
        /// all-zero array becomes {0}, which decodes to one NUL character and so passes validation.
        /// Throws on an empty array.
        /// </summary>
        private static byte[] RemoveEndingZeros(this byte[] values)
        {
            if (values[values.Length - 1] != 0)
            {
                return values;
            }

            int lengthReal = values.Length;

            for (; lengthReal > 0; lengthReal--)
            {
                if (values[lengthReal - 1] != 0)
                {
                    break;
                }
            }

            if (lengthReal <= 0)
            {
                return new byte[] { 0 };
            }

            byte[] valuesReturn = new byte[lengthReal];
            Array.Copy(values, valuesReturn, lengthReal);

            return valuesReturn;
        }

        /// <summary>
        /// Input longer than totalLength makes Array.Copy throw; the callers only pass arrays of at
        /// most 4 bytes.
        /// </summary>
        private static byte[] AddEndingZeros(this byte[] values, int totalLength)
        {
            if (values.Length == totalLength)
            {
                return values;
            }

            byte[] dataWithEndingzeros = new byte[totalLength];

            Array.Copy(values, dataWithEndingzeros, values.Length);

            return dataWithEndingzeros;
        }
    }
}
