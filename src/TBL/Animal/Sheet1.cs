/*
 * Holds the Animal rows as static state: a list in load order plus a map keyed by Index. Each
 * Values object serializes its five fields in a fixed order and is created by a Factory registered
 * under "Animal". ExcelLoad fills the store from a spreadsheet, and WriteFile emits one packet per
 * row. Loader.ReadStream reads those packets back and passes each one to Add.
 */
using System;
using System.IO;
using System.Collections.Generic;
using TBL.Animal;
namespace TBL.Animal
{
    public class Sheet1
    {
        public static List<Values> list = new List<Values>();
		/// <summary>
		/// Add writes both collections, so a repeated Index leaves two list entries and the map
		/// keeps the later one.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public int Index;
 			public short Type;
 			public short Goal;
 			public string Prefab_Name = string.Empty;
 			public string Name = string.Empty;

			public Values():base()
			{
			}

			public override ReaL.Protocol Create()
			{
				return new Sheet1.Values();
			}

			/// <summary>
			/// This id must match both Factory.repository_id and the case label in
			/// Loader.ReadStream, or loaded rows are dropped.
			/// </summary>
			public override string repository_id()
			{
				return "TBL.Animal.Sheet1";
			}

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.Index = 0;
				self.Type = 0;
				self.Goal = 0;
				self.Prefab_Name = string.Empty;
				self.Name = string.Empty;

			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance  = null;

				public Factory():base()
				{
				}

				/// <summary>
				/// The registration happens once; until then Instance and factoryObject return
				/// null.
				/// </summary>
				public static void Init()
				{
					if (selfInstance != null)
						return;

					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("Animal", 0, new Factory());
				}

				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.Animal.Sheet1";
				}

				public override ReaL.Protocol Create()
				{
					return new Sheet1.Values();
				}
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return Sheet1.Values.Factory.Instance();
				
			}

			public void CopyFrom(Sheet1.Values arg)
			{
				this.Index = arg.Index;
				this.Type = arg.Type;
				this.Goal = arg.Goal;
				this.Prefab_Name = arg.Prefab_Name;
				this.Name = arg.Name;
			}

			/// <summary>
			/// Compares all five fields and stops at the first mismatch; strings compare by value.
			/// </summary>
			public bool Compare(Sheet1.Values arg)
			{
                bool result = true;
				result = result && this.Index == arg.Index;
				result = result && this.Type == arg.Type;
				result = result && this.Goal == arg.Goal;
				result = result && this.Prefab_Name == arg.Prefab_Name;
				result = result && this.Name == arg.Name;
				return result;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				 // The base protocol data is written first, then the row fields.
				 Write(packet, this);
			}

            public override void ReadPacket(ReaL.Packet packet)
            {
                Sheet1.Values self = this;
                Read(packet, ref self);
            }

            /// <summary>
            /// Write and Read must list the same fields in the same order and types; adding a
            /// column means changing both, plus ExcelLoad.
            /// </summary>
            public static void Write(ReaL.Packet packet, Sheet1.Values arg)
			{
				ReaL.Protocol.Write(packet,  arg.Index);
				ReaL.Protocol.Write(packet,  arg.Type);
				ReaL.Protocol.Write(packet,  arg.Goal);
				ReaL.Protocol.Write(packet,  arg.Prefab_Name);
				ReaL.Protocol.Write(packet,  arg.Name);

			}

			public static void Read(ReaL.Packet packet, ref Sheet1.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.Index);
				ReaL.Protocol.Read(packet, ref arg.Type);
				ReaL.Protocol.Read(packet, ref arg.Goal);
				ReaL.Protocol.Read(packet, ref arg.Prefab_Name);
				ReaL.Protocol.Read(packet, ref arg.Name);

			}

		}


		public static void Add(Values item)
		{
			list.Add(item);
			map[item.Index] = item;
		}

		/// <summary>
		/// Data starts at row 3, below three header rows, and stops at a blank or "EOF" first cell.
		/// Column 1 is skipped: Index comes from 0, Type 2, Goal 3, Prefab_Name 4, Name 5.
		/// </summary>
		public static void ExcelLoad(string path, string language)
        {
			int row = 0, col = 0;
			ExcelImporter reader = new ExcelImporter();
            try
            {
                reader.Open(path);
                string[,] data = reader.GetSheet("Sheet1", language);
				
				list.Clear();
				map.Clear();
				
                for (row = 3; row < data.GetLength(0); row++)
				{
				
		        			        	Values item = new Values();
		        			        	col = 0;
		        			        	if (data[row, 0].ToUpper() == "EOF" || data[row, 0].Length == 0)
                        	break;
		        			        	item.Index = Convert.ToInt32(data[row, 0]); col += 2;
		        			        	item.Type = Convert.ToInt16(data[row, 2]); col++;
		        			        	item.Goal = Convert.ToInt16(data[row, 3]); col++;
		        			        	item.Prefab_Name = Convert.ToString(data[row, 4]); col++;
		        			        	item.Name = Convert.ToString(data[row, 5]); col++;

		        			        	
		        	        	// A duplicate Index throws, which the catch below reports at the
		        	        	// row's Index cell.
		        	        	col = 0;
		        	        	foreach (Values itemTmp in list)
		        	        	{
		        	            	if (itemTmp.Index == item.Index)
		        	                	throw new Exception("Sheet1.Index:" + itemTmp.Index.ToString() + ") Duplicated!!");
		        				}
		   		        	    Add(item);
		        	
				}
            }
            catch (Exception e)
            {
                reader.Dispose();
                // col holds the column of the cell being read, so the message names the failing
                // cell: a bad Type at row index 4 gives "row:5 col:C".
                throw new Exception(" convert failure : excel(Animal).sheet(Sheet1) row:" + (row + 1) + " col:" + Convert.ToChar(col + 0x41) + "\n" + e.ToString());
            }
            reader.Dispose();
		}

        public static void ReadString(Dictionary<string, string> map)
        {
			return; 
		}

        /// <summary>
        /// A single packet is cleared and reused for each row; only getPacketSize bytes of its
        /// buffer go to the stream.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();
            foreach (Values item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
            
        }

    }

}
