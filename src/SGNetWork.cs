/*
 * Client TCP connection kept as a singleton, with one receive thread and one send thread.
 * ConnectionNet waits up to 10 seconds to connect, then starts both threads. SendObject encodes a
 * message with Procnetpack and queues it, and ContinueSend drains the queue. DoReceive reads
 * chunks that CheckBigPackage splits at two-byte length headers, carrying partial messages across
 * reads in _big_bytes and adding decoded dictionaries to m_RevList. ExcuteReviPack swaps that list
 * out under the same lock and dispatches through S2CMethodHandler, while Closed resets everything
 * and m_ConnectLost reports loss.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Net.NetworkInformation;
using System.IO;
using XLua;


using Random = UnityEngine.Random;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class SGNetWork
{
		private static SGNetWork instance = null;
		public static  bool IsEmpty()
		{
			return instance ==null;
		}
	public  static SGNetWork Instance()
    {
		{
			// The constructor stores itself in instance, so creating it here is enough.
			if (instance == null)
            new SGNetWork();
			return  instance;
		}
    }

   public delegate void ConnectLostDelegate();
   // 通过set方法，设置BLL的委托，则当通过异步投递发现消息不成功的时候，直接调用Bll的委托
   public  void SetConnectLostDelegate( ConnectLostDelegate delConnectFun)
   {
       m_ConnectLost = delConnectFun;
   }

   //通知socket已经断开
    private void ConnectLost()
    {
        // The status is set before the callback, so the callback already sees DISCONNECTED.
        m_ConnectStatus = ConnectStatus.DISCONNECTED;
        if (null != m_ConnectLost)
        {
            m_ConnectLost();
        }
    }




    public String m_IPv4 = string.Empty;
    public String m_IPv6 = string.Empty;
    public String m_MAX = string.Empty;
    private string now_ip = string.Empty;
    private int now_port = 8888;
    public void SetIPAndPort(string strIp, int iPort)
    {
        // A non-empty Global.s_ServerAddress takes precedence over the address passed in.
        now_ip = string.IsNullOrEmpty(Global.s_ServerAddress) ? strIp : Global.s_ServerAddress;
        now_port = iPort;
    }

    public delegate void OnReConnect();
    public OnReConnect m_Reconnect;
    public delegate void OnConnect();
    public OnConnect m_OnConnect;
    public void ConnecSucess()
    {
        // DoReceive and ContinueSend loop only while these flags are true, and Closed clears them.
        m_DoRecieve = true;
        m_DoSend = true;
        m_ConnectStatus = ConnectStatus.CONNECTED;
    }
    public OnConnect m_ConnectFail;
    public bool ConnectionNet()
    {
        {
            // Each attempt makes a new IPv4 TCP socket.
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult result = clientSocket.BeginConnect(now_ip, now_port, null, null);
                // Blocks for at most 10 seconds; IsCompleted then shows whether the attempt
                // finished in time.
                result.AsyncWaitHandle.WaitOne(10000, true);//等待10秒连接服务器

                m_ConnectStatus = ConnectStatus.CONNECTING;

                if (!result.IsCompleted)
                {
                    if (null != m_ConnectFail)
                    {
                        Closed();
                        m_ConnectFail();
                    }
                }
                else
                {
                    if (clientSocket.Connected)
                    {
                        Utility.Log("连接成功");
                        // EndConnect completes the attempt before the receive timeout is set and
                        // the network threads start.
                        clientSocket.EndConnect(result);
                        clientSocket.ReceiveTimeout = 1000 * 60;
                        ConnecSucess();
                        StartKeepAlive();
                        if (null != m_OnConnect)
                            m_OnConnect();
                        return true;
                    }
                    else
                    {
                        Utility.Log("连接失败");
                        if (null != m_ConnectFail)
                        {
                            Closed();
                            m_ConnectFail();
                        }
                        m_ConnectStatus = ConnectStatus.DISCONNECTED;
                    }
                }
            }
            catch (Exception e)
            {
                SockErrorStr = e.ToString();
                Utility.Log("---------------" + SockErrorStr);
            }
        }
        // Every path that does not return true ends here and returns false.
        SockErrorStr = "Time Out";
        return false;
    }

    public const int SOCKET_ERROR = -1;
    public const int BYTE_LEN = 1;
    public const int INT_LEN16 = 2;
    public const int INT_LEN = 4;
    /// <summary>
    /// Size of each receive chunk; a message longer than this is rebuilt in _big_bytes.
    /// </summary>
    public const int RECVBYTEMAX = 256;
    public const int SENDBYTEMAX = 4096;

    public int _isLoginServer = 0;
    private  Socket clientSocket = null;

    private byte[] _recv_bytes ;
    private byte[] _send_bytes ;
    /// <summary>
    /// Holds a message split across reads, starting at 50 KB and growing when a longer one arrives.
    /// </summary>
    private byte[] _big_bytes;
    private Queue<string> _packQueue;
    private Dictionary<int, string> _packCache;
    private List<Dictionary<string, object>> m_RevList;
    private List<Dictionary<string, object>> m_OtherRevList;
    private static ManualResetEvent sendDone = new ManualResetEvent(false);
    private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
    private static object lockObj_IsConnectSuccess = new object();

    /// <summary>
    /// Packex uses only local buffers, so encoding on the caller's thread leaves readBuff to the
    /// receive thread.
    /// </summary>
    private Procnetpack proc;
    private bool _isConnection = false;
    private int _ReConnection = 0;
    public string SockErrorStr;
    private bool _isReConnection;

    public int serverTime = 0;
      
    private Thread m_receiveThread;
    private Thread m_sendThread;
   



    public SGNetWork()
    {
        clientSocket = null;
        _recv_bytes = new byte[RECVBYTEMAX];
        _send_bytes = new byte[SENDBYTEMAX];
        _big_bytes = new byte[1024 * 50];
        _packQueue = new Queue<string>();
        _packCache = new Dictionary<int, string>();
        m_RevList = new List<Dictionary<string, object>>();
        m_OtherRevList = new List<Dictionary<string, object>>();
        _packcache = new Dictionary<string, object[]>();
        proc = new Procnetpack();
        m_DoRecieve = true;
        m_DoSend = true;
        instance = this;
        _sendList = new List<SendStruct>();
    }

    public class SendStruct
    {
        public byte[] senddata;
        public string methon;
    }
    private Dictionary<string, object[]> _packcache;

    /// <summary>
    /// _big_pack_size is the full length of the pending message including its header, and
    /// _big_pack_length is how many of its bytes are held. _is_sig_pack marks that only one header
    /// byte arrived.
    /// </summary>
    int _big_pack_size = 0;
    int _big_pack_length = 0;
    bool _is_sig_pack = false;


    /// <summary>
    /// Treats data[0..maxsize) as back-to-back messages, each a big-endian two-byte length followed
    /// by that many body bytes. Example: for maxsize 10, header 00 05 decodes bytes 2 to 6, leaving
    /// i at 7. The next header reads 16, and since 7 + 2 + 16 &gt; 10, bytes 7 to 9 go to
    /// _big_bytes, _big_pack_size becomes 18 and 1 is returned.
    /// </summary>
    private int CheckBigPackage(int maxsize, byte[] data,int big)
    {

        bool is_big_pack = false;
        int i = 0;
        while (i < maxsize)
        {
            // A single trailing byte is half a header, so it is kept in _big_bytes[0] until the
            // next chunk arrives.
            if (i + 1 == maxsize)
            {
                _big_bytes[0] = data[i];
                _is_sig_pack = true;
                return 0;
            }

            ushort len = (ushort)(data[1 + i] << 0 | data[i] << 8);
            if (len > 1000)
            {
                Utility.Log(string.Format("{0} {1}", data[i], data[i + 1]));
                Utility.Log(string.Format("index:{0}maxsize :{1}--->packSize:{2}--->need make big pack---:{3}", i, maxsize, len, len + i >= maxsize));
            }

            if (len + 2 + i > maxsize)
            {
                _big_pack_length = 0;
                // Grows to the needed length plus one receive chunk and keeps the existing
                // contents.
                if (_big_bytes.Length < len + 2 + i)
                {
                    int max_length = _recv_bytes.Length + (len + 2 + i);

                    byte[] big_bytes = new byte[max_length];
                    Array.Copy(_big_bytes, 0, big_bytes, 0, _big_bytes.Length);
                    _big_bytes = big_bytes;
                }

                // The partial tail is copied to the start of _big_bytes, which is where DoReceive
                // appends the next chunk.
                for (ushort j = 0; j < maxsize - i; j++)
                {
                    _big_bytes[j] = data[i + j];
                    ++_big_pack_length;
                }
                _big_pack_size = len + 2;

                is_big_pack = true;
                break;
            }
            byte[] temp = new byte[len];
            for (ushort j = 2; j < len + 2; j++) {
                temp[j - 2] = data[i + j];
            }
            // Only the body is passed on; a message that fails to decode returns null and is
            // dropped.
            Dictionary<string, object> _pack = proc.Upackex(temp);
            if (null != _pack) {
                // Same lock as ExcuteReviPack, which swaps the list from another thread.
                lock (this)
                {
                    m_RevList.Add(_pack);
                }
                
            }

            i += len + 2;
        }

        if (is_big_pack)
            return 1;
        else
            return 0;

    }

    /// <summary>
    /// Body of the receive thread; each chunk is joined to any pending partial message before it is
    /// split.
    /// </summary>
    private  void DoReceive()
    {
        int receivedLength;
        do{
            {
                SocketError errorCode;
                receivedLength = clientSocket.Receive(_recv_bytes, 0, _recv_bytes.Length, SocketFlags.None, out errorCode);
                if (receivedLength < 0)
                {
                    //有错
                    Closed();
                    ConnectLost();
                    return;
                }
                // The chunk is appended after the held header byte and the whole buffer is
                // rescanned from its start.
                if (_is_sig_pack)
                {
                    int _length = 1;
                    for (int i = 0; i < receivedLength; i++)
                    {
                        _big_bytes[1 + i] = _recv_bytes[i];
                        ++_length;
                    }
                    _is_sig_pack = false;

                    CheckBigPackage(_length, _big_bytes,0);
                }
                else if ( _big_pack_size > 0)
                {
                    // Appends to the partial message. Once at least _big_pack_size bytes are held,
                    // the buffer is rescanned from its start, which decodes the pending message
                    // and any that followed it in the same chunk.
                    int default_length = _big_pack_length;
                    for (int i = 0; i < receivedLength; i++)
                    {
                        _big_bytes[default_length + i] = _recv_bytes[i];
                        ++_big_pack_length;
                    }

                    if (default_length + receivedLength >= _big_pack_size)
                    {
                        _big_pack_size = 0;
                        CheckBigPackage(_big_pack_length, _big_bytes,1);
                    }
                }
                else
                    CheckBigPackage(receivedLength, _recv_bytes,0);

            }
        }while(m_DoRecieve && receivedLength > 0);    // 0: the server closed the connection
    }

    /// <summary>
    /// Clears the reconnection flag first, since SendObject refuses while it is set. The cache is
    /// swapped for an empty one before the resends.
    /// </summary>
    public void ReSendOldPack()
    {
        ReSetReConnection();

        Dictionary<string, object[]> temp_dic = _packcache;
        _packcache = new Dictionary<string, object[]>();

        foreach (string key in temp_dic.Keys)
        {
            object[] temp = temp_dic[key];
            SendObject(key, temp);
        }
    }
    public void ReSetReConnection()
    {
        _isReConnection = false;
    }
    // 发协议
    public bool SendObject(string method, params object[] values)
    {
        // 检查连接状态
        if (!IsConnection() || IsReConnection)
        {
            // Refused while disconnected, and after a reconnect until ReSendOldPack or
            // ReSetReConnection runs.
            return false;
        }

        // An unknown method name has no description, so nothing is queued.
        object[] protoDatas = Netprotocol.Instance().GetProObjDatas(method);
        if (protoDatas == null || protoDatas.Length < 1)
        {
            return false;
        }


        // 检查协议对象池
        if (proc == null)
        {
            return false;
        }
        // 将数据打包成byte
        byte[] stream = proc.Packex(protoDatas, values);

        // Only queued here; the send thread does the sending, so true means queued, not delivered.
        SendStruct ss = new SendStruct();
        ss.senddata = stream;
        ss.methon = method; 

        lock (m_sendQueueLocker)
        {
            _sendList.Add(ss);
        }

        return true;
    }
    List<SendStruct> _sendList;



   
    readonly object _sendQueueLocker = new object();

    readonly object m_recvQueueLocker = new object();
    readonly object m_sendQueueLocker = new object();




    #region Send 
    // socket 发送
    public void SendData(SendStruct ss)
    {
        // Sends on the calling thread; if Send reports an error, the packet goes back on the queue
        // before the connection is closed.
        byte[] stream = ss.senddata;
        string methon = ss.methon;
        ushort packSize = (ushort)stream.Length;

        try
        {
            {
                int ret = clientSocket.Send(stream, packSize, SocketFlags.None);
                if (ret <= SOCKET_ERROR)
                {
                    lock (m_sendQueueLocker)
                    {
                        _sendList.Add(ss);
                    }

                    Closed();
                    ConnectLost();
                    return;
                }
            }
        }
        catch 
        {
            Closed();
            ConnectLost();
             Utility.Log("-----------------------   close");
        }
    }
    #endregion


    /// <summary>
    /// Body of the send thread. It sends the head of _sendList and removes it only after Send
    /// returns, so a packet whose send throws stays queued. It sleeps 33 ms between drains and
    /// exits when m_DoSend is cleared or a send fails.
    /// </summary>
    private void ContinueSend()
    {
        while (m_DoSend)
        {
            
            while (_sendList.Count > 0)
            {
                SendStruct ss;
                lock (m_sendQueueLocker)
                {
                    ss = _sendList[0];
                }
                byte[] stream = ss.senddata;
                string methon = ss.methon;
                ushort packSize = (ushort)stream.Length;

                try
                {
                    int ret = clientSocket.Send(stream, packSize, SocketFlags.None);
                    if (ret <= SOCKET_ERROR)
                    {
                        Closed();
                        ConnectLost();
                        return;
                    }

                    lock (m_sendQueueLocker)
                    {
                        _sendList.RemoveAt(0);
                    }
                }
                catch
                {
                    Closed();
                    ConnectLost();
                    Utility.Log("-----------------------   close");
                    return;
                }
                
            }
            Thread.Sleep(33);
        }
    }

	/// <summary>
	/// On success m_Reconnect is invoked without a null check, so it must be set. The flag then
	/// holds back SendObject until cached packets are resent.
	/// </summary>
	public bool Reconnect()
    {

        Closed();
        bool re = ConnectionNet();
        Utility.Log("Re Connection ---->" + re);
        if (re)
        {
            m_Reconnect();
            _isReConnection = true;
        }

        return re;
    }
	
    #region 

    public bool CheckConnect()
    {
        // The receive thread would take the bytes between Poll and Available; it ends when the server closes.
        if (m_receiveThread != null && m_receiveThread.IsAlive)
            return true;

        try
        {
            // Readable with no bytes available means the peer closed; Poll waits up to 1000
            // microseconds.
            bool part1 = clientSocket.Poll(1000, SelectMode.SelectRead);
            bool part2 = (clientSocket.Available == 0);

            if (part1 && part2)
                return false;
            else
                return true;
        }
        catch (System.Net.Sockets.SocketException)
        {
            return false;
        }
    }
    public bool IsReConnection
    {
        get { return _isReConnection; }
    }

    //通信连接出错的时候，调用这个函数
    private void socketDisconnected()
	{
        Reconnect();
	}


    public IntPtr getSocketFD()
    {
        return clientSocket.Handle;
    }


    #endregion
    

    /// <summary>
    /// True only for a non-null, connected socket that passes CheckConnect. Otherwise, if the
    /// status still says CONNECTED, the connection is closed and loss is reported, so a plain
    /// connection check can fire the lost callback.
    /// </summary>
    public bool IsConnection()
    {
        if (clientSocket!=null && clientSocket.Connected && CheckConnect())
        {
            return true;
        }
        else
        {
            if (m_ConnectStatus == ConnectStatus.CONNECTED)
            {
                // 需要断开连接
                Closed();
                ConnectLost();
                Utility.Log("---IsConnection------clientSocket is null-  start reconnect ------!!!------------");
            }
            else {
                Utility.Log("---IsConnection------ reconnect........... ------!!!------------");
            }
            if (clientSocket == null)
            {
                Utility.Log("---IsConnection------clientSocket is null-!!!------------");
            }
            else
            {
                Utility.Log("-----IsConnection---clientSocket not null---clientSocket.Connected: "+clientSocket.Connected);
            }
        }
        return false;
    }
    /*
     *  通知内存消息
     */

    public void ExcuteReviPack() {
        Dictionary<string, object> _pack;

        List<Dictionary<string, object>> temp = null;
        // Double buffering: the filled list is swapped with the cleared spare under the receive
        // thread's lock, so dispatch runs outside the lock while new messages go to the other
        // list.
        lock (this)
        {
            if (m_RevList.Count == 0)
                return;
            temp = m_RevList;
            m_OtherRevList.Clear();
            m_RevList = m_OtherRevList;
            m_OtherRevList = temp;
        }
       
        
        for (int i = 0; i < temp.Count; i++ )
        {
            _pack = temp[i];
            
            {
                S2CMethodHandler.callFun(_pack);
            }
        }
        // Once dispatched, this list is cleared and becomes the spare for the next swap.
        temp.Clear();
    }


    

    /// <summary>
    /// Resets status and flags, drops undispatched messages and partial-message state, closes the
    /// socket, and nulls both thread fields so StartKeepAlive can start new threads.
    /// </summary>
    public void Closed()
    {
        m_ConnectStatus = ConnectStatus.INVALID;
        m_RevList.Clear();//kill all
        m_DoSend = false;
        m_DoRecieve = false;
        _isConnection = false;
        _isReConnection = false;
        if (clientSocket != null && clientSocket.Connected && CheckConnect())
        {
            clientSocket.Close();
        }
        clientSocket = null;
        _big_pack_size = 0;
        _big_pack_length = 0;

        // A network thread that closes the connection itself is not aborted, so it goes on to
        // report the loss.
        if (null != m_receiveThread && m_receiveThread != Thread.CurrentThread)
            m_receiveThread.Abort();
        m_receiveThread = null;
        if (null != m_sendThread && m_sendThread != Thread.CurrentThread)
            m_sendThread.Abort();
        m_sendThread = null;
        Utility.Log("------------socket close-----"+index++);
    }
    public enum ConnectStatus
    {
        INVALID,
        CONNECTING,
        CONNECTED,
        DISCONNECTED
    }

    /// <summary>
    /// Starts a thread only when its field is null. The receive thread is a background thread; the
    /// send thread is not.
    /// </summary>
    private void StartKeepAlive()
    {
        if (clientSocket.Connected)
        {
            if (null == m_receiveThread)
            {
                m_receiveThread = new Thread(DoReceive);
                m_receiveThread.IsBackground = true;

                if (!m_receiveThread.IsAlive)
                {
                    m_receiveThread.Start();
                }
            }

            if (null == m_sendThread)
            {
                m_sendThread = new Thread(ContinueSend);
                if (!m_sendThread.IsAlive)
                {
                    m_sendThread.Start();
                    Utility.Log("-------------send start-----" + index++);
                }
            }
        }
    }
   
    /// <summary>
    /// Only numbers the close and send-start log lines.
    /// </summary>
    private static int index = 1;
    private bool m_DoRecieve;
    private bool m_DoSend;
    protected ConnectStatus m_ConnectStatus;

    /// <summary>
    /// Clearing instance makes the next Instance() call build a new object; the decoder is released
    /// before the connection is closed.
    /// </summary>
    public   void Release()
    {
		if (null != proc) {
			proc.Release ();
			proc = null;
		}

        instance = null;
        Utility.Log("Realse------NetWork--->");
        Closed();
    }
    public ConnectLostDelegate m_ConnectLost;
}
