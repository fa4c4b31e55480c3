/*
 * Defines a request message carrying a server type, a service name and a local field, all as plain
 * strings. The nested factory registers with ReaL.ProtocolBroker using "gi" and 6 and supplies
 * objects for CreateInstance. Instance() stays null until Factory.Init has run. WritePacket puts
 * the base protocol part ahead of the three strings, and ReadPacket restores only the strings, in
 * the order the static Write lays them out.
 */
using UnityEngine;

namespace GI
{
	/// <summary>
	/// 인증서 중계 Gatekeeper(인증서를 가지고있는 서버 ,ServerTyoe이용)로 등록위해 인증서를 요청 하는 Snallet 프로젝트 
 	/// </summary>
	[System.Serializable]
	public class GIAuthReq : ReaL.Protocol 
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static Factory selfInstance = null;
			public static long count = 0;	
			
			public static void Init()
			{
				selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("gi", 6, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "GI.GIAuthReq";
			}
			
			public override ReaL.Protocol Create()
			{
				return new GIAuthReq();
			}
		}
		
				    public string 	m_ServerType = string.Empty;
				    public string 	m_ServerServiceName = string.Empty;
				    public string 	m_ServerLocal = string.Empty;
		
		public static GIAuthReq CreateInstance()
		{
			return (GIAuthReq) Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GIAuthReq();
		}
		
		
		public override string repository_id()
		{
			return "GI.GIAuthReq";
		}
		
		
		/// <summary>
		/// Forwards to the static Init, which sets all three strings back to empty.
		/// </summary>
		public override void Init()
		{
			Init(this);
		}
			
		public static void Init(GIAuthReq self)
		{			
					self.m_ServerType = string.Empty;
					self.m_ServerServiceName = string.Empty;
					self.m_ServerLocal = string.Empty;
				}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GIAuthReq.Factory.Instance();
		}
		
		public void CopyFrom(GIAuthReq arg)
		{
						m_ServerType = arg.m_ServerType;
						m_ServerServiceName = arg.m_ServerServiceName;
						m_ServerLocal = arg.m_ServerLocal;
					}
		
		/// <summary>
		/// True only when all three strings match exactly; an empty field equals only another empty
		/// field.
		/// </summary>
		public bool Compare(GIAuthReq arg)
		{
			bool result = true;
						result &= m_ServerType == arg.m_ServerType;
						result &= m_ServerServiceName == arg.m_ServerServiceName;
						result &= m_ServerLocal == arg.m_ServerLocal;
					return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)	
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		/// <summary>
		/// Read takes its argument by ref, so the object is placed in a local first; because the
		/// class is a reference type, the local still points at this and the fields are filled in
		/// place.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			GIAuthReq arg = this;
			Read(packet, ref arg);
		}                    
	       
    
		public static void Write(ReaL.Packet packet, GIAuthReq arg)
		{   
					ReaL.Protocol.Write(packet, arg.m_ServerType);
					ReaL.Protocol.Write(packet, arg.m_ServerServiceName);
					ReaL.Protocol.Write(packet, arg.m_ServerLocal);
				}
		
		public static void Read(ReaL.Packet packet, ref GIAuthReq arg)
		{	
					ReaL.Protocol.Read(packet, ref arg.m_ServerType);
					ReaL.Protocol.Read(packet, ref arg.m_ServerServiceName);
					ReaL.Protocol.Read(packet, ref arg.m_ServerLocal);
				}
	}
}
