/*
 * Extracts each entry of a zip archive into a target folder, creating folders as needed, and by
 * default deletes the archive afterwards. Entry paths are joined to targetPath by plain
 * concatenation, so targetPath needs a trailing separator. F_IsInsideFolder skips any entry that
 * would resolve outside that folder.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 解壓縮類別
/// </summary>
public class Decompression
{
	/// <summary>
	/// 解壓縮方法
	/// </summary>
	/// <param name="GzipFile"> 來源壓縮檔案 </param>
	/// <param name="targetPath"> 解壓縮路徑 </param>
	public void F_Decompress(string GzipFile,string targetPath,bool isNeedDelFile=true)
	{
		Debug.Log( "GzipFile = " + GzipFile + " targetPath = " + targetPath );
		if (!Directory.Exists(targetPath))
		{
			Directory.CreateDirectory(targetPath);
		}
		
		byte[] data=new byte[2048];
		int size=2048;
		ZipEntry theEntry=null;
		
		using (ZipInputStream s = new ZipInputStream(File.OpenRead(GzipFile)))
		{
			while ((theEntry = s.GetNextEntry()) != null)
			{
				if (!F_IsInsideFolder(targetPath, targetPath+theEntry.Name))
				{
					continue;
				}
				if (theEntry.IsDirectory)
				{
					if (!Directory.Exists(targetPath+theEntry.Name))
					{
						Directory.CreateDirectory(targetPath+theEntry.Name);
					}
				}
				else
				{
					if(theEntry.Name!=string.Empty)
					{
						string parentDir = Path.GetDirectoryName(targetPath+theEntry.Name);
						if (!string.IsNullOrEmpty(parentDir) && !Directory.Exists(parentDir))
						{
							Directory.CreateDirectory(parentDir);
						}
						using (FileStream streamWriter = File.Create(targetPath+theEntry.Name))
						{
							while (true)
							{
								// Read returns only the bytes of the current entry and returns 0
								// at its end, so this loop copies exactly one entry in 2048-byte
								// chunks.
								size = s.Read(data,0,data.Length);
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
				}
			}
			s.Close();
		}
		if(File.Exists(GzipFile) && isNeedDelFile)
		{
			File.Delete(GzipFile);
		}
	}

	/// <summary>
	/// Both paths are resolved to full form, and the target must start with the root plus a
	/// separator. If basePrefix does not end in a separator, its parent folder becomes the root.
	/// For example, base /out/ with entry ../x resolves to /x, which fails the /out/ prefix.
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

	#region IDisposable Members

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
			GC.SuppressFinalize(this);
	} // end of method
	
	public void Dispose()
	{
		this.Dispose(true);
	} // end of method

	#endregion // end of region
} // end of class
