/*
 * Wraps SharpZipLib to pack one file into a zip archive, and to unpack an archive from a file path
 * or a byte array into a folder, with an optional password. Each public method returns false on
 * bad arguments or on any exception, which is logged. Both unzip overloads pass a stream to the
 * private UnzipFile.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 压缩与解压压缩文件
/// </summary>
public class UtilityZip
{
	/// <summary>
	/// 压缩文件
	/// </summary>
	public static bool ZipFile(string filePath, string outputPath, string password = null)
	{
		if (!File.Exists(filePath))
			return false;

		if (string.IsNullOrEmpty(outputPath))
			return false;

		ZipOutputStream zos = null;
		FileStream fs = null;
		try
		{
			zos = new ZipOutputStream(File.Create(outputPath));
			zos.SetLevel(6);

			if (!string.IsNullOrEmpty(password))
				zos.Password = password;

			// The entry is named after the file alone, without its folders, and the whole file is
			// read into memory as one block.
			ZipEntry ze = new ZipEntry(Path.GetFileName(filePath));
			ze.DateTime = DateTime.Now;

			fs = File.OpenRead(filePath);
			byte[] datas = new byte[fs.Length];
			fs.Read(datas, 0, datas.Length);
			ze.Size = datas.Length;

			zos.PutNextEntry(ze);
			zos.Write(datas, 0, datas.Length);
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogError($"ZipFile failed : {e}");
			return false;
		}
		finally
		{
			if (fs != null)
			{
				fs.Close();
				fs.Dispose();
			}
			if (zos != null)
			{
				// Finish writes the zip's closing directory before the stream is closed; it sits
				// in finally, so it also runs after an exception.
				zos.Finish();
				zos.Close();
				zos.Dispose();
			}
		}
		return true;
	}

	/// <summary>
	/// 解压文件
	/// </summary>
	public static bool UnZipFile(string filePath, string outputPath, string password = null)
	{
		if (!File.Exists(filePath))
			return false;

		if (string.IsNullOrEmpty(outputPath))
			return false;

		return UnzipFile(File.OpenRead(filePath), outputPath, password);
	}
	public static bool UnZipFile(byte[] zipData, string outputPath, string password = null)
	{
		if (zipData == null || zipData.Length == 0)
			return false;

		if (string.IsNullOrEmpty(outputPath))
			return false;

		return UnzipFile(new MemoryStream(zipData), outputPath, password);
	}
	private static bool UnzipFile(Stream stream, string outputPath, string password)
	{
		if (stream == null)
			return false;

		// The output folder is created before any entry is read, even if the archive later fails.
		if (!Directory.Exists(outputPath))
			Directory.CreateDirectory(outputPath);
		
		ZipInputStream zis = null;
		try
		{
			zis = new ZipInputStream(stream);

			if (!string.IsNullOrEmpty(password))
				zis.Password = password;

			string rootPath = Path.GetFullPath(outputPath);
			string rootPrefix = rootPath;
			// The trailing separator makes a sibling folder fail the prefix test. For example,
			// with root /data/out, the entry ../out2/x resolves to /data/out2/x, which does not
			// start with /data/out/ and is skipped.
			if (!rootPrefix.EndsWith(Path.DirectorySeparatorChar.ToString()) && !rootPrefix.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				rootPrefix += Path.DirectorySeparatorChar;

			ZipEntry zipEntry = null;
			while ((zipEntry = zis.GetNextEntry()) != null)
			{
				if (!string.IsNullOrEmpty(zipEntry.Name))
				{
					// Each entry is resolved against the root to a full path, so a name like
					// ../a.txt ends up outside the root and is logged and skipped.
					string name = Path.GetFullPath(Path.Combine(rootPath, zipEntry.Name));
					if (!name.StartsWith(rootPrefix, StringComparison.Ordinal) && name != rootPath)
					{
						Debug.LogError($"Unzip skipped entry outside output path : {zipEntry.Name}");
						continue;
					}

					if (zipEntry.IsDirectory)
					{
						Directory.CreateDirectory(name);
					}
					else
					{
						string directory = Path.GetDirectoryName(name);
						if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
							Directory.CreateDirectory(directory);

						// File.Create overwrites an existing file. The data is copied in 2048-byte
						// chunks until Read returns 0.
						using (FileStream fs = File.Create(name))
						{
							byte[] buffer = new byte[2048];
							while (true)
							{
								int length = zis.Read(buffer, 0, buffer.Length);
								if (length <= 0)
									break;

								fs.Write(buffer, 0, length);
							}
						}
					}
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError($"Unzip file failed error : {e}");
			return false;
		}
		finally
		{
			if (zis != null)
			{
				zis.Close();
				zis.Dispose();
			}		
		}

		return true;
	}
}
