/*
 * The client example run by "GateServer client": the caller's part of AsyncSocketBase (Update2)
 * and one WSServerCommandReq sent to the gate server, its reply printed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AsyncNetwork;
using UnityEngine;

public class GateClient : AsyncSocketBase
{
	// Runs on the main thread every frame.
	protected override void Update2()
	{
		// send what Send queued while connecting
		if (IsConnected() && mNetEventList.Count > 0)
		{
			List<NetEventQueue> events = new List<NetEventQueue>(mNetEventList);
			mNetEventList.Clear();
			foreach (NetEventQueue netEvent in events)
			{
				AddTQ(netEvent.mProtocol, netEvent.mRecvProcess);
				Send(netEvent.mProtocol);
			}
		}

		// run the callbacks of the replies received
		List<CallBackPair> funcs;
		lock (mQueueFunc)
		{
			funcs = new List<CallBackPair>(mQueueFunc);
			mQueueFunc.Clear();
		}
		foreach (CallBackPair func in funcs)
		{
			if (func.mCallbackFunc != null)
				func.mCallbackFunc(func.mArg);
		}

		if (bDisconnectCallback)
		{
			bDisconnectCallback = false;
			disconnected(eDisconnectReason);
		}
	}

	public static int Run(int port)
	{
		GateServer.InitProtocols();

		GateClient client = new GameObject("GateClient").AddComponent<GateClient>();
		client.Port = port;
		client.SetIpAddress("127.0.0.1");
		bool done = false;
		bool replied = false;
		client.disconnected = delegate(DisconnectReason reason)
		{
			Console.WriteLine("disconnected: " + reason);
			done = true;
		};
		Engine.Frame();

		WSServerCommandReq req = WSServerCommandReq.CreateInstance();
		req.m_Name = "lobby";
		req.m_eCommand = eServerCommand.eSERVER_COMMAND_START;
		client.Send(req, delegate(object protocol)
		{
			SWServerCommandAck ack = (SWServerCommandAck)protocol;
			Console.WriteLine(ack.repository_id() + " (tag " + ack.m_nTag + "): name " + ack.m_Name + ", command " + ack.m_eCommand);
			replied = done = true;
		});

		for (int i = 0; i < 500 && !done; i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
		client.Shutdown(true);
		return replied ? 0 : 1;
	}
}
