/*
 * Holds an ordered list of Property entries and encodes it as an int count followed by each
 * entry's three strings, so a two-entry list goes out as 2 and then six strings. CopyFrom makes a
 * deep copy by building a new Property for every source entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace GI
{
	/// <summary>
	/// 등록될 속성 리스트
	/// </summary>
	public class Properties 
	{
		//! 등록될 속성 리스트
		public List<GI.Property> elementVector = new List<GI.Property>();
		
		public Properties()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		public void CopyFrom(Properties arg)
		{
			Init();
			
			foreach(GI.Property obj in arg.elementVector) {
				GI.Property property = new GI.Property();
				property.CopyFrom(obj);
				elementVector.Add(property);
			}			
		}
				
		public bool Compare(Properties arg)
		{	
			// Lists of different lengths are unequal at once; otherwise entries are compared
			// pairwise by position, so the same items in another order compare unequal.
			if(elementVector.Count != arg.elementVector.Count){
				return false;
			}
			
			bool result = true;
			int count;
			for(count=0; count<elementVector.Count; count++) {
				GI.Property obj1 = elementVector[count];
				GI.Property obj2 = arg.elementVector[count];
				result &= obj1.Compare(obj2);
			}
			
			return result;
		}
		/// <summary>
		/// 패킷에 엔코딩
		/// </summary>
		public static void Write(ReaL.Packet packet, Properties arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			
			int count;
			for(count=0; count<arg.elementVector.Count; count++) {
				GI.Property obj = arg.elementVector[count];
				GI.Property.Write(packet, obj);
			}
		}
		
		/// <summary>
		/// 패킷으로부터 디코딩
		/// </summary>
		public static void Read(ReaL.Packet packet, ref Properties arg)
		{
			int count;
			int _arg_size = 0;
			
			// Clearing first means the list ends up holding only what this packet carries.
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref _arg_size);
			for(count=0; count<_arg_size; count++) {
				GI.Property obj = new GI.Property();
				GI.Property.Read(packet, ref obj);
				arg.elementVector.Add(obj);
			}
		}
	}
}
