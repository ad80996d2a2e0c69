using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Alvario.Common.GZip
{
    public static class StringCompressor
    {
        /// <summary>
        /// GZip of the UTF-8 text, returned as Base64.
        /// </summary>
        public static string CompressString(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
