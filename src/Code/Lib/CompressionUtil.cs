using System;
using Ionic.Zlib;

namespace Code.Lib
{
    /// <summary>
    /// Save strings are stored as gzip-compressed UTF-8 in base64.
    /// </summary>
    public static class CompressionUtil
    {
        public static string CompressToBase64(string _text)
        {
            return Convert.ToBase64String(GZipStream.CompressString(_text));
        }

        /// <summary>
        /// Throws when the text is not base64 or not gzip data.
        /// </summary>
        public static string DecompressFromBase64(string _base64)
        {
            return GZipStream.UncompressString(Convert.FromBase64String(_base64));
        }
    }
}
