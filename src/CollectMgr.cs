/*
 * Queues gameplay flow records from any thread and posts them in the background to a collection
 * URL as signed JSON. Collect stamps each record with local time and appends it under a lock on
 * mSendData. A worker thread started by Init drains that list every 5 seconds, splits it into
 * batches of up to 50 and hands each batch to SendData. SendData builds the payload, inserts a CRC
 * over the JSON plus appSecret and posts it through SendNet. Init must run before any record
 * leaves the queue, and Dispose clears the running flag that the worker polls.
 */
using System.Text;
using System.Net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LitJson;


/// <summary>
/// 发送流水的数据的结构体 在Lua层也有相同的数据结构
/// </summary>
public class CollectFlowData
{
    /// <summary>
    /// module is sent as "type". sval, sval1 and ext are sent only when they pass _v.isNotEmpty,
    /// and ival, ival1 and lval only when non-zero, so the receiver cannot tell a zero from an
    /// absent value.
    /// </summary>
    public string module;
    public int playerId;
    public string tag;
    public int ival;
    public string sval;
    public int ival1;
    public string sval1;
    public long lval;
    public string ext;
    /// <summary>
    /// Local time as 17 digits in yyyyMMddHHmmssfff form, set by Collect when the record is created
    /// rather than when it is sent.
    /// </summary>
    public string time;
}

/// <summary>
/// 数据收集管理类
/// </summary>
public class CollectMgr : IDisposable
{

    /// <summary>
    /// Written into the "s" field before serialization, so SendData can find it as an exact
    /// "s":"..." substring in the JSON text and swap in the CRC.
    /// </summary>
    private static string DEFAULT_CHECKSUM = "000000000000000";
    private static CollectMgr s_instance = null;
    private string appId = "";
    private string appSecret = "";
    /// <summary>
    /// Shared between caller threads (through Collect) and the worker thread; every access is
    /// inside lock(mSendData).
    /// </summary>
    private List<CollectFlowData> mSendData = new List<CollectFlowData>();
    /// <summary>
    /// Set by StartWorking and cleared by Dispose. The worker checks it at the top of each pass, so
    /// it exits after at most one 5-second sleep plus any send in progress.
    /// </summary>
    private bool mIsThreadRunning = false;
    private Thread mSendThread;
    private string collectWebsiteUrl;
    private CollectMgr()
    {
    }
	
	/// <summary>
	/// CollectMgr 单例方法
	/// </summary>
    public static CollectMgr Instance
    {
        get
        {
            // Lazy creation without a lock; the first access creates the single instance.
            return (s_instance ?? (s_instance = new CollectMgr()));
        }
    }

	/// <summary>
	/// 初始化方法
	/// </summary>
    public void Init(string appId, string appSecret, string url)
    {
        // Once the worker is running, later calls change nothing, including appId, secret and URL.
        if (mIsThreadRunning)
        {
            return;
        }
        this.appId = appId;
        this.appSecret = appSecret;
        this.collectWebsiteUrl = url;
        StartWorking();
    }
	
	/// <summary>
	/// 获取活跃信息
	/// </summary>
    public void Collect(string module, string tag, int playerId)
    {
        Collect(module, tag, playerId, 0, "", 0, "", 0, "");
    }
	
	/// <summary>
	/// 获取活跃信息
	/// </summary>
    public void Collect(string module, string tag, int playerId, int ival)
    {
        Collect(module, tag, playerId, ival, "", 0, "", 0, "");
    }
	
	/// <summary>
	/// 获取活跃信息
	/// </summary>
    public void Collect(string module, string tag, int playerId, long lval)
    {
        Collect(module, tag, playerId, 0, "", 0, "", lval, "");
    }
	
	/// <summary>
	/// 获取活跃信息
	/// </summary>
    public void Collect(string module, string tag, int playerId, string sval)
    {
        Collect(module, tag, playerId, 0, sval, 0, "", 0, "");
    }
	
	/// <summary>
	/// 获取活跃信息
	/// </summary>
    public void Collect(string module, string tag, int playerId, int ival, string sval, int ival1, string sval1, long lval, string ext)
    {
        var data = new CollectFlowData();
        data.module = module;
        data.playerId = playerId;
        data.tag = tag;
        data.ival = ival;
        data.sval = sval;
        data.ival1 = ival1;
        data.sval1 = sval1;
        data.lval = lval;
        data.ext = ext;
        // Records keep their creation time, so a record sent minutes later still carries this
        // stamp.
        data.time = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        // The lock keeps Add from racing with the worker copying and clearing the list.
        lock (mSendData)
        {
            mSendData.Add(data);
        }
    }

    /// <summary>
    /// Sets the running flag before starting the thread, so the worker's first check already sees
    /// it.
    /// </summary>
    public void StartWorking()
    {
        mIsThreadRunning = true;
        mSendThread = new Thread(new ThreadStart(RunSendThread));
        mSendThread.Start();
    }

    private void RunSendThread()
    {
        while (true)
        {
            if (!mIsThreadRunning)
            {
                _l.w("停止发送线程");
                return;
            }
            // Until Init supplies appId, the worker idles in 5-second steps without touching the
            // queue. Records gathered before Init stay queued and are sent later.
            if (_v.isEmpty(appId))
            {
                Thread.Sleep(5 * 1000);
                continue;
            }
            try
            {
                List<CollectFlowData> datas = null;
                // The whole queue is copied and cleared under the lock, then sent outside it, so
                // Collect never waits on the network.
                lock (mSendData)
                {
                    if (mSendData.Count > 0)
                    {
                        datas = new List<CollectFlowData>();
                        datas.AddRange(mSendData);
                        mSendData.Clear();
                    }
                }
                if (_v.isNotNull(datas))
                {
                    List<CollectFlowData> subData = new List<CollectFlowData>();
                    // Batches of 50: for 120 queued records this sends 50, then 50, then the
                    // remaining 20 after the loop.
                    for (int i = 0; i < datas.Count; i++)
                    {
                        subData.Add(datas[i]);
                        if (subData.Count >= 50)
                        {
                            SendData(subData);
                            subData = new List<CollectFlowData>();
                        }
                    }
                    if (subData.Count > 0)
                    {
                        SendData(subData);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends only this pass. Records already taken from mSendData are not
                // requeued, and the loop resumes after the sleep.
                _l.e(e);
            }
            Thread.Sleep(5 * 1000);
        }
    }

    private void SendData(List<CollectFlowData> datas)
    {
        // Payload keys are "i" appId, "s" checksum, "t" send time, "a" action and "d", which holds
        // the "flows" list. Each flow carries playerId, type, tag and time plus any optional
        // fields that pass the checks below.
        var param = new Dictionary<string, Object>();
        string date = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        param.Add("i", appId);
        param.Add("s", DEFAULT_CHECKSUM);
        param.Add("t", date);
        param.Add("a", "collect");

        var data = new Dictionary<string, Object>();
        param.Add("d", data);
        var flows = new List<Object>();
        data.Add("flows", flows);

        foreach (var d in datas)
        {
            var flow = new Dictionary<string, Object>();
            flow.Add("playerId", d.playerId);
            flow.Add("type", d.module);
            flow.Add("tag", d.tag);
            flow.Add("time", d.time);
            if (_v.isNotEmpty(d.sval1))
            {
                flow.Add("sval1", d.sval1);
            }
            if (_v.isNotEmpty(d.sval))
            {
                flow.Add("sval", d.sval);
            }
            if (_v.isNotEmpty(d.ext))
            {
                flow.Add("ext", d.ext);
            }
            if (d.ival != 0)
            {
                flow.Add("ival", d.ival);
            }
            if (d.ival1 != 0)
            {
                flow.Add("ival1", d.ival1);
            }
            if (d.lval != 0)
            {
                flow.Add("lval", d.lval);
            }
            flows.Add(flow);
        }
        var json = JsonMapper.ToJson(param);
        // The CRC covers the JSON as serialized with DEFAULT_CHECKSUM in "s", followed by
        // appSecret; a receiver must rebuild that same text to verify it. The body is then sent as
        // a form field named data, and it is not URL-encoded here.
        var crc = CrcUtil.Crc32(json + appSecret);
        json = "data=" + json.Replace("\"s\":\"" + DEFAULT_CHECKSUM + "\"", "\"s\":\"" + crc + "\"");
        // The reply is only recorded; its content affects nothing else here.
        string receiveContent = SendNet(json);
        _l.l("collect receive data:" + receiveContent);
    }

    private string SendNet(string data)
    {
        try
        {
            _l.l("collect send data:" + data);
            var ms = new MemoryStream();
            var bs = Encoding.UTF8.GetBytes(data);
            // Each request has a 3-second timeout. A failed connect, write or read throws into the
            // catch below, and a non-OK status closes the response; in both cases the method
            // returns an empty string.
            var request = (HttpWebRequest)WebRequest.Create(collectWebsiteUrl);
            request.ContentType = "application/x-www-form-urlencoded";
            request.Timeout = 3000;
            request.Method = "POST";
            request.ContentLength = bs.Length;
            var stream = request.GetRequestStream();
            if (_v.isNull(stream))
            {
                _l.w("url connect fail.");
                return "";
            }
            stream.Write(bs, 0, bs.Length);
            stream.Close();
            stream.Dispose();
            var response = (HttpWebResponse)request.GetResponse();
            if (_v.isNull(response))
            {
                _l.w("response get fail.");
                return "";
            }
            if (response.StatusCode != HttpStatusCode.OK)
            {
                response.Close();
                return "";
            }
            stream = response.GetResponseStream();
            // ContentLength is -1 when the server sends no length, so 0 or less falls back to a
            // 32-byte buffer. The loop reads until the stream ends, whatever the buffer size.
            int buffersize = (int)response.ContentLength;
            if (buffersize <= 0)
            {
                buffersize = 32;
            }
            var buffer = new byte[buffersize];
            int length = 0;
            while ((length = stream.Read(buffer, 0, buffersize)) > 0)
            {
                ms.Write(buffer, 0, length);
            }
            stream.Close();
            stream.Dispose();
            var s = Encoding.UTF8.GetString(ms.ToArray());
            ms.Dispose();
            return s;
        }
        catch (Exception e)
        {
            _l.e(e);
        }
        return "";
    }

    public void Dispose()
    {
        // Clearing the flag lets the thread exit on its next pass, within 5 seconds (.NET has no
        // Thread.Abort).
        this.mIsThreadRunning = false;
    }
}
