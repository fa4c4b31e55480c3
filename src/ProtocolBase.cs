/*
 * Defines the "gi" message group. gi_Init registers each message's factory with ProtocolBroker,
 * and each message class pairs a nested singleton Factory with its own body layout. Sending calls
 * WritePacket, which writes the shared header and then the body. On receipt,
 * ProtocolBroker.createProtocol reads the header, picks the factory and calls ReadPacket for the
 * body only; gi_Parser then routes the message by repository_id to a virtual handler. gi_Init.Init
 * must run once before any of this, because every Factory.Instance is null until then.
 */
using System;

public class gi_Init{
	/// <summary>
	/// Call order matters because factories enter the broker list in the order they register. The
	/// first three take indices 0, 1 and 2 of group "gi", so each one's list position matches its
	/// header index.
	/// </summary>
	public static void Init(){
		ServerStatusInfo.Factory.Init();
		WSServerStatusReq.Factory.Init();
		SWServerStatusAck.Factory.Init();
		WSServerCommandReq.Factory.Init();
		SWServerCommandAck.Factory.Init();
		GI.Property.Factory.Init();
		GI.GIAuthReq.Factory.Init();
		GI.IGAuthedAck.Factory.Init();
		GI.GIRegistNameNotify.Factory.Init();
	}

};
public class gi_Parser<T>
{
	/// <summary>
	/// Returns false only when no case matches the id. A matched id returns true even when its
	/// handler is the default one. Each cast relies on repository_id naming the message's real
	/// class.
	/// </summary>
	public bool ProtocolParse( ReaL.Protocol protocol, T arg)
	{
		bool result = true;
		switch (protocol.repository_id()) {
			case "ServerStatusInfo":
				ParseServerStatusInfo((ServerStatusInfo)protocol, arg); 
				break; 
			case "WSServerStatusReq":
				ParseWSServerStatusReq((WSServerStatusReq)protocol, arg); 
				break; 
			case "SWServerStatusAck":
				ParseSWServerStatusAck((SWServerStatusAck)protocol, arg); 
				break; 
			case "WSServerCommandReq":
				ParseWSServerCommandReq((WSServerCommandReq)protocol, arg); 
				break; 
			case "SWServerCommandAck":
				ParseSWServerCommandAck((SWServerCommandAck)protocol, arg); 
				break; 
			case "GI.Property":
				ParseProperty((GI.Property)protocol, arg); 
				break; 
			case "GI.GIAuthReq":
				ParseGIAuthReq((GI.GIAuthReq)protocol, arg); 
				break; 
			case "GI.IGAuthedAck":
				ParseIGAuthedAck((GI.IGAuthedAck)protocol, arg); 
				break; 
			case "GI.GIRegistNameNotify":
				ParseGIRegistNameNotify((GI.GIRegistNameNotify)protocol, arg); 
				break; 

			default:
				System.Console.WriteLine("no parser " + protocol.repository_id() );
				result = false;
				break;
		}
		return result;
	}
	
	/// <summary>
	/// The default handlers only log to the console. A subclass overrides the ones it needs, and
	/// each receives arg unchanged from ProtocolParse.
	/// </summary>
	public virtual void ParseServerStatusInfo(ServerStatusInfo protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseWSServerStatusReq(WSServerStatusReq protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseSWServerStatusAck(SWServerStatusAck protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseWSServerCommandReq(WSServerCommandReq protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseSWServerCommandAck(SWServerCommandAck protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseProperty(GI.Property protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseGIAuthReq(GI.GIAuthReq protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseIGAuthedAck(GI.IGAuthedAck protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}
	public virtual void ParseGIRegistNameNotify(GI.GIRegistNameNotify protocol, T arg){
		System.Console.WriteLine("no parser " + protocol.repository_id() );
		return;
		
	}

};

// struct ServerStatusInfo 
[Serializable]
public class ServerStatusInfo : ReaL.Protocol 
{
	/// <summary>
	/// Sent as one byte through a char cast, so only enum values 0–255 survive the round trip.
	/// </summary>
	public eServerStatus m_eServerStatus;
	public string m_Name = System.String.Empty;

	public class Factory : ReaL.ProtocolFactory 
	{
		public static Factory selfInstance = null;
		public static long count;

		public Factory()
		{
		}
		public static void Init()
		{
			// Registers at index 0 of group "gi" and keeps the returned factory as the singleton
			// that factoryObject and CreateInstance use.
			selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "gi", 0, new Factory());
		}

		public static Factory Instance() 
		{
			return selfInstance;
		}

		
		public override string repository_id()
		{
			return "ServerStatusInfo";
		}

		public override ReaL.Protocol Create()
		{
			return new ServerStatusInfo();
		}
	};


	public ServerStatusInfo(){}

	/// <summary>
	/// Builds through the factory so the Init defaults apply. Throws NullReferenceException if
	/// gi_Init has not run.
	/// </summary>
	public static ServerStatusInfo CreateInstance()
	{
		return (ServerStatusInfo)Factory.Instance().getProtocol();
	}

	/// <summary>
	/// The broker does not call this; it builds through Factory.Create. This version also writes
	/// ProtocolCreate to the console.
	/// </summary>
	override public ReaL.Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new ServerStatusInfo();
	}

	override public string repository_id()
	{
		return "ServerStatusInfo";
	}

	override public void Init()
	{
		Init(this);
	}


	public static void Init( ServerStatusInfo self )
	{
		self.m_eServerStatus = eServerStatus.eSERVER_STATUS_NOT_REGISTERD;
		self.m_Name = System.String.Empty;
	}

	override public ReaL.ProtocolFactory factoryObject()
	{
		return ServerStatusInfo.Factory.Instance();
	}


	public void CopyFrom(ServerStatusInfo arg)
	{
		m_eServerStatus = arg.m_eServerStatus;
		m_Name = arg.m_Name;
	}

	/// <summary>
	/// Field-by-field equality; m_nTag is not compared.
	/// </summary>
	public bool Compare( ServerStatusInfo arg )
	{
		bool eq = true;
		eq = eq && m_eServerStatus == arg.m_eServerStatus;
		eq = eq && m_Name == arg.m_Name;

		return eq;
	}

	/// <summary>
	/// Writes the header first and then the body. The receiving side reads the header in
	/// ProtocolBroker.createProtocol, which is why ReadPacket reads only the body.
	/// </summary>
	override public void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet, this );
		Write(packet, this);
	}

	override public void ReadPacket(ReaL.Packet packet)
	{
		ServerStatusInfo self = this;
		Read(packet, ref self);
	}

	/// <summary>
	/// The body is one status byte, then the name as a 4-byte byte count followed by its UTF-16
	/// bytes. A status with the name "AB" takes 1 + 4 + 4 = 9 bytes.
	/// </summary>
	public static void Write(ReaL.Packet packet, ServerStatusInfo arg)
	{
		ReaL.Protocol.Write(packet, (char)arg.m_eServerStatus);
		ReaL.Protocol.Write(packet, arg.m_Name);
	}

	public static void Read(ReaL.Packet packet, ref ServerStatusInfo arg)
	{
		char __m_eServerStatus = (char)0;
		ReaL.Protocol.Read(packet, ref __m_eServerStatus);
		arg.m_eServerStatus = (eServerStatus)__m_eServerStatus;
		ReaL.Protocol.Read(packet, ref arg.m_Name);
	}


};

public class ServerStatusInfoList
{
	public System.Collections.Generic.List<ServerStatusInfo> elementVector = new System.Collections.Generic.List<ServerStatusInfo>();

	public ServerStatusInfoList() { Init(); }

	public void Init()
	{
		elementVector.Clear();
	}

	/// <summary>
	/// A deep copy: each element is a new ServerStatusInfo, so later changes to the source list's
	/// elements do not reach this one.
	/// </summary>
	public void CopyFrom(ServerStatusInfoList arg)
	{
		Init();
		foreach( ServerStatusInfo it in arg.elementVector )
		{
			ServerStatusInfo eView = new ServerStatusInfo();
			eView.CopyFrom(it);
			elementVector.Add(eView);
		}
	}

	/// <summary>
	/// Order-sensitive. Lists of different lengths are unequal without any element being compared.
	/// </summary>
	public bool Compare( ServerStatusInfoList arg )
	{
		if( elementVector.Count != arg.elementVector.Count )
		{
			return false;
		}

		bool eq = true;

		for( UInt32 elementVectorIter  = 0; 
			elementVectorIter < elementVector.Count; 
			elementVectorIter ++)
		{
			ServerStatusInfo myVal = elementVector[(int)elementVectorIter];
			ServerStatusInfo val = arg.elementVector[(int)elementVectorIter];
			eq = eq && myVal.Compare(val);
		}

	return eq;
	}

	public static void Write(ReaL.Packet packet, ServerStatusInfoList arg)
	{
		// Writes the count as a 4-byte int, then each element's body with no header of its own.
		ReaL.Protocol.Write(packet,  arg.elementVector.Count );
		for (UInt32 elementVectorIter = 0; elementVectorIter < arg.elementVector.Count; ++elementVectorIter)
		{
			ServerStatusInfo elementVectorView = arg.elementVector[(int)elementVectorIter];
			ServerStatusInfo.Write(packet, elementVectorView);
		}
	}

	public static void Read(ReaL.Packet packet, ref ServerStatusInfoList arg)
	{
		int elementVectorIter  = 0;
		int elementVectorSize  = 0;
	
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref elementVectorSize);
		// Each element needs at least 5 bytes, so a count larger than the unread bytes is rejected
		// with FormatException. A negative count skips the loop and leaves the list empty.
		if (elementVectorSize > packet.getReadRemindSize())
		{
			throw new FormatException("Element count out of range: " + elementVectorSize);
		}
		for (elementVectorIter = 0; elementVectorIter < elementVectorSize; ++elementVectorIter)
		{
			ServerStatusInfo resizeView = new ServerStatusInfo();
			ServerStatusInfo.Read(packet, ref resizeView);
			arg.elementVector.Add(resizeView);
		}
	}

};


// struct WSServerStatusReq 
[Serializable]
public class WSServerStatusReq : ReaL.Protocol 
{
	/// <summary>
	/// The body is only this list. The list object is created once and reused, and Init clears it.
	/// </summary>
	public ServerStatusInfoList m_Servers = new ServerStatusInfoList();

	public class Factory : ReaL.ProtocolFactory 
	{
		public static Factory selfInstance = null;
		public static long count;

		public Factory()
		{
		}
		public static void Init()
		{
			// Registers at index 1 of group "gi", so this message's header carries index 1 and
			// hash 22789.
			selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "gi", 1, new Factory());
		}

		public static Factory Instance() 
		{
			return selfInstance;
		}

		
		public override string repository_id()
		{
			return "WSServerStatusReq";
		}

		public override ReaL.Protocol Create()
		{
			return new WSServerStatusReq();
		}
	};


	public WSServerStatusReq(){}

	public static WSServerStatusReq CreateInstance()
	{
		return (WSServerStatusReq)Factory.Instance().getProtocol();
	}

	override public ReaL.Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new WSServerStatusReq();
	}

	override public string repository_id()
	{
		return "WSServerStatusReq";
	}

	override public void Init()
	{
		Init(this);
	}


	public static void Init( WSServerStatusReq self )
	{
		self.m_Servers.Init();
	}

	override public ReaL.ProtocolFactory factoryObject()
	{
		return WSServerStatusReq.Factory.Instance();
	}


	public void CopyFrom(WSServerStatusReq arg)
	{
		m_Servers.CopyFrom(arg.m_Servers);
	}

	public bool Compare( WSServerStatusReq arg )
	{
		bool eq = true;
		eq = eq && m_Servers.Compare(arg.m_Servers);

		return eq;
	}

	override public void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet, this );
		Write(packet, this);
	}

	override public void ReadPacket(ReaL.Packet packet)
	{
		// Read fills this object's existing m_Servers in place and clears any earlier entries
		// first.
		WSServerStatusReq self = this;
		Read(packet, ref self);
	}

	public static void Write(ReaL.Packet packet, WSServerStatusReq arg)
	{
		ServerStatusInfoList.Write(packet, arg.m_Servers );
	}

	public static void Read(ReaL.Packet packet, ref WSServerStatusReq arg)
	{
		ServerStatusInfoList.Read(packet, ref arg.m_Servers );
	}


};


// struct SWServerStatusAck 
[Serializable]
public class SWServerStatusAck : ReaL.Protocol 
{
	/// <summary>
	/// Same body layout as WSServerStatusReq. Only the registered index 2 and the repository_id
	/// tell the two apart, on the wire and in gi_Parser.
	/// </summary>
	public ServerStatusInfoList m_Servers = new ServerStatusInfoList();

	public class Factory : ReaL.ProtocolFactory 
	{
		public static Factory selfInstance = null;
		public static long count;

		public Factory()
		{
		}
		public static void Init()
		{
			selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "gi", 2, new Factory());
		}

		public static Factory Instance() 
		{
			return selfInstance;
		}

		
		public override string repository_id()
		{
			return "SWServerStatusAck";
		}

		public override ReaL.Protocol Create()
		{
			return new SWServerStatusAck();
		}
	};


	public SWServerStatusAck(){}

	public static SWServerStatusAck CreateInstance()
	{
		return (SWServerStatusAck)Factory.Instance().getProtocol();
	}

	override public ReaL.Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new SWServerStatusAck();
	}

	override public string repository_id()
	{
		return "SWServerStatusAck";
	}

	override public void Init()
	{
		Init(this);
	}


	public static void Init( SWServerStatusAck self )
	{
		self.m_Servers.Init();
	}

	override public ReaL.ProtocolFactory factoryObject()
	{
		return SWServerStatusAck.Factory.Instance();
	}


	public void CopyFrom(SWServerStatusAck arg)
	{
		// Deep-copies the list through ServerStatusInfoList.CopyFrom, which clears this list
		// first.
		m_Servers.CopyFrom(arg.m_Servers);
	}

	public bool Compare( SWServerStatusAck arg )
	{
		bool eq = true;
		eq = eq && m_Servers.Compare(arg.m_Servers);

		return eq;
	}

	override public void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet, this );
		Write(packet, this);
	}

	override public void ReadPacket(ReaL.Packet packet)
	{
		SWServerStatusAck self = this;
		Read(packet, ref self);
	}

	public static void Write(ReaL.Packet packet, SWServerStatusAck arg)
	{
		ServerStatusInfoList.Write(packet, arg.m_Servers );
	}

	/// <summary>
	/// Reads into the existing m_Servers and replaces its earlier entries.
	/// </summary>
	public static void Read(ReaL.Packet packet, ref SWServerStatusAck arg)
	{
		ServerStatusInfoList.Read(packet, ref arg.m_Servers );
	}


};
