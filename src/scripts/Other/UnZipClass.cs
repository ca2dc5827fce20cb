/*
 * Extracts a zip archive into a folder, building each destination from backslash-joined parts. It
 * returns rootFile, or "1; " followed by the message if anything throws. F_IsInsideFolder checks
 * each directory creation and file write first, and an entry that fails the check is not written.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

/// <summary>
/// Summary description for UnZipClass.
/// </summary>
public class UnZipClass
{
	/// <summary>
	/// 解壓縮功能(解壓ZIP)
	/// </summary>
	/// <param name="TargetFile">指定解壓的檔案, 如: D:\tmp\test.zip</param>
	/// <param name="fileDir">解壓後的目的檔案夾, 如: D:\source</param>
	/// <returns>解壓後的檔案列表</returns>
	public string unZipFile(string TargetFile, string fileDir)
	{
		// This starts as a single space and is replaced only in the branch where the directory
		// name equals a single space.
		String rootFile = " ";

        try
        {
            //讀取壓縮檔
            ZipInputStream s = new ZipInputStream(File.OpenRead(TargetFile.Trim()));
            ZipEntry theEntry;
            //建立輸出檔案
            string path = fileDir;
            string rootDir = " ";
            //解壓檔案到指定的目錄
            while ((theEntry = s.GetNextEntry()) != null)
            {
                rootDir = Path.GetDirectoryName(theEntry.Name);//得到根目錄(第一個)
                // Only the first segment is kept, including its backslash. For a\b\c.txt, where
                // backslash is the separator, the directory a\b becomes a\.
                if (rootDir.IndexOf("\\") >= 0)
                {
                    rootDir = rootDir.Substring(0, rootDir.IndexOf("\\") + 1);
                }

                string dirName = Path.GetDirectoryName(theEntry.Name);//得到帶有根目錄的檔名稱
                string fileName = Path.GetFileName(theEntry.Name);
                if (dirName != " ")//說明是在根目錄下
                {
                    //創建指定目錄
                    path = fileDir + "\\" + dirName;
                    if (F_IsInsideFolder(fileDir + "\\", path) && !Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                else if (dirName == " " && fileName != "")//不存在根目錄下的檔案名稱
                {
                    //此時是會是根目錄為空的情況
                    path = fileDir;
                    rootFile = fileName;
                }
                else if (dirName != " " && fileName != "" && dirName.IndexOf("\\") > 0)//不存在根目錄下的帶路徑的檔名稱
                {
                    path = fileDir + "\\" + dirName;
                }

                // For a one-level entry a\b.txt, the directory a equals rootDir, so path becomes
                // fileDir\a. Deeper entries keep the path set above.
                if (dirName == rootDir)//指定根目錄被創建
                {
                    path = fileDir + "\\" + rootDir;
                }

                //檔案不為空時, 則解壓該檔案
                if (fileName != String.Empty && F_IsInsideFolder(fileDir + "\\", path + "\\" + fileName))
                {
                    FileStream streamWriter = File.Create(path + "\\" + fileName);

                    int size = 2048;
                    byte[] data = new byte[2048];
                    while (true)
                    {
                        size = s.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            streamWriter.Write(data, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                    streamWriter.Close();
                }
            }
            s.Close();
            return rootFile;
        }
        catch (Exception ex)
        {   //路徑或檔名不存在
            return "1; " + ex.Message;
        }
	}

	/// <summary>
	/// This is the same containment test as in Decompression. Where backslash is a separator,
	/// fileDir plus a backslash resolves to fileDir itself, and the target must resolve under it.
	/// </summary>
	private static bool F_IsInsideFolder(string basePrefix, string path)
	{
		string root = Path.GetFullPath(basePrefix);
		char last = root[root.Length - 1];
		if (last != Path.DirectorySeparatorChar && last != Path.AltDirectorySeparatorChar)
		{
			root = Path.GetDirectoryName(root);
		}
		root = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
	}
}
