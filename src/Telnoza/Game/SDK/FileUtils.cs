/*
 * Static file helpers: ensure a file's parent folder exists, write a byte array to a file, and
 * test whether a file exists. CreatFile does not create folders, so CreateDirectory should run
 * first for new paths.
 */
using System.IO;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class FileUtils
    {
        //创建文件
        public static void CreateDirectory(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return;

            // Takes the folder part of the path, so pass a file path: for "a/b/c.txt" this creates
            // "a/b".
            string dir = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
        }

        // 写入文件
        public static void CreatFile(string filePath, byte[] bytes)
        {
            Stream sw;
            FileInfo fileInfo = new FileInfo(filePath);
            // FileInfo.Create overwrites any existing file, and throws if the parent folder is
            // missing.
            sw = fileInfo.Create();

            sw.Write(bytes, 0, bytes.Length);
            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsFileExist(string path)
        {
            return File.Exists(path);
        }

    }
}
