/*
 * Runs a TCP client as a Unity component and defines the serializable protocol types it exchanges.
 * A caller's Send either writes a Protocol straight to the socket or queues it in mNetEventList. A
 * direct send is first given a fresh serial tag that maps back to its reply callback. Sends are
 * queued while earlier ones are still waiting, or while a connection started by Connect is under
 * way. BeginConnect leads to ConnectComplete, which starts a receive loop; each ReceiveComplete
 * hands bytes to RecvPacket, which rebuilds protocols, looks up each callback by tag and queues
 * the pair in mQueueFunc. Failures record a DisconnectReason and a flag rather than calling the
 * disconnected delegate, then Shutdown resets state, and the IDL classes serialize an enum flag
 * and length-prefixed lists through ReaL.Packet.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.IO;
using ReaL;
using IDL;
using AsyncNetwork;
using UnityEngine;

namespace AsyncNetwork
{
    /// <summary>
    /// Bookkeeping for one sent request awaiting its reply, stored in mTQMap under mTQID, which
    /// equals the tag AddTQ writes into the protocol.
    /// </summary>
    internal class TQContainer
    {
        public long mTQID;
        public AsyncSocketBase.Recv_Process mRecvProcess;
        public DateTime mSendTime;
        public Protocol mSendProtocol;
    }
}

public class AsyncSocketBase : MonoBehaviour
{
    public delegate void Recv_Process(System.Object protocol);

    /// <summary>
    /// A sender is handed the reply callback so it can pass it on to Send together with its
    /// protocol, as AsyncProcess arranges.
    /// </summary>
    public delegate void Send_Process(Recv_Process recv_process);

    public delegate void Error_Process(Exception exception);

    public delegate void Disconnected(DisconnectReason eReason);
    
    
    /// <summary>
    /// Connect reads only Port from these two; the target address comes from mServerIPAddr, which
    /// SetIpAddress fills in.
    /// </summary>
    public string                         ServerIP = "192.168.20.131";
    public int                            Port     = 7606;
    [HideInInspector] public int          mNetEventTimeout;
    /// <summary>
    /// One receive buffer reused by every BeginReceive; StartReceive always offers its full
    /// 8092-byte length starting at offset 0.
    /// </summary>
    protected byte[]                      mBuffer            = new byte[8092];
    /// <summary>
    /// Protocols waiting to go out. Writes take a lock on the list, and while it is non-empty Send
    /// appends new protocols here instead of sending them, so they stay behind earlier ones.
    /// </summary>
    protected List<NetEventQueue>         mNetEventList      = new List<NetEventQueue>();
    protected Socket                      mSocket;
    protected AsyncNetState               mNetState;
    /// <summary>
    /// Received protocols paired with their reply callbacks, added from the socket callback thread
    /// under a lock on this list.
    /// </summary>
    protected List<CallBackPair>          mQueueFunc         = new List<CallBackPair>();
    protected int                         mReceivedSize;
    protected float                       mElapsedTime;
    protected Error_Process               mErrorProcess;
    /// <summary>
    /// Collects received bytes across reads; RecvPacket drains it with readPacket until that
    /// returns false.
    /// </summary>
    protected PacketBuffer                mPacketBuffer  = new PacketBuffer();
    /// <summary>
    /// Outstanding requests keyed by tag. AddTQ inserts and GetTQ removes, both under a lock on the
    /// map, because replies are matched on socket callback threads.
    /// </summary>
    private Dictionary<long, TQContainer> mTQMap         = new Dictionary<long, TQContainer>();
    /// <summary>
    /// Last tag handed out. It is incremented before use, so the first tag is 1 and GetTQ can treat
    /// tags of 0 or less as untagged.
    /// </summary>
    protected long                        mTQSerial;
    /// <summary>
    /// Address used by Connect; it stays IPAddress.Any until SetIpAddress resolves a host, so that
    /// call belongs before the first Send.
    /// </summary>
    IPAddress                             mServerIPAddr = IPAddress.Any;
    public Disconnected                       disconnected;
    /// <summary>
    /// Reason and pending flag set by the failure paths and by an intentional Shutdown. They are
    /// written only when disconnected has a handler, and record the event instead of calling that
    /// handler.
    /// </summary>
    protected DisconnectReason eDisconnectReason;
    protected bool            bDisconnectCallback;
    /// <summary>
    /// Captured once when the class is first initialized and not refreshed anywhere here.
    /// </summary>
    protected static DateTime         mNow           = DateTime.Now;

    void Start()
    {
        this.Start2();
    }

    public void SetIpAddress(string ip)
    {
        // GetHostAddresses accepts a host name or an address literal; the first address it returns
        // is used for every later Connect.
        var hostArray = System.Net.Dns.GetHostAddresses(ip);
        if (hostArray != null)
            mServerIPAddr = hostArray[0];
    }

    /// <summary>
    /// Starts with Cannnot_Connect and no pending disconnect callback; an override should call this
    /// base version to keep those defaults.
    /// </summary>
    protected virtual void Start2()
    {
        this.eDisconnectReason  = DisconnectReason.Cannnot_Connect;
        this.bDisconnectCallback = false;
        Debug.Log("Path : " + Application.persistentDataPath);
    }

    void OnDisable()
    {
        // Closes an open connection without flagging it as intentional, then destroys the owning
        // GameObject whenever this component is disabled.
        if (this.gameObject != null)
        {
            if (this.IsConnected())
                Shutdown(false);
            Destroy(this.gameObject);
        }
    }

    public bool IsConnected()
    {
        return mNetState == AsyncNetState.NetConnected;
    }

    public void Shutdown(bool bIntentional)
    {
        // mSocket is detached before closing so ConnectComplete and ReceiveComplete, which return
        // early on a null socket, stop instead of touching the closed one.
        Socket kSocket = mSocket;
        mSocket = null;
        mErrorProcess = null;
        if (kSocket != null)
        {
            // The socket is shut down only while still connected, but Close runs in both cases.
            if (kSocket.Connected)
                kSocket.Shutdown(SocketShutdown.Both);
            kSocket.Close();
            kSocket = null;
        }

        // Every queued send is dropped and the state returns to NetIdle, so the next Send starts a
        // fresh Connect.
        lock (mNetEventList)
        {
            mNetEventList.Clear();
        }
        mNetState = AsyncNetState.NetIdle;
        // Only an intentional call records Client_Disconnect; internal failure paths pass false
        // after setting their own reason.
        if (disconnected != null && bIntentional)
        {
            eDisconnectReason = DisconnectReason.Client_Disconnect;
            bDisconnectCallback = true;
        }
    }

    public void AsyncProcess(Send_Process send_process, Recv_Process recv_process, Error_Process error_process)
    {
        // The send delegate runs before error_process is stored, so an error handled by RecvPacket
        // before the assignment still goes to the earlier handler or the log.
        send_process(recv_process);
        mErrorProcess = error_process;
    }

    /// <summary>
    /// Returns the byte count from the socket when the protocol is sent at once, or 1 when it is
    /// queued. Example: connected with an empty queue and mTQSerial at 3, the protocol gets tag 4
    /// and is written synchronously; connected with two queued events, it becomes the third entry
    /// and nothing is sent here.
    /// </summary>
    public int Send(Protocol kProtocol, Recv_Process kRecvProcess)
    {
        if (IsConnected())
        {
            // The direct path is taken only when nothing is waiting, so a new send does not jump
            // ahead of queued ones.
            if (mNetEventList.Count == 0)
            {
                // AddTQ runs first because it writes the tag into the protocol that Send then
                // serializes.
                this.AddTQ(kProtocol, kRecvProcess);
                return Send(kProtocol);
            }
            else
            {
                // A queued entry keeps its callback but has no tag yet, since AddTQ has not run
                // for it.
                var netEvent = new NetEventQueue();
                netEvent.mProtocol = kProtocol;
                netEvent.mRecvProcess = kRecvProcess;
                lock (mNetEventList)
                {
                    mNetEventList.Add(netEvent);
                }
                return 1;
            }
        }
        else
        {
            // 연결이 끊어진 상태 재시도 한다.
            Connect();
            
            // Connect returns at once while a connection attempt is in progress, so repeated sends
            // while offline all queue behind that single attempt.
            var netEvent = new NetEventQueue();
            netEvent.mProtocol = kProtocol;
            netEvent.mRecvProcess = kRecvProcess;
            lock (mNetEventList)
            {
                mNetEventList.Add(netEvent);
            }
            return 1;
        }
    }

    /// <summary>
    /// Skips when already connected or connecting. Otherwise it disposes any leftover socket,
    /// creates a TCP socket for the address family of mServerIPAddr and starts an asynchronous
    /// connect that finishes in ConnectComplete.
    /// </summary>
    protected void Connect()
    {
        if (IsConnected() || mNetState == AsyncNetState.NetConnecting)
            return;

        if (mSocket != null)
        {
            if (mSocket.Connected)
                mSocket.Disconnect(true);
            mSocket.Close();
            mSocket = null;
        }

        // NetConnecting is set before BeginConnect so a Send arriving in the meantime queues
        // instead of starting a second attempt.
        mNetState = AsyncNetState.NetConnecting;
        var kEndPoint = new IPEndPoint(this.mServerIPAddr, Port);
        mSocket = new Socket(this.mServerIPAddr.AddressFamily,
                             SocketType.Stream,
                             ProtocolType.Tcp);

        // NoDelay turns off Nagle's algorithm so small request packets are sent without waiting to
        // be combined.
        mSocket.NoDelay = true;
        // Blocking mode governs the synchronous Send used for outgoing packets; connect and
        // receive use the Begin/End pattern.
        mSocket.Blocking = true;
        mSocket.BeginConnect(kEndPoint, new AsyncCallback(ConnectComplete), null);
    }

    /// <summary>
    /// Assigns the next serial as the protocol's tag and records its callback. Example: with
    /// mTQSerial at 4, the protocol gets tag 5 and mTQMap[5] holds the callback until GetTQ(5)
    /// removes it.
    /// </summary>
    protected void AddTQ(Protocol protocol, Recv_Process kRecvProcess)
    {
        lock (mTQMap)
        {
            mTQSerial++;
            protocol.m_nTag = mTQSerial;
            
            var tqheader =  new TQContainer();
            tqheader.mSendProtocol = protocol;
            tqheader.mRecvProcess = kRecvProcess;
            tqheader.mTQID        = mTQSerial;
            tqheader.mSendTime    = System.DateTime.Now;
            // Dictionary.Add throws on an existing key; the serial grows on every call, which
            // keeps keys distinct.
            mTQMap.Add(protocol.m_nTag, tqheader);
        }
    }

    void Update()
    {
        Update2();
    }

    /// <summary>
    /// Per-frame hook called from Update; it does nothing here and is meant to be overridden.
    /// </summary>
    protected virtual void Update2()
    {
       
    }

    /// <summary>
    /// Runs on a socket callback thread. A null socket means Shutdown ran during the attempt, so
    /// the result is ignored.
    /// </summary>
    protected void ConnectComplete(IAsyncResult ar)
    {
        try
        {
            if (mSocket == null)
            {
                Debug.Log(" null == mSocket");
                return;
            }

            // EndConnect throws when the connection failed, which sends control to the catch
            // block.
            mSocket.EndConnect(ar);
            mNetState = AsyncNetState.NetConnected;
            // The receive loop starts only after the state is NetConnected.
            StartReceive();
        }
        catch (Exception)
        {
            // Records Cannnot_Connect when a handler exists, then resets to idle and clears queued
            // sends through a non-intentional Shutdown that keeps this reason.
            if (disconnected != null)
            {
                bDisconnectCallback = true;
                eDisconnectReason = DisconnectReason.Cannnot_Connect;
            }
            mNetState = AsyncNetState.NetIdle;
            this.Shutdown(false);
        }
    }

    protected void StartReceive()
    {
        mSocket.BeginReceive(mBuffer, 0, 8092, SocketFlags.None, new AsyncCallback(this.ReceiveComplete), null);
    }

    protected int Send(Protocol protocol)
    {
        // The protocol fills the packet through WritePacket, and the packet is marked valid before
        // its buffer and size go to the socket.
        var packet = new Packet();
        protocol.WritePacket(packet);
        packet.setValidPacket(true);
        
        // Sends synchronously on the caller's thread and returns the number of bytes the socket
        // accepted.
        return mSocket.Send(packet.getPacketBuffer(), packet.getPacketSize(), SocketFlags.None);
    }

    protected void ReceiveComplete(IAsyncResult ar)
    {
        try
        {
            if (mSocket == null)
                return;

            int iReceived = mSocket.EndReceive(ar);
            // Zero bytes from EndReceive means the peer closed the connection, reported as
            // Server_Disconnect.
            if (iReceived == 0)
            {
                if (disconnected != null)
                {
                    eDisconnectReason = DisconnectReason.Server_Disconnect;
                    bDisconnectCallback = true;
                }
                Shutdown(false);
                return;
            }

            // Parsing finishes before the next receive is posted, so mBuffer is not refilled while
            // RecvPacket reads it.
            RecvPacket(iReceived);
            StartReceive();
        }
        catch (Exception e)
        {
            // A socket error here ends the connection and is reported as Server_Disconnect, like
            // an orderly close.
            Debug.LogError("ReceiveComplete Exception : " + e.Message);
            Debug.LogError(UnityEngine.StackTraceUtility.ExtractStackTrace());
            if (disconnected != null)
            {
                eDisconnectReason = DisconnectReason.Server_Disconnect;
                bDisconnectCallback = true;
            }

            Shutdown(false);
        }
    }

    /// <summary>
    /// Hands out the callback for a reply tag at most once by removing the entry; tags of 0 or
    /// less, or with no entry, yield null.
    /// </summary>
    protected Recv_Process GetTQ(long nTag)
    {
        Recv_Process Process = null;
        if (nTag > 0)
        {
            lock (this.mTQMap)
            {
                if (mTQMap.ContainsKey(nTag))
                {
                    Process = mTQMap[nTag].mRecvProcess;
                    mTQMap.Remove(nTag);
                }
            }
        }

        return Process;
    }

    protected virtual void RecvPacket(int nRecvCount)
    {
        // Appends the new bytes, then turns each packet that readPacket yields into a Protocol.
        // Each Protocol is queued with the callback matched by its tag, or with null when the tag
        // has no entry. One Packet object is reused for every read.
        mPacketBuffer.addBuffer(mBuffer, nRecvCount);

        var packet = new Packet();
        try
        {
            while (mPacketBuffer.readPacket(ref packet))
            {
                Protocol kProtocol = ProtocolBroker.createProtocol(packet);
                Recv_Process kRecvProcess = GetTQ(kProtocol.m_nTag);

                CallBackPair kFunc = new CallBackPair();
                kFunc.mArg = kProtocol;
                kFunc.mCallbackFunc = kRecvProcess;
                lock (mQueueFunc)
                {
                    mQueueFunc.Add(kFunc);
                }
            }
        }
        catch (Exception e)
        {
            // A failure stops parsing for this batch and goes to mErrorProcess if set, otherwise
            // to the log; ReceiveComplete still posts the next receive afterwards.
            if (mErrorProcess != null)
                mErrorProcess(e);
            else
                Debug.LogError("Receive Packet Exception " + e.ToString());
        }
    }
}

// 자동생성된 파일 삭제금지
public class idlbase_Init
{
	/// <summary>
	/// Registers the idlbase factories. DirtyFlag.CreateInstance goes through the stored
	/// selfInstance, which stays null until this runs.
	/// </summary>
	public static void Init()
	{
		IDL.DirtyFlag.Factory.Init();
		IDL.SystemDateTime.Factory.Init();
	}

}

// 자동생성된 파일 삭제금지
public class idlbase_Parser<T>
{
	// 자동 생성된 함수
	public bool ProtocolParse(ReaL.Protocol protocol, T arg)
	{
		// Dispatches on repository_id; only an id matching neither known type prints a message and
		// returns false.
		var bRet = true;
		switch (protocol.repository_id())
		{
			case "IDL.DirtyFlag": ParseDirtyFlag((IDL.DirtyFlag)protocol, arg); break;
			case "IDL.SystemDateTime": ParseSystemDateTime((IDL.SystemDateTime)protocol, arg); break;
			default: Console.WriteLine("no parser " + protocol.repository_id()); bRet = false; break;
		}

		return bRet;
	}
	/// <summary>
	/// Default handlers only print; a subclass overrides them to act on the protocol and the
	/// caller's argument.
	/// </summary>
	public virtual void ParseDirtyFlag(IDL.DirtyFlag protocol, T arg){	Console.WriteLine("no parser " + protocol.repository_id()); }
	public virtual void ParseSystemDateTime(IDL.SystemDateTime protocol, T arg){	Console.WriteLine("no parser " + protocol.repository_id()); }
}

namespace IDL
{
	/// <summary>
	/// Protocol carrying a single eDirtyFlag, with its own factory registered under idlbase.
	/// </summary>
	[Serializable]
	public class DirtyFlag : ReaL.Protocol
	{

        public         eDirtyFlag m_Flag;

		// 생성자
		public DirtyFlag()
		{
		}

		public static DirtyFlag CreateInstance()
		{
			// Needs Factory.Init to have run first, since Instance() returns the static
			// selfInstance.
			return (DirtyFlag)DirtyFlag.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create() { Console.Write("ProtocolCreate"); return new DirtyFlag(); }
		public override string repository_id() { return "IDL.DirtyFlag"; }
		/// <summary>
		/// Resets the flag to eDIRTY_NONE through the static Init.
		/// </summary>
		public override void Init() { Init(this); }


		// 자동 생성된 함수
		public static void Init(DirtyFlag self)
		{
            self.m_Flag                  = eDirtyFlag.eDIRTY_NONE;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return DirtyFlag.Factory.Instance();
		}

		public void CopyFrom(DirtyFlag arg)
		{
            this.m_Flag                  = arg.m_Flag;
		}

		public bool Compare(DirtyFlag arg)
		{
			var bRet = true;
			bRet &= (m_Flag == arg.m_Flag);
			return bRet;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			// The base Protocol part is written first, then the flag.
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			var arg = this;
			Read(packet, ref arg);
		}

		// 자동 생성된 함수
		public static void Write(ReaL.Packet packet, DirtyFlag arg)
		{
			// The enum goes on the wire as a char, and Read takes back the same char width before
			// casting.
			ReaL.Protocol.Write(packet, (char)arg.m_Flag);
		}

		public static void Read(ReaL.Packet packet, ref DirtyFlag arg)
		{
			char tempEnum = '\0';
			ReaL.Protocol.Read(packet, ref tempEnum);
			arg.m_Flag = (eDirtyFlag)tempEnum;
		}

		// 자동생성된 팩토리 클래스
		public class Factory : ProtocolFactory
		{
			/// <summary>
			/// Set by Init to the factory returned from registration, cast to Factory.
			/// </summary>
			public static Factory selfInstance = null;

			// 생성자
			public Factory()
			{
			}

			// 자동 생성된 함수
			public static void Init()
			{
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("idlbase", 0, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id() { return "IDL.DirtyFlag"; }
			public override Protocol Create() { return new DirtyFlag(); }
            public static long count;
		}
	}

	/// <summary>
	/// Length-prefixed list. Write emits the count and then each element, and Read clears first so
	/// it replaces rather than appends. Example: [7, 9] writes 2, 7, 9.
	/// </summary>
	[Serializable]
	public class ByteList
	{
		public List<byte> elementVector = new List<byte>();

		// 생성자
		public ByteList()
		{
			Init();
		}

		// 자동 생성된 함수
		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(ByteList arg)
		{
			this.Init();
			foreach (var element in arg.elementVector)
			{
				byte obj = 0;
				obj = element;
				elementVector.Add(obj);
			}
		}

		public bool Compare(ByteList arg)
		{
			// Different lengths are unequal at once; otherwise every pair is compared without an
			// early exit.
			if (elementVector.Count != arg.elementVector.Count)
				return false;

			var bRet = true;
			var iCount = 0;
			for (iCount = 0; iCount < elementVector.Count; iCount++ )
			{
				byte thisValue  = elementVector[iCount];
				byte otherValue = arg.elementVector[iCount];
				bRet &= (thisValue == otherValue);
			}
			return bRet;
		}

		public static void Write(ReaL.Packet packet, ByteList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			var iCount = 0;
			for (iCount = 0; iCount < arg.elementVector.Count; iCount++)
			{
				byte obj = arg.elementVector[iCount];
				ReaL.Protocol.Write(packet, obj);
			}
		}

		public static void Read(ReaL.Packet packet, ref ByteList arg)
		{
			var iCount = 0;
			var iSize = 0;
			arg.elementVector.Clear();
			// A count of 0 leaves the list empty.
			ReaL.Protocol.Read(packet, ref iSize);
			for (iCount = 0; iCount < iSize; iCount++)
			{
				byte obj = 0;
				ReaL.Protocol.Read(packet, ref obj);
				arg.elementVector.Add(obj);
			}
		}

	}

	/// <summary>
	/// Same layout as ByteList with string elements; Compare uses string value equality.
	/// </summary>
	[Serializable]
	public class StringList
	{
		public List<string> elementVector = new List<string>();

		// 생성자
		public StringList()
		{
			Init();
		}

		// 자동 생성된 함수
		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(StringList arg)
		{
			this.Init();
			foreach (var element in arg.elementVector)
			{
				string obj = String.Empty;
				obj = element;
				elementVector.Add(obj);
			}
		}

		public bool Compare(StringList arg)
		{
			if (elementVector.Count != arg.elementVector.Count)
				return false;

			var bRet = true;
			var iCount = 0;
			for (iCount = 0; iCount < elementVector.Count; iCount++ )
			{
				string thisValue  = elementVector[iCount];
				string otherValue = arg.elementVector[iCount];
				bRet &= (thisValue == otherValue);
			}
			return bRet;
		}

		public static void Write(ReaL.Packet packet, StringList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			var iCount = 0;
			for (iCount = 0; iCount < arg.elementVector.Count; iCount++)
			{
				string obj = arg.elementVector[iCount];
				ReaL.Protocol.Write(packet, obj);
			}
		}

		public static void Read(ReaL.Packet packet, ref StringList arg)
		{
			var iCount = 0;
			var iSize = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref iSize);
			for (iCount = 0; iCount < iSize; iCount++)
			{
				string obj = String.Empty;
				ReaL.Protocol.Read(packet, ref obj);
				arg.elementVector.Add(obj);
			}
		}

	}

	/// <summary>
	/// Holds int elements and writes each with the int overload of ReaL.Protocol.Write.
	/// </summary>
	[Serializable]
	public class LongList
	{
		public List<int> elementVector = new List<int>();

		// 생성자
		public LongList()
		{
			Init();
		}

		// 자동 생성된 함수
		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(LongList arg)
		{
			this.Init();
			foreach (var element in arg.elementVector)
			{
				int obj = 0;
				obj = element;
				elementVector.Add(obj);
			}
		}

		public bool Compare(LongList arg)
		{
			if (elementVector.Count != arg.elementVector.Count)
				return false;

			var bRet = true;
			var iCount = 0;
			for (iCount = 0; iCount < elementVector.Count; iCount++ )
			{
				int thisValue  = elementVector[iCount];
				int otherValue = arg.elementVector[iCount];
				bRet &= (thisValue == otherValue);
			}
			return bRet;
		}

		public static void Write(ReaL.Packet packet, LongList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			var iCount = 0;
			for (iCount = 0; iCount < arg.elementVector.Count; iCount++)
			{
				int obj = arg.elementVector[iCount];
				ReaL.Protocol.Write(packet, obj);
			}
		}

		public static void Read(ReaL.Packet packet, ref LongList arg)
		{
			var iCount = 0;
			var iSize = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref iSize);
			for (iCount = 0; iCount < iSize; iCount++)
			{
				int obj = 0;
				ReaL.Protocol.Read(packet, ref obj);
				arg.elementVector.Add(obj);
			}
		}

	}

	/// <summary>
	/// Same layout as ByteList with long elements.
	/// </summary>
	[Serializable]
	public class LongLongList
	{
		public List<long> elementVector = new List<long>();

		// 생성자
		public LongLongList()
		{
			Init();
		}

		// 자동 생성된 함수
		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(LongLongList arg)
		{
			this.Init();
			foreach (var element in arg.elementVector)
			{
				long obj = 0;
				obj = element;
				elementVector.Add(obj);
			}
		}

		public bool Compare(LongLongList arg)
		{
			if (elementVector.Count != arg.elementVector.Count)
				return false;

			var bRet = true;
			var iCount = 0;
			for (iCount = 0; iCount < elementVector.Count; iCount++ )
			{
				long thisValue  = elementVector[iCount];
				long otherValue = arg.elementVector[iCount];
				bRet &= (thisValue == otherValue);
			}
			return bRet;
		}

		public static void Write(ReaL.Packet packet, LongLongList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			var iCount = 0;
			for (iCount = 0; iCount < arg.elementVector.Count; iCount++)
			{
				long obj = arg.elementVector[iCount];
				ReaL.Protocol.Write(packet, obj);
			}
		}

		public static void Read(ReaL.Packet packet, ref LongLongList arg)
		{
			var iCount = 0;
			var iSize = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref iSize);
			for (iCount = 0; iCount < iSize; iCount++)
			{
				long obj = 0;
				ReaL.Protocol.Read(packet, ref obj);
				arg.elementVector.Add(obj);
			}
		}

	}

	/// <summary>
	/// Compare uses ==, so lists holding NaN never compare equal.
	/// </summary>
	[Serializable]
	public class FloatList
	{
		public List<float> elementVector = new List<float>();

		// 생성자
		public FloatList()
		{
			Init();
		}

		// 자동 생성된 함수
		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(FloatList arg)
		{
			this.Init();
			foreach (var element in arg.elementVector)
			{
				float obj = 0.0f;
				obj = element;
				elementVector.Add(obj);
			}
		}

		public bool Compare(FloatList arg)
		{
			if (elementVector.Count != arg.elementVector.Count)
				return false;

			var bRet = true;
			var iCount = 0;
			for (iCount = 0; iCount < elementVector.Count; iCount++ )
			{
				float thisValue  = elementVector[iCount];
				float otherValue = arg.elementVector[iCount];
				bRet &= (thisValue == otherValue);
			}
			return bRet;
		}

		public static void Write(ReaL.Packet packet, FloatList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			var iCount = 0;
			for (iCount = 0; iCount < arg.elementVector.Count; iCount++)
			{
				float obj = arg.elementVector[iCount];
				ReaL.Protocol.Write(packet, obj);
			}
		}

		public static void Read(ReaL.Packet packet, ref FloatList arg)
		{
			var iCount = 0;
			var iSize = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref iSize);
			for (iCount = 0; iCount < iSize; iCount++)
			{
				float obj = 0.0f;
				ReaL.Protocol.Read(packet, ref obj);
				arg.elementVector.Add(obj);
			}
		}

	}

	/// <summary>
	/// Same layout as FloatList with double elements, including the NaN behavior of Compare.
	/// </summary>
	[Serializable]
	public class DoubleList
	{
		public List<double> elementVector = new List<double>();

		// 생성자
		public DoubleList()
		{
			Init();
		}

		// 자동 생성된 함수
		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(DoubleList arg)
		{
			this.Init();
			foreach (var element in arg.elementVector)
			{
				double obj = 0.0;
				obj = element;
				elementVector.Add(obj);
			}
		}

		public bool Compare(DoubleList arg)
		{
			if (elementVector.Count != arg.elementVector.Count)
				return false;

			var bRet = true;
			var iCount = 0;
			for (iCount = 0; iCount < elementVector.Count; iCount++ )
			{
				double thisValue  = elementVector[iCount];
				double otherValue = arg.elementVector[iCount];
				bRet &= (thisValue == otherValue);
			}
			return bRet;
		}

		public static void Write(ReaL.Packet packet, DoubleList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			var iCount = 0;
			for (iCount = 0; iCount < arg.elementVector.Count; iCount++)
			{
				double obj = arg.elementVector[iCount];
				ReaL.Protocol.Write(packet, obj);
			}
		}

		public static void Read(ReaL.Packet packet, ref DoubleList arg)
		{
			var iCount = 0;
			var iSize = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref iSize);
			for (iCount = 0; iCount < iSize; iCount++)
			{
				double obj = 0.0;
				ReaL.Protocol.Read(packet, ref obj);
				arg.elementVector.Add(obj);
			}
		}

	}

}
