/*
 * Packs a file or folder into a zip archive, extracts zip archives from a file on disk or from a
 * byte array, and gzip-compresses or decompresses byte arrays in memory. Zip picks the single-file
 * path or the folder path. The folder path writes the root's files itself, then recurses through
 * subfolders with the overload that shares the open stream and adds one directory entry per
 * folder. Both extractors copy each entry to disk in 2048-byte chunks, replace existing files and
 * skip entries that IsInFolder places outside the target folder.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

public class ZipUtil
{
    /// <summary>
    /// The one-argument zip and unzip overloads pass this value as their password argument.
    /// </summary>
    public static string ZipPassword = "<zip-password>";

    /// <summary>
    /// Writes one folder into an already open archive: first a directory entry, then each file read
    /// whole into memory, then each subfolder recursively with this folder's name added to the
    /// parent path. Example: "root/b" with parent "" gives "b/" and "b/x.txt". Its subfolder "c"
    /// gets parent "b" and yields "b/c/" and "b/c/y.txt".
    /// </summary>
    private static bool ZipFileDirectory(string FolderToZip, ZipOutputStream s, string ParentFolderName)
    {
        bool res = true;
        String[] folders, filenames;
        ZipEntry entry = null;
        FileStream fs = null;
        Crc32 crc = new Crc32();

        try
        {
            entry = new ZipEntry(Path.Combine(ParentFolderName, Path.GetFileName(FolderToZip) + "/"));
            s.PutNextEntry(entry);
            s.Flush();

            filenames = Directory.GetFiles(FolderToZip);
            foreach (string file in filenames)
            {
                fs = File.OpenRead(file);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                entry = new ZipEntry(Path.Combine(ParentFolderName, Path.GetFileName(FolderToZip) + "/" + Path.GetFileName(file)));
                entry.DateTime = DateTime.Now;
                entry.Size = fs.Length;
                fs.Close();
                crc.Reset();
                crc.Update(buffer);
                // Size and Crc come from the whole buffer and are set before the entry is opened.
                entry.Crc = crc.Value;
                s.PutNextEntry(entry);

                s.Write(buffer, 0, buffer.Length);
            }
        }
        catch
        {
            // A failure among this folder's own files makes the result false, but the subfolders
            // below are still visited. A failing subfolder returns false at once.
            res = false;
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
            if (entry != null)
            {
                entry = null;
            }
            // Forces a collection after each folder, so the whole-file buffers can be reclaimed.
            GC.Collect();
            GC.Collect(1);
        }

        folders = Directory.GetDirectories(FolderToZip);
        foreach (string folder in folders)
        {
            if (!ZipFileDirectory(folder, s, Path.Combine(ParentFolderName, Path.GetFileName(FolderToZip))))
            {
                return false;
            }
        }

        return res;
    }
    /// <summary>
    /// 压缩文件夹内的所有文件到一个压缩文件中，保持目录结构 
    /// </summary>
    /// <param name="FolderToZip">要压缩的文件夹路径</param>
    /// <param name="ZipedFile">压缩文件完整路径</param>
    /// <param name="level">压缩等级</param>
    /// <returns></returns>
    private static bool ZipFileDirectory(string FolderToZip, string ZipedFile, int level)
    {
        bool res = true;
        if (!Directory.Exists(FolderToZip))
        {
            return false;
        }

        // File.Create overwrites any existing ZipedFile. level is passed to SetLevel unchanged.
        ZipOutputStream s = new ZipOutputStream(File.Create(ZipedFile));
        s.SetLevel(level);

        String[] filenames = Directory.GetFiles(FolderToZip);
        ZipEntry entry = null;
        FileStream fs = null;
        Crc32 crc = new Crc32();
        // Files directly in the root are stored by name, and subfolders start from an empty parent,
        // so "root/f.txt" is stored as "f.txt" and "root/b/f.txt" as "b/f.txt".
        string ParentFolderName = "";

        try
        {
            foreach (string file in filenames)
            {
                fs = File.OpenRead(file);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                entry = new ZipEntry(Path.Combine(ParentFolderName, Path.GetFileName(file))); //加上一级目录
                entry.DateTime = DateTime.Now;
                entry.Size = fs.Length;
                fs.Close();
                crc.Reset();
                crc.Update(buffer);
                entry.Crc = crc.Value;
                s.PutNextEntry(entry);
                s.Write(buffer, 0, buffer.Length);
            }

        }
        catch
        {
            res = false;

        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
            if (entry != null)
            {
                entry = null;
            }
            GC.Collect();
            GC.Collect(1);
        }


        String[] folders = Directory.GetDirectories(FolderToZip);
        foreach (string folder in folders)
        {
            // Subfolders write into the same stream. The first failure stops the walk, but the
            // archive is still finished and closed below, so a partial zip file stays on disk.
            if (!ZipFileDirectory(folder, s, ParentFolderName))
            {
                res = false;
                break;
            }
        }

        // Finish writes the archive's central directory, and Close then closes the output file.
        s.Finish();

        s.Close();

        return res;

    }

    /// <summary>
    /// 压缩单个文件
    /// </summary>
    /// <param name="FileToZip">要压缩的文件</param>
    /// <param name="ZipedFile">压缩后生成的压缩文件名</param>
    /// <param name="level">压缩等级</param>
    /// <returns></returns>
    private static bool ZipFile(string FileToZip, string ZipedFile, int level)
    {
        // Zip checks that the file exists first, so through Zip this throw happens only if the
        // file disappears between the two checks.
        if (!File.Exists(FileToZip))
        {
            throw new FileNotFoundException("指定要压缩的文件: " + FileToZip + " 不存在!");
        }

        FileStream ZipFile = null;
        ZipOutputStream ZipStream = null;
        ZipEntry ZipEntry = null;
        bool res = true;
        try
        {
            ZipFile = File.OpenRead(FileToZip);
            byte[] buffer = new byte[ZipFile.Length];
            // The whole source is read into memory and closed before the variable is reused for
            // the output.
            ZipFile.Read(buffer, 0, buffer.Length);
            ZipFile.Close();

            // The variable now holds the output file, so the finally block closes whichever stream
            // it last held.
            ZipFile = File.Create(ZipedFile);
            ZipStream = new ZipOutputStream(ZipFile);
            ZipEntry = new ZipEntry(Path.GetFileName(FileToZip));
            ZipStream.PutNextEntry(ZipEntry);

            ZipStream.SetLevel(level);
            ZipStream.Write(buffer, 0, buffer.Length);
        }
        catch
        {
            res = false;
        }
        finally
        {
            if (ZipEntry != null)
            {
                ZipEntry = null;
            }

            // Finish and Close run even after a failure, so an archive started before the error is
            // still completed.
            if (ZipStream != null)
            {
                ZipStream.Finish();
                ZipStream.Close();
            }

            if (ZipFile != null)
            {
                ZipFile.Close();
                ZipFile = null;
            }

            GC.Collect();
            GC.Collect(1);
        }

        return res;
    }

    /// <summary>
    /// A directory is checked before a file. A path that is neither returns false and creates no
    /// ZipedFile.
    /// </summary>
    public static bool Zip(string FileToZip, string ZipedFile, int level)
    {
        //如果是目录
        if (Directory.Exists(FileToZip))
        {
            return ZipFileDirectory(FileToZip, ZipedFile, level);
        }
        else if (File.Exists(FileToZip))
        {
            return ZipFile(FileToZip, ZipedFile, level);
        }
        return false;
    }

    /// <summary>
    /// 解压apk
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="ZipedFolder"></param>
    /// <param name="pro"></param>
    /// <returns></returns>
    public static bool unApk(byte[] datas, string ZipedFolder, Action<double> pro)
    {
        // Extracts an archive held in memory into ZipedFolder and reports progress as a fraction
        // for each file entry. Returns false on any exception, leaving files already written in
        // place, and true otherwise.
        ZipInputStream zipStream = null;
        ZipEntry ent = null;
        string fileName;
        FileStream fs = null;

        try
        {
            MemoryStream s = new MemoryStream(datas);
            s.Seek(0, SeekOrigin.Begin);

            zipStream = new ZipInputStream(s);
            long zipTotal = 0;
            long total = datas.Length;
            while ((ent = zipStream.GetNextEntry()) != null)
            {
                // Progress is the sum of compressed entry sizes over the archive's byte count, so it
                // stays within 1.
                zipTotal += ent.CompressedSize;
                if (!ent.Name.Equals(string.Empty))
                {
                    // Directory entries, whose names end in a slash, add to the running total but
                    // report nothing. Example: in a 1000-byte archive, a first file entry of
                    // compressed size 250 reports 0.25.
                    if (!ent.Name.EndsWith("/") && pro != null)
                    {
                        pro(zipTotal * 1d / total);
                    }

                    // Backslash separators become forward slashes, so entries stored with Windows
                    // separators also land in nested folders.
                    fileName = ent.Name.Replace("\\", "/");
                    fileName = Path.Combine(ZipedFolder, fileName);

                    // Entries that resolve outside ZipedFolder, such as "../x", are skipped and
                    // nothing is written.
                    if (!IsInFolder(ZipedFolder, fileName))
                    {
                        continue;
                    }

                    if (fileName.EndsWith("/") || fileName.EndsWith("\\"))
                    {
                        // A directory entry only creates its folder and has no data to copy.
                        FileUtils.Instance.CreateDic(fileName);
                        continue;
                    }

                    string d = Path.GetDirectoryName(fileName);
                    // The parent folder is created first because a file entry can come before its
                    // directory entry, or without one.
                    FileUtils.Instance.CreateDic(d);

                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    fs = File.Create(fileName);

                    int size = 2048;
                    byte[] data = new byte[2048];
                    // Read returns 0 at the end of the current entry, which ends the copy for this
                    // file.
                    while (true)
                    {
                        size = zipStream.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            fs.Write(data, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                    fs.Close();
                }
            }
        }
        catch (Exception e)
        {
            // Any exception, from a corrupt archive or a disk failure, ends the extraction with
            // false.
            return false;
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }

            if (ent != null)
            {
                ent = null;
            }

            if (zipStream != null)
            {
                zipStream.Close();
                zipStream = null;
            }

            GC.Collect();
            GC.Collect(1);
        }

        return true;
    }

    /// <summary>
    /// Extracts a zip file into ZipedFolder and creates the folder if needed. Returns quietly when
    /// FileToUpZip is missing. Unlike unApk it has no catch, so exceptions reach the caller after
    /// the finally block closes the streams.
    /// </summary>
    public static void unZip(string FileToUpZip, string ZipedFolder)
    {
        if (!File.Exists(FileToUpZip))
        {
            return;
        }

        if (!Directory.Exists(ZipedFolder))
        {
            Directory.CreateDirectory(ZipedFolder);
        }

        ZipInputStream s = null;
        ZipEntry theEntry = null;
        string fileName;
        FileStream streamWriter = null;

        try
        {
            s = new ZipInputStream(File.OpenRead(FileToUpZip));


            while ((theEntry = s.GetNextEntry()) != null)
            {
                if (theEntry.Name != string.Empty)
                {
                    // Path.Combine adds the separator, so "out" and "out/" both give "out/a.txt".
                    fileName = Path.Combine(ZipedFolder, theEntry.Name);

                    // Same containment rule as unApk, but entry names are used as stored, without
                    // changing backslashes.
                    if (!IsInFolder(ZipedFolder, fileName))
                    {
                        continue;
                    }

                    if (fileName.EndsWith("/") || fileName.EndsWith("\\"))
                    {
                        Directory.CreateDirectory(fileName);
                        continue;
                    }

                    // The parent folder is created before the file, because entries can come in
                    // any order.
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    // An existing file is deleted and created again, so extraction overwrites it.
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    streamWriter = File.Create(fileName);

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
        }
        finally
        {
            if (streamWriter != null)
            {
                streamWriter.Close();
                streamWriter = null;
            }

            if (theEntry != null)
            {
                theEntry = null;
            }

            if (s != null)
            {
                s.Close();
                s = null;
            }

            GC.Collect();
            GC.Collect(1);
        }
    }

    /// <summary>
    /// Builds the target root as a full path with exactly one trailing separator and checks, using
    /// ordinal comparison, that the candidate's full path starts with it. The trailing separator
    /// stops "out" from matching "outer/a.txt". An empty folder means the current directory.
    /// Example: folder "out" and path "out/../x" resolve outside, so the result is false.
    /// </summary>
    private static bool IsInFolder(string folder, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    //============ greate =============

    /// <summary> 压缩数据 gzip </summary>
    /// <param name="rawData"></param>
    /// <returns>--[[byte[]]]-- </returns>
    public static byte[] zip(byte[] rawData)
    {
        // Passes ZipPassword as the password argument.
        return zip(rawData, ZipPassword);
    }

    public static byte[] zip(string data)
    {
        // The string is encoded as UTF-8 before compression.
        return zip(Encoding.UTF8.GetBytes(data), ZipPassword);
    }
    /// <summary> 加压数据 gzip </summary>
    /// <param name="rawData"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public static byte[] zip(byte[] rawData, string password)
    {
        // Any exception, including the one a null rawData causes, is logged through _l.e, and the
        // method returns null.
        try
        {
            MemoryStream ms = new MemoryStream();
            GZipOutputStream zipStream = new GZipOutputStream(ms); //GZipStream以.gz文件格式压缩和解压缩流。.gz是一种基于RFC 1952标准的文件格式
            zipStream.Write(rawData, 0, rawData.Length);
            zipStream.Flush();
            // Closing the gzip stream writes the gzip trailer. ToArray still works on the closed
            // MemoryStream.
            zipStream.Close();
            return ms.ToArray();
        }
        catch (Exception e)
        {
            _l.e(e);
        }
        return null;
    }

    //==================================

    /// <summary> 解压gzip格式的文件 </summary>
    /// <param name="byteDatas"></param>
    /// <returns>--[[byte[]]]-- </returns>
    public static byte[] unzip(byte[] byteDatas)
    {
        return unzip(byteDatas, ZipPassword);
    }

    public static string unzipStr(byte[] byteDatas)
    {
        // Decompresses with ZipPassword and decodes the bytes as UTF-8.
        return Encoding.UTF8.GetString(unzip(byteDatas, ZipPassword));
    }

    /// <summary> 解压gzip格式的文件 </summary>
    public static byte[] unzip(byte[] byteDatas, string password)
    {
        // Decompresses the whole input into memory in 1024-byte reads until Read returns 0. Unlike
        // zip it has no catch, so bad gzip data throws to the caller.
        MemoryStream ms = new MemoryStream(byteDatas);
        ms.Seek(0, SeekOrigin.Begin);
        GZipInputStream zipStream = new GZipInputStream(ms); //GZipStream以.gz文件格式压缩和解压缩流。.gz是一种基于RFC 1952标准的文件格式

        MemoryStream msRt = new MemoryStream();
        int size = 1024;
        byte[] data = new byte[size];
        while (true)
        {
            size = zipStream.Read(data, 0, data.Length);
            if (size > 0)
            {
                msRt.Write(data, 0, size);
            }
            else
            {
                break;
            }
        }
        zipStream.Close();
        return msRt.ToArray();
    }
}
