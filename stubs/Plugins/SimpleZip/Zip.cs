// Stand-in for the "Simple Zip" asset (Assets.SimpleZip.Zip): GZip compression of UTF-8 text, carried as base64.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Assets.SimpleZip
{
    public static class Zip
    {
        public static string Compress(string text) => Convert.ToBase64String(CompressToBytes(text));
        public static string Decompress(string value) => DecompressFromBytes(Convert.FromBase64String(value));

        public static byte[] CompressToBytes(string text)
        {
            using var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionLevel.Optimal)) { var bytes = Encoding.UTF8.GetBytes(text); gzip.Write(bytes, 0, bytes.Length); }
            return output.ToArray();
        }

        public static string DecompressFromBytes(byte[] bytes)
        {
            using var gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress);
            using var reader = new StreamReader(gzip, Encoding.UTF8);
            return reader.ReadToEnd();
        }
    }
}
