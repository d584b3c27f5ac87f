/*
 * Provides one shared helper for the app's file work: it resolves relative names against the
 * game's search paths, reads, writes and deletes local files and folders, caches Lua script bytes,
 * and downloads data, text or textures through UnityWebRequest coroutines. GetFullPath and
 * GetLuaFullPath share one name-to-path cache, and GetCacheLuaFile reads through GetBytesFromFile
 * before caching. clearFilePath empties both caches, so lookups after it scan the search paths
 * again. The download methods are iterators and do nothing until they are run as coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MEC;
using UnityEngine;
using UnityEngine.Networking;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class FileUtils {
    /// <summary>
    /// Maps a requested name to the first existing full path found. Only hits are stored, so a
    /// missing name is searched again on every call.
    /// </summary>
    private Dictionary<string, string> m_fullPathCache = new Dictionary<string, string>();
    /// <summary>
    /// Holds script bytes after any unzip step, keyed by the caller's cache name rather than by
    /// path.
    /// </summary>
    private Dictionary<string, byte[]> luaFileCache = new Dictionary<string, byte[]>();
    /// <summary>
    /// Running total of the byte lengths added to luaFileCache; RemoveCacheLuaFile and
    /// clearFilePath keep it in step.
    /// </summary>
    private long cacheLuaFileSize = 0;
    private static FileUtils s_instance;
    private string     _writePath = "";
    private string     _dataPath = "";
    private string     _streamingAssetsPath = "";
    private FileUtils()
    {
        // The base paths end in "/" so callers can append a relative name directly.
        _writePath = Application.persistentDataPath + "/";
        _dataPath = Application.dataPath + "/";
        _streamingAssetsPath = Application.streamingAssetsPath + "/";
    }
    public static FileUtils Instance
    {
        get
        {
            // The single instance is created on first access and reused after that.
            if(s_instance == null)
            {
                s_instance = new FileUtils();
            }
            return s_instance;
        }
    }

public void clearFilePath()
{
    m_fullPathCache.Clear();
    luaFileCache.Clear();
    cacheLuaFileSize = 0;
}
[BlackList]
    public byte[] GetCacheLuaFile(string cachefileName ,string fullName)
    {
        // A key that is present but holds null is reloaded from disk and then counted. A key that
        // is missing is loaded and counted without logging.
        if (luaFileCache.ContainsKey(cachefileName))
        {
            byte[] bytes = luaFileCache[cachefileName];
            if (bytes == null)
            {
                    bytes = GetBytesFromFile(fullName);
                    if (bytes == null) return null;
                    // Only names ending in "luac" are unzipped, so the cache and the size total
                    // hold the unzipped bytes.
                    if (fullName.EndsWith("luac"))
                        bytes = ZipUtil.unzip(bytes);
                    luaFileCache[cachefileName] = bytes;
                    int addLen = bytes.Length;
                    cacheLuaFileSize += addLen;
                    _l.l("cache Lua File Size:{0},add:{1}", ToNetSize(cacheLuaFileSize), ToNetSize(addLen));
            }


            return bytes;
        }
        byte[] newBytes = GetBytesFromFile(fullName);
        if (newBytes == null) return null;
        if (fullName.EndsWith("luac"))
            newBytes = ZipUtil.unzip(newBytes);
        luaFileCache[cachefileName] = newBytes;
        cacheLuaFileSize += newBytes.Length;
        return newBytes;
    }

    public void RemoveCacheLuaFile(string cachefileName)
    {
        if (luaFileCache.ContainsKey(cachefileName))
        {
            // Subtracts the cached length, or zero for a null entry, before removing it, so the
            // total matches what is left.
            cacheLuaFileSize -= luaFileCache[cachefileName]?.Length ?? 0;
            luaFileCache.Remove(cachefileName);
        }
    }

    public string GetFullPath(string filename)
    {
        // Names that start with "/" count as absolute. They are returned unchanged and never
        // cached.
        if (filename.StartsWith("/")) return filename;
        
            
            if (m_fullPathCache.ContainsKey(filename))
            {
                return m_fullPathCache[filename];
            }
            
            //先找代码到的路径
            foreach (string path in GameMgr.Instance.SearchPaths)
            {
                // SearchPaths is searched in order and the first existing file wins, so earlier
                // entries take priority.
                string fullpath = (path + filename).Trim();
               
                if (File.Exists(fullpath))
                {
                    
                    m_fullPathCache.Add(filename, fullpath);
                    return m_fullPathCache[filename];
                }
             
            }
        return filename;
    }

    public IEnumerator onloadData(string path, Action<string, byte[]> handler ,Action failhandle= null)
    {
      
		using (UnityWebRequest request = UnityWebRequest.Get(path)) {
            
            // The download runs across frames. The error checks below only run after the request
            // finishes.
            yield return request.SendWebRequest();
			
			if (request.isNetworkError || request.isHttpError) 
				
			{
                
				
                _l.e(request.error);
				
                if(_v.isNotNull(failhandle))
			{
             
				failhandle();
			}
                
                // On a network or HTTP error, failhandle runs and the coroutine stops at once,
                // skipping the end-of-frame wait below.
                yield break;
			}
			else
			{
                
                byte[] downData = request.downloadHandler.data;
                
                // An empty body counts as a failure, but unlike an error it still falls through to
                // the end-of-frame wait.
                if( downData == null || downData.Length == 0 )
			{
                if(_v.isNotNull(failhandle))
			{
				failhandle();
			}
                }
			else
			{
				
				handler(path, downData);
			}           
			}
		}
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Works like the byte overload, except the body is decoded as text and the handler gets only
    /// the text, not the path.
    /// </summary>
    public IEnumerator onloadData(string path, Action<string> handler ,Action failhandle= null)
    {
		using (UnityWebRequest request = UnityWebRequest.Get(path)) {
			
            yield return request.SendWebRequest();
			
			if (request.isNetworkError || request.isHttpError) 
			{
				
                _l.e(request.error);
				
                if(_v.isNotNull(failhandle))
			{

				failhandle();
			}
                
                yield break;
			}
			else
			{
                
                string downstr = request.downloadHandler.text;
                
                if( string.IsNullOrEmpty(downstr) )
			{
                if(_v.isNotNull(failhandle))
			{
				failhandle();
			}
                }
			else
			{
				handler(downstr);
			}   
			}
		}
        yield return new WaitForEndOfFrame();
    } 
    
    public IEnumerator onloadImage(string path, Action<string, Texture2D> handler,Action failhandle= null )
    {
       
		using (UnityWebRequest request = UnityWebRequest.Get(path)) {
            // Passing true keeps the texture readable. This matters for SaveTextureToFile, because
            // EncodeToPNG needs a readable texture.
            DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
            request.downloadHandler = texDl;
            yield return request.SendWebRequest();
			
			if (request.isNetworkError || request.isHttpError) 
			{DelFile(new Uri(path).LocalPath);
				
                _l.e(request.error);
				
                if(_v.isNotNull(failhandle))
			{
             
				failhandle();
			}
                
                yield break;
			}
			
            //获取下载的Texture2D
            Texture2D downTex = texDl.texture;
            
			if( downTex == null )
			{
             DelFile(new Uri(path).LocalPath);
            if(_v.isNotNull(failhandle))
			{
				failhandle();
			}
			}
			else
			{
				handler(path, downTex);
			}
		}
        yield return new WaitForEndOfFrame();
        
    }
   
    ////查找lua文件cc.
    public string GetLuaFullPath(string filename,ref bool exists)
    {
        
        // exists is true on a cache hit as well, even when the entry was stored by GetFullPath,
        // because the two methods share one cache.
        exists = true;
       
            if (m_fullPathCache.ContainsKey(filename))
            {
                return m_fullPathCache[filename];
            }
        
        // In PACK mode the name is mapped to a hashed file. Slashes become underscores,
        // Md5Util hashes the result, ".luac" is appended, and the first two characters become a
        // subfolder. So "a/b" is looked up as "script/<xx>/<hash>.luac", where xx is the start of
        // the hash.
        if (GameMgr.ClientRunMode == ClientRunMode.PACK)
        {
            string name = filename.Replace("/", "_");
            name = Md5Util.GetFromString(name) + ".luac";
            // For a hash starting "ab", the name becomes "ab/ab….luac" under each search path's
            // "script/" folder.
            name = name.Substring(0, 2) + "/" + name;
            //先找代码到的路径
            foreach (string path in GameMgr.Instance.SearchPaths)
            {
                string fullpath = (path + "script/" + name).Trim();
                if (File.Exists(fullpath))
                {
                    m_fullPathCache.Add(filename, fullpath);
                    return m_fullPathCache[filename];
                }
            }
        }
        else
        {
            //先找代码到的路径
            foreach (string path in GameMgr.Instance.SearchPaths)
            {
                string fullpath = (path + filename).Trim();
                if (File.Exists(fullpath))
                {
                    m_fullPathCache.Add(filename, fullpath);
                    return m_fullPathCache[filename];
                }
            }
        }
        // When nothing matches, the caller gets the original name back with exists set to false.
        exists = false;
        _l.l("file not exists:" + filename);
        return filename;
    }


    public byte[] GetBytesFromFile(string filename)
    {
        if(!File.Exists(filename)){
            _l.l("lua file not exists:"+filename);
            return null;
        }
        // FileShare.ReadWrite lets the file be opened while another handle is writing to it. The
        // whole length is read with one Read call.
        FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        byte[] bytes = new byte[fs.Length];
        fs.Read(bytes, 0, bytes.Length);
        fs.Close();
        return bytes;
    }

    public string GetStringFromFile(string filename)
    {
        byte[] bytes = GetBytesFromFile(filename);
        // A missing file gives "", so callers cannot tell it apart from an empty file.
        if(bytes == null) return "";
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    
    public string WritablePath
    {
        get
        {
            return _writePath;
        }
    }
    public string DataPath
    {
        get
        {
            return _dataPath;
        }
    }
    public string StreamingAssetsPath
    {
        get
        {
            return _streamingAssetsPath;
        } 
    }

	// 拷贝目录并返回文件的个数
    public int CopyPath(string src, string des, string filterExt)
    {
		int count = 0;
		
		// 判断目录存不存在
		DirectoryInfo dir = new DirectoryInfo(src);
		DirectoryInfo[] subDirList = dir.GetDirectories();
		// filterExt is a search pattern such as "*.lua" and applies only to files. Every
		// subdirectory is visited whatever its name.
		FileInfo[] fileArr = dir.GetFiles(filterExt);
		// A source folder with no subfolders and no matching files returns 0 without creating des.
		// des must end in "/" because names are appended to it directly.
		if ((subDirList.Length == 0) && (fileArr.Length == 0))
		{
			return count;
		}
		
		if (!Directory.Exists(des)) 
		{
			Directory.CreateDirectory(des);
		}
		
		// 遍历所有子目录
		foreach (DirectoryInfo subDir in subDirList) 
		{
			string subSrc = subDir.FullName;
			// For des "out/" and a subfolder "a", files go to "out/a/". count adds up the matching
			// files copied across the whole tree.
			string subDes = des + subDir.Name + "/";
			count += CopyPath(subSrc, subDes, filterExt);
		}

		// 遍历拷贝文件
		foreach (FileInfo file in fileArr)
		{
			count ++;
			// true overwrites any file with the same name already in the destination.
			file.CopyTo(des + file.Name, true);
		}
		
		return count;
    }

    public void DeleteDic(string path){
        // Empties the folder but keeps the folder itself.
        DeleteDic(path, false);
    }
    /// <summary>
    /// 通过路径去都指定目录 并删除
    /// </summary>
    public void FindAndDelPath(string path, string delName)
    {
        DirectoryInfo dirInfo = new DirectoryInfo(path);
        DirectoryInfo[] subdir = dirInfo.GetDirectories();
        FileInfo[] subFile = dirInfo.GetFiles();
        foreach (DirectoryInfo sub in subdir)
        {
            // A matching folder is deleted with all its contents and not searched further. A
            // folder that does not match is searched recursively. Equals compares names exactly,
            // case included.
            if (sub.Name.Equals(delName))
            {
                DeleteDic(sub.FullName, true);
            }
            else
            {
                FindAndDelPath(sub.FullName, delName);
            }
        }

        foreach (FileInfo file in subFile)
        {
            if (file.Name.Equals(delName))
            {
                file.Delete();
            }
        }
    }
    public void DeleteDic(string path, bool delSelf){
        DirectoryInfo dirInfo = new DirectoryInfo(path);
		if(dirInfo.Exists){
			foreach(DirectoryInfo subDir in dirInfo.GetDirectories()){
				// Subfolders are removed recursively, then files. A missing path does nothing.
				subDir.Delete(true);
			}
			
			foreach(FileInfo subFile in dirInfo.GetFiles("*.*")){
				subFile.Delete();
			}
			if(delSelf)
				dirInfo.Delete(true);
		}
    }

    public bool DeleteEmptyDic(string path)
    {
        DirectoryInfo dirInfo = new DirectoryInfo(path);
        if (dirInfo.Exists)
        {
            foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
            {
                // Children are handled first, so a parent left empty once its empty children are
                // gone is removed in the same pass.
                DeleteEmptyDic(subDir.FullName);
            }
            if (dirInfo.GetFiles().Length == 0 && dirInfo.GetDirectories().Length == 0)
            {
                dirInfo.Delete(true);
            }
        }
        return false;
    }    

    public void CreateDic(string path)
    {
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);
    }    

    //判断文件是否存在    
    public bool ExistFile(string strPath)    
    {       
        return File.Exists(strPath);   
    }    
    //删除文件   
    public void DelFile(string strPath)    
    {       
        File.Delete(strPath);     
    }

    //判断目录是否存在   
    public bool ExistDir(string strPath)   
    {      
        return Directory.Exists(strPath);   
    }  
  
    //写入文件
    public void WriteFile(string fileName, string content)    
    {        
        File.WriteAllText(fileName, content);       
    }    

    //读取文件    
    public string ReadFile(string fileName)
    {       
        if (ExistFile(fileName))        
        {          
            return File.ReadAllText(fileName);       
        }        
        return "";    
    }    

    
    //加密写入文件
    public void WriteFileEnc(string fileName, string content)    
    {        
        byte[] bs = _c.ToByte(content);
        // The bytes are changed in place through ref before writing. ReadFileEnc applies CEnc.Dec
        // in the reverse order, before turning the bytes back into a string.
        CEnc.Enc(ref bs);
        File.WriteAllBytes(fileName,bs);
    }
    //解密读取文件    
    public string ReadFileEnc(string fileName)
    {       
        if (ExistFile(fileName))        
        {         
            byte[] bytes = File.ReadAllBytes(fileName);
            CEnc.Dec(ref bytes);
            return _c.ToStr(bytes);   
        }        
        return "";    
    }    
     //计算为标准网络流量
    public string ToNetSize(long byteSize)
    {
        string rstr = "";
        // Below 1024 the count is shown in bytes, such as "1023B". 1536 becomes "1.50KB" and
        // 3145728 becomes "3.00MB", always with two decimals.
        if (byteSize < 1024)
        {
            rstr = string.Format("{0}B", byteSize);
        }
        else if (byteSize >= 1024 && byteSize < 1024 * 1024)
        {
            rstr = string.Format("{0:0.00}KB", (double)byteSize / 1024);
        }
        else
        {
            rstr = string.Format("{0:0.00}MB", (double)byteSize / (1024 * 1024));
        }
        return rstr;
    }  


    #region tools
    public void SaveTextureToFile(Texture2D texture, string savePath)
    {
        // savePath is passed to GTools.ensureFolders before the PNG bytes are written. Any
        // existing file at savePath is overwritten.
        GTools.ensureFolders(savePath);

        byte[] bs = texture.EncodeToPNG();
        File.WriteAllBytes(savePath, bs);
    }
    
    #endregion
}
