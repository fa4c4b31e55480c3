using System;
using System.Collections.Generic;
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
		Protocols.Init();
	}

	static GateClient Client(int port, List<DisconnectReason> reasons)
	{
		GateClient client = new GameObject("client").AddComponent<GateClient>();
		client.Port = port;
		client.SetIpAddress("127.0.0.1");
		client.disconnected = delegate(DisconnectReason reason) { reasons.Add(reason); };
		Engine.Frame();
		return client;
	}

	static void FramesUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
	}

	// B6: sent while connecting, each reply carries its request's tag to that request's callback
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
		if (expected == DisconnectReason.Cannnot_Connect)
			listener.Stop();
		try
		{
			List<DisconnectReason> reasons = new List<DisconnectReason>();
			GateClient client = Client(port, reasons);
			client.Send(WSServerCommandReq.CreateInstance(), null);
			if (expected != DisconnectReason.Cannnot_Connect)
			{
				Socket peer = listener.AcceptSocket();
				FramesUntil(() => client.IsConnected());
				if (expected == DisconnectReason.Server_Disconnect)
					peer.Close();
				else
					client.Shutdown(true);
			}
			FramesUntil(() => reasons.Count > 0);
			Thread.Sleep(50);
			Engine.Frame();
			Assert.Equal(new[] { expected }, reasons);
		}
		finally
		{
			listener.Stop();
		}
	}
}
