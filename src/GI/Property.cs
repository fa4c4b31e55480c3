/*
 * Defines one section, key and value triple as a serializable protocol message, registered through
 * its nested factory with the arguments "gi" and 5. It can go on the wire alone through
 * WritePacket, which writes the base protocol part before the three strings. It can also go inside
 * a Properties list, whose Write calls the static Write directly and so emits only the three
 * strings. All three fields start as empty strings, and Init puts them back there.
 */
using UnityEngine;

namespace GI
{
	/// <summary>
	/// 레지스트리의 속성값 Key에 해당하는 Snallet 옵젝트
	/// </summary>
	[System.Serializable]
	public class Property : ReaL.Protocol 
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static Factory selfInstance = null;
			public static long count = 0;	
			
			public static void Init()
			{
				selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("gi", 5, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "GI.Property";
			}
			
			public override ReaL.Protocol Create()
			{
				return new Property();
			}
		}
		
				//! 등록될 속성값
			    public string 	m_section = string.Empty;
				//! 등록될 대표키 
			    public string 	m_key = string.Empty;
				//! 서비스엔드포인트 또는 백색스크립트로 등록된 값을  가리킨다. 값이 없으면Null String 으로 채운다
			    public string 	m_value = string.Empty;
		
		public static Property CreateInstance()
		{
			return (Property) Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new Property();
		}
		
		
		public override string repository_id()
		{
			return "GI.Property";
		}
		
		
		public override void Init()
		{
			Init(this);
		}
			
		public static void Init(Property self)
		{			
					self.m_section = string.Empty;
					self.m_key = string.Empty;
					self.m_value = string.Empty;
				}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Property.Factory.Instance();
		}
		
		public void CopyFrom(Property arg)
		{
						m_section = arg.m_section;
						m_key = arg.m_key;
						m_value = arg.m_value;
					}
		
		/// <summary>
		/// Equal only when all three strings match by value, case included; the checks use &amp;=
		/// so every field is compared even after a mismatch.
		/// </summary>
		public bool Compare(Property arg)
		{
			bool result = true;
						result &= m_section == arg.m_section;
						result &= m_key == arg.m_key;
						result &= m_value == arg.m_value;
					return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)	
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			Property arg = this;
			Read(packet, ref arg);
		}                    
	        
    
		public static void Write(ReaL.Packet packet, Property arg)
		{   
					ReaL.Protocol.Write(packet, arg.m_section);
					ReaL.Protocol.Write(packet, arg.m_key);
					ReaL.Protocol.Write(packet, arg.m_value);
				}
		
		/// <summary>
		/// Reads the strings in the order Write sends them (section, key, value); changing the
		/// order on only one side would put the key into the section field, and so on.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref Property arg)
		{	
					ReaL.Protocol.Read(packet, ref arg.m_section);
					ReaL.Protocol.Read(packet, ref arg.m_key);
					ReaL.Protocol.Read(packet, ref arg.m_value);
				}
	}
}
