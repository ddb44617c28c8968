using System.IO;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// This class provides an extension method to the <code>Stream</code> class,
    /// which makes it easier to read all bytes of a stream in a given buffer.
    /// </summary>
    public static class StreamReadExtension
    {
        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so this loops until count bytes are read.
        /// A return of 0 means end of stream and stops the loop early. In that case the buffer is
        /// only partly filled and nothing tells the caller. With count 0 a single zero-length Read
        /// is still issued.
        /// </summary>
        public static void ReadToEnd(this Stream stream, byte[] buffer, int offset, int count)
        {
            int readBytes = 0;
            do
            {
                int read = stream.Read(buffer, offset + readBytes, count - readBytes);
                if (read == 0)
                    break;
                readBytes += read;
            } while (readBytes < count);
        }
    }
}
