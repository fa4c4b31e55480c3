/*
 * Stands in for the gate server that AsyncSocketBase talks to. It listens on 127.0.0.1, port 7606
 * unless the environment variable GATE_SERVER_PORT names another, reads packets with the
 * project's own PacketBuffer and ProtocolBroker, and answers WSServerStatusReq with
 * SWServerStatusAck, WSServerCommandReq with SWServerCommandAck and GI.GIAuthReq with
 * GI.IGAuthedAck, each built from the request and carrying its tag.
 * "GateServer client" runs the client example (GateClient) against it instead.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ReaL;

/// <summary>
/// Accepts connections on a background thread and serves each socket on its own background thread,
/// closing the socket once the peer closes it or an error is caught. Received bytes accumulate in a
/// PacketBuffer; each packet that readPacket yields and ProtocolBroker turns into a Protocol goes
/// through ProtocolParse to the Parse overrides, whose Reply writes and sends the answer.
/// </summary>
public class GateServer : gi_Parser<Socket>
{
	static object s_InitLock = new object();
	TcpListener m_Listener;

	public static int Main(string[] args)
	{
		int port = 7606;
		string setting = Environment.GetEnvironmentVariable("GATE_SERVER_PORT");
		if (!string.IsNullOrEmpty(setting))
			port = int.Parse(setting);

		if (args.Length > 0 && args[0] == "client")
			return GateClient.Run(port);

		GateServer server = new GateServer(port);
		Console.WriteLine("gate server listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	// gi_Init.Init, once per process
	public static void InitProtocols()
	{
		lock (s_InitLock)
		{
			if (ServerStatusInfo.Factory.Instance() == null)
				gi_Init.Init();
		}
	}

	public GateServer(int port)
	{
		InitProtocols();
		m_Listener = new TcpListener(IPAddress.Loopback, port);
		m_Listener.Start();
		Thread thread = new Thread(AcceptLoop);
		thread.IsBackground = true;
		thread.Start();
	}

	public int Port
	{
		get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
	}

	public void Stop()
	{
		m_Listener.Stop();
	}

	void AcceptLoop()
	{
		try
		{
			while (true)
			{
				Socket socket = m_Listener.AcceptSocket();
				Thread thread = new Thread(() => Serve(socket));
				thread.IsBackground = true;
				thread.Start();
			}
		}
		catch (SocketException)
		{
		}
		catch (ObjectDisposedException)
		{
		}
	}

	void Serve(Socket socket)
	{
		PacketBuffer packetBuffer = new PacketBuffer();
		Packet packet = new Packet();
		byte[] buffer = new byte[8192];
		try
		{
			int received;
			while ((received = socket.Receive(buffer)) > 0)
			{
				packetBuffer.addBuffer(buffer, received);
				while (packetBuffer.readPacket(ref packet))
				{
					Protocol request = ProtocolBroker.createProtocol(packet);
					if (request != null)
						ProtocolParse(request, socket);
				}
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("gate server: " + e.Message);
		}
		socket.Close();
	}

	public override void ParseWSServerStatusReq(WSServerStatusReq protocol, Socket arg)
	{
		SWServerStatusAck ack = SWServerStatusAck.CreateInstance();
		ack.m_Servers.CopyFrom(protocol.m_Servers);
		Reply(protocol, ack, arg);
	}

	public override void ParseWSServerCommandReq(WSServerCommandReq protocol, Socket arg)
	{
		SWServerCommandAck ack = SWServerCommandAck.CreateInstance();
		ack.m_Name = protocol.m_Name;
		ack.m_eCommand = protocol.m_eCommand;
		Reply(protocol, ack, arg);
	}

	public override void ParseGIAuthReq(GI.GIAuthReq protocol, Socket arg)
	{
		GI.IGAuthedAck ack = GI.IGAuthedAck.CreateInstance();
		GI.Property property = new GI.Property();
		property.m_section = protocol.m_ServerType;
		property.m_key = protocol.m_ServerServiceName;
		property.m_value = protocol.m_ServerLocal;
		ack.m_Properties.elementVector.Add(property);
		Reply(protocol, ack, arg);
	}

	static void Reply(Protocol request, Protocol reply, Socket socket)
	{
		reply.m_nTag = request.m_nTag;
		Packet packet = new Packet();
		reply.WritePacket(packet);
		packet.setValidPacket(true);
		socket.Send(packet.getPacketBuffer(), packet.getPacketSize(), SocketFlags.None);
	}
}
