/*
 * Runs GateClient against real loopback sockets, either a GateServer or bare TcpListeners bound to
 * port 0 so the system picks a free port. Each test puts a client on a new GameObject and sends a
 * request to start connecting. It then pumps Engine frames with short sleeps until a condition
 * holds, since replies and disconnect callbacks are only seen after frames run. The tests cover
 * routing replies by tag, which DisconnectReason reaches the callback, shutdown during a pending
 * connect, duplicate connections, IPv6, and sending more than the socket buffers hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AsyncNetwork;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class NetworkTests
{
	public NetworkTests()
	{
		Engine.Reset();
		// Registers the message types so requests can be created and replies decoded.
		Protocols.Init();
	}

	class ProbeClient : GateClient
	{
		/// <summary>
		/// Exposes the client's socket so a test can check that it was closed.
		/// </summary>
		public Socket Socket { get { return mSocket; } }
	}

	static ProbeClient Client(int port, List<DisconnectReason> reasons, string ip = "127.0.0.1")
	{
		ProbeClient client = new GameObject("client").AddComponent<ProbeClient>();
		client.Port = port;
		client.SetIpAddress(ip);
		client.disconnected = delegate(DisconnectReason reason) { reasons.Add(reason); };
		// One frame lets the new component start before the caller uses it.
		Engine.Frame();
		return client;
	}

	static void FramesUntil(Func<bool> done)
	{
		// Gives up after 500 tries of about 10 ms, roughly five seconds, without failing; the
		// caller's asserts then report the timeout.
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
	}

	// Sent while connecting, each reply carries its request's tag to that request's callback
	[Fact]
	public void GateServerRepliesReachEachRequestsCallback()
	{
		GateServer server = new GateServer(0);
		try
		{
			GateClient client = Client(server.Port, new List<DisconnectReason>());
			WSServerCommandReq command = WSServerCommandReq.CreateInstance();
			command.m_Name = "lobby";
			command.m_eCommand = (eServerCommand)2;
			WSServerStatusReq status = WSServerStatusReq.CreateInstance();
			status.m_Servers.elementVector.Add(new ServerStatusInfo { m_Name = "game", m_eServerStatus = (eServerStatus)1 });
			GI.GIAuthReq auth = GI.GIAuthReq.CreateInstance();
			auth.m_ServerType = "gate";
			auth.m_ServerServiceName = "svc";
			auth.m_ServerLocal = "kr";
			object[] replies = new object[3];
			// All three requests go out before the connection completes. Waiting only on the last
			// reply relies on the replies arriving in send order.
			client.Send(command, delegate(object reply) { replies[0] = reply; });
			client.Send(status, delegate(object reply) { replies[1] = reply; });
			client.Send(auth, delegate(object reply) { replies[2] = reply; });
			FramesUntil(() => replies[2] != null);

			SWServerCommandAck commandAck = Assert.IsType<SWServerCommandAck>(replies[0]);
			Assert.Equal("lobby", commandAck.m_Name);
			Assert.Equal((eServerCommand)2, commandAck.m_eCommand);
			Assert.Equal(command.m_nTag, commandAck.m_nTag);
			SWServerStatusAck statusAck = Assert.IsType<SWServerStatusAck>(replies[1]);
			Assert.True(statusAck.m_Servers.Compare(status.m_Servers));
			Assert.Equal(status.m_nTag, statusAck.m_nTag);
			GI.IGAuthedAck authed = Assert.IsType<GI.IGAuthedAck>(replies[2]);
			Assert.Equal("gate svc kr", authed.m_Properties.elementVector[0].m_section + " "
				+ authed.m_Properties.elementVector[0].m_key + " " + authed.m_Properties.elementVector[0].m_value);
			Assert.Equal(auth.m_nTag, authed.m_nTag);
			// After Engine.Reset and Protocols.Init, tags are handed out as 1, 2, 3 in send order.
			Assert.Equal(new long[] { 1, 2, 3 }, new[] { command.m_nTag, status.m_nTag, auth.m_nTag });
			client.Shutdown(true);
		}
		finally
		{
			server.Stop();
		}
	}

	[Theory]
	[InlineData(DisconnectReason.Cannnot_Connect)]
	[InlineData(DisconnectReason.Server_Disconnect)]
	[InlineData(DisconnectReason.Client_Disconnect)]
	public void DisconnectReasonReachesDisconnected(DisconnectReason expected)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		// For Cannnot_Connect the listener is stopped first, which leaves a port that nothing
		// listens on.
		if (expected == DisconnectReason.Cannnot_Connect)
			listener.Stop();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Socket callbacks may log from other threads, so the capture writer is synchronized; it
		// is restored in finally.
		Console.SetOut(TextWriter.Synchronized(log));
		try
		{
			List<DisconnectReason> reasons = new List<DisconnectReason>();
			GateClient client = Client(port, reasons);
			client.Send(WSServerCommandReq.CreateInstance(), null);
			if (expected != DisconnectReason.Cannnot_Connect)
			{
				// Accepting lets the connection complete. Then either the peer closes its sending
				// side or the client shuts itself down.
				Socket peer = listener.AcceptSocket();
				FramesUntil(() => client.IsConnected());
				if (expected == DisconnectReason.Server_Disconnect)
					peer.Shutdown(SocketShutdown.Send);   // a close with the request unread would reset the connection
				else
					client.Shutdown(true);
				FramesUntil(() => reasons.Count > 0);
				peer.Close();
			}
			FramesUntil(() => reasons.Count > 0);
			// The extra sleep and frame would catch a second callback, so the list must hold
			// exactly one reason.
			Thread.Sleep(50);
			Engine.Frame();
			Assert.Equal(new[] { expected }, reasons);
			// a server's close logs no error
			Assert.DoesNotContain("ReceiveComplete", log.ToString());
		}
		finally
		{
			Console.SetOut(console);
			listener.Stop();
		}
	}

	// connects to port wait from now on, as the listener's accept queue is full
	static List<Socket> FillAcceptQueue(int port)
	{
		// With backlog 0, two connects fill the queue, so later connects should stay pending until
		// something is accepted. The 100 ms sleep lets them register first.
		List<Socket> fillers = new List<Socket>();
		for (int i = 0; i < 2; i++)
		{
			fillers.Add(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
			fillers[i].BeginConnect(IPAddress.Loopback, port, null, null);
		}
		Thread.Sleep(100);
		return fillers;
	}

	[Fact]
	public void ShutdownClosesAPendingConnect()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start(0);
		List<Socket> fillers = FillAcceptQueue(((IPEndPoint)listener.LocalEndpoint).Port);
		try
		{
			ProbeClient client = Client(((IPEndPoint)listener.LocalEndpoint).Port, new List<DisconnectReason>());
			client.Send(WSServerCommandReq.CreateInstance(), null);
			// Taken while the connect is still pending; Shutdown must close it anyway.
			Socket socket = client.Socket;
			client.Shutdown(true);
			Assert.True(socket.SafeHandle.IsClosed);
		}
		finally
		{
			listener.Stop();
			fillers.ForEach(f => f.Close());
		}
	}

	// Send while the server has not yet taken the connection keeps the one pending socket
	[Fact]
	public void SendWhileConnectingOpensOneConnection()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start(0);
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		List<Socket> accepted = new List<Socket>();
		List<Socket> fillers = FillAcceptQueue(port);
		try
		{
			List<DisconnectReason> reasons = new List<DisconnectReason>();
			GateClient client = Client(port, reasons);
			client.Send(WSServerCommandReq.CreateInstance(), null);
			client.Send(WSServerCommandReq.CreateInstance(), null);
			Assert.False(client.IsConnected());
			// Accepting begins only after both Sends, on a background thread that ends when Stop
			// makes AcceptSocket throw. The two fillers plus one client connection make three.
			Thread accept = new Thread(() => { try { while (true) accepted.Add(listener.AcceptSocket()); } catch (Exception) { } });
			accept.IsBackground = true;
			accept.Start();
			FramesUntil(() => client.IsConnected() && accepted.Count >= 3);
			// The one-second wait and extra frame give any second client connection time to appear
			// before the count is checked.
			Thread.Sleep(1000);
			Engine.Frame();
			Assert.True(client.IsConnected());
			Assert.Empty(reasons);
			Assert.Equal(3, accepted.Count);
			client.Shutdown(true);
		}
		finally
		{
			listener.Stop();
			accepted.Concat(fillers).ToList().ForEach(s => s.Close());
		}
	}

	[Fact]
	public void ConnectsToAnIPv6Address()
	{
		TcpListener listener = new TcpListener(IPAddress.IPv6Loopback, 0);
		listener.Start();
		try
		{
			List<DisconnectReason> reasons = new List<DisconnectReason>();
			// The ::1 address makes the client connect over IPv6.
			GateClient client = Client(((IPEndPoint)listener.LocalEndpoint).Port, reasons, "::1");
			client.Send(WSServerCommandReq.CreateInstance(), null);
			FramesUntil(() => client.IsConnected() || reasons.Count > 0);
			Assert.True(client.IsConnected());
			client.Shutdown(true);
		}
		finally
		{
			listener.Stop();
		}
	}

	// more than the socket buffers hold, to a server that reads late: every byte arrives
	[Fact]
	public void SendsWhenTheSendBufferIsFull()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		try
		{
			GateClient client = Client(((IPEndPoint)listener.LocalEndpoint).Port, new List<DisconnectReason>());
			client.Send(WSServerCommandReq.CreateInstance(), null);
			Socket peer = listener.AcceptSocket();
			FramesUntil(() => client.IsConnected());
			Engine.Frame();
			long received = 0;
			Thread reader = new Thread(() =>
			{
				// The reader waits 300 ms before reading, so the client's send buffer fills while
				// 4000 messages of about 3000 bytes each are queued.
				Thread.Sleep(300);
				byte[] buffer = new byte[65536];
				int count;
				while ((count = peer.Receive(buffer)) > 0)
					received += count;
			});
			reader.IsBackground = true;
			reader.Start();
			WSServerCommandReq big = WSServerCommandReq.CreateInstance();
			big.m_Name = new string('x', 3000);
			long sent = 0;
			for (int i = 0; i < 4000; i++)
				sent += client.Send(big, null);
			client.Shutdown(true);
			// Shutdown must still deliver everything queued; the reader stops when Receive returns
			// 0 and must do so within ten seconds.
			Assert.True(reader.Join(10000));
			Assert.Equal(4000L * ProtocolTests.Wire(big).Length, sent);
			// The server also receives the first, empty command that opened the connection, so its
			// wire length is added.
			Assert.Equal(ProtocolTests.Wire(WSServerCommandReq.CreateInstance()).Length + sent, received);
		}
		finally
		{
			listener.Stop();
		}
	}
}
