// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System;
using System.IO;
using System.IO.Compression;

namespace ServiceCore.Helpers
{
    /// <summary>
    /// Упаковка данных для передачи строкой: GZip, затем Base64.
    /// </summary>
    public static class ZipEncodingHelper
    {
        public static string Compress(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
