using System.IO;
using System.IO.Compression;

namespace PxyTester
{
    static class GZip
    {
        /// <summary>
        /// 解压 gzip 数据，index 为数据在 data 中的起始位置
        /// </summary>
        public static byte[] gzipDecompress(byte[] data, int index)
        {
            using (var input = new GZipStream(new MemoryStream(data, index, data.Length - index), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
