/*
 * Serializes primitive values and strings into a Packet in the running machine's byte order. It
 * also writes the header that identifies a message and maps that header back to a factory, which
 * builds the right message object and fills it. Registration hashes a group file name with PJWHash
 * and appends the factory to that hash's list in ProtocolBroker. Protocol.Write stamps the same
 * index and hash into every outgoing header, and createProtocol reads them back, looks up the
 * factory and lets it read the body. Both sides must write and read the same types in the same
 * order, because no field carries a type marker.
 */
using System;
using System.Collections;



namespace ReaL
{
    /// <summary>
    /// Base for every message type. A concrete class supplies its factory, the repository_id that
    /// the dispatcher switches on, its field defaults in Init, and the order of its fields in
    /// WritePacket and ReadPacket.
    /// </summary>
    [Serializable]
    public abstract class Protocol
    {
        /// <summary>
        /// A caller-chosen tag carried in the header as 8 bytes. createProtocol copies it from the
        /// header onto the built message, and the Init methods shown leave it untouched.
        /// </summary>
        public long m_nTag;

        // object create
        public abstract Protocol Create();
        public abstract string repository_id();
        public abstract void Init();
        public abstract ProtocolFactory factoryObject();

        // read, write method
        public abstract void WritePacket(Packet packet);
        public abstract void ReadPacket(Packet packet);


        /// <summary>
        /// Always returns null here. Message classes declare their own static CreateInstance, which
        /// hides this one and builds through their factory.
        /// </summary>
        public static Protocol CreateInstance()
        {
            // designed by inheritance class
            return null;
        }



        // protocol header writer
        public static void Write(Packet packet, Protocol arg)
        {
            // factoryObject returns the singleton set at registration. The message's Factory.Init
            // must therefore have run before the first write; otherwise this is null and the next
            // line throws.
            ProtocolFactory factory = arg.factoryObject();

            // 2byte datatype write
            packet.setValidPacketHeader();
            // After setValidPacketHeader the header is a 2-byte index within the group, an 8-byte
            // tag and an 8-byte group hash, 18 bytes in all. createProtocol(Packet) reads them
            // back with this same order and width.
            Write(packet, (short)factory.protocolIndex);
            Write(packet, arg.m_nTag);
            Write(packet, factory.idl_hash);
        }


        
        // standard protocol writer



        public static void Write(Packet packet, bool arg)
        {
            // false is written as 0 and true as 1, one byte either way. Read(bool) treats any
            // non-zero byte as true.
            bool fromfile = true;
            int size = 1;
            byte[] data = new byte[size];
            if (arg == false)
            {
                data[0] = 0;
            }
            else if(arg == fromfile)
            {
                data[0] = 1;
            }
            packet.writeData(data, size);
        }

        public static void Write(Packet packet, char arg)
        {
            int size = 1;
            byte[] data = new byte[size];
            // Only the low 8 bits survive, so Read(char) returns characters 0–255 unchanged and
            // changes any higher one; for example, 0x141 comes back as 0x41.
            data[0] = (byte)arg;
            packet.writeData(data, size);
        }

        public static void Write(Packet packet, byte arg)
        {
            // The byte is widened to two bytes and only the first is written. BitConverter follows
            // platform byte order, and on a little-endian machine that first byte is the original
            // value.
            byte[] data = BitConverter.GetBytes((short)arg);
            packet.writeData(data, 1);
        }

        public static void Write(Packet packet, short arg)
        {
            // Multi-byte values go out through BitConverter in the running machine's byte order
            // with no conversion, so both ends must share that order.
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 2);
        }

        public static void Write(Packet packet, ushort arg)
        {
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 2);
        }


        public static void Write(Packet packet, int arg)
        {
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 4);
        }

        public static void Write(Packet packet, uint arg)
        {
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 4);
        }

        public static void Write(Packet packet, float arg)
        {
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 4);
        }

        public static void Write(Packet packet, double arg)
        {
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 8);
        }

        public static void Write(Packet packet, Int64 arg)
        {
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 8);
        }
        public static void Write(Packet packet, UInt64 arg)
        {
            byte[] data = BitConverter.GetBytes(arg);
            packet.writeData(data, 8);
        }



        public static void Write(Packet packet, string arg)
        {
            // UnicodeEncoding with no arguments is UTF-16 little-endian, and GetBytes adds no
            // byte-order mark, so each character costs two bytes (a surrogate pair costs four).
            System.Text.UnicodeEncoding unicode = new System.Text.UnicodeEncoding();
            byte[] data = unicode.GetBytes(arg);
            // The 4-byte prefix is the byte count, not the character count. "AB" writes 4 and then
            // four data bytes, eight bytes in all, and an empty string writes only a zero prefix.
            // A null string makes GetBytes throw, which is why the messages shown default their
            // strings to String.Empty.
            Write(packet, data.GetLength(0));
            packet.writeData(data, data.GetLength(0));
        }




        // standard protocol reader



        public static void Read(Packet packet, ref bool arg)
        {
            byte[] data;
            int size = 1;
            packet.readData(out data, size);
            arg = BitConverter.ToBoolean(data, 0);
        }

        public static void Read(Packet packet, ref char arg)
        {
            byte[] data;
            int size = 1;
            packet.readData(out data, size);
            // Reads a single byte, so only characters 0–255 come back as written.
            arg = (char)data[0];
        }

        public static void Read(Packet packet, ref byte arg)
        {
            byte[] data;
            int size = 1;
            packet.readData(out data, size);
            arg = data[0];
        }

        public static void Read(Packet packet, ref int arg)
        {
            byte[] data;
            int size = 4;
            packet.readData(out data, size);
            arg = BitConverter.ToInt32(data, 0);
        }

        public static void Read(Packet packet, ref uint arg)
        {
            byte[] data;
            int size = 4;
            packet.readData(out data, size);
            arg = BitConverter.ToUInt32(data, 0);
        }


        public static void Read(Packet packet, ref short arg)
        {
            byte[] data;
            int size = 2;
            packet.readData(out data, size);
            arg = BitConverter.ToInt16(data, 0);
        }

        public static void Read(Packet packet, ref ushort arg)
        {
            byte[] data;
            int size = 2;
            packet.readData(out data, size);
            arg = BitConverter.ToUInt16(data, 0);
        }

        public static void Read(Packet packet, ref float arg)
        {
            byte[] data;
            int size = 4;
            packet.readData(out data, size);
            arg = BitConverter.ToSingle(data, 0);
        }

        public static void Read(Packet packet, ref double arg)
        {
            byte[] data;
            int size = 8;
            packet.readData(out data, size);
            arg = BitConverter.ToDouble(data, 0);
        }

        public static void Read(Packet packet, ref Int64 arg)
        {
            byte[] data;
            int size = 8;
            packet.readData(out data, size);
            arg = BitConverter.ToInt64(data, 0);
        }

        public static void Read(Packet packet, ref UInt64 arg)
        {
            byte[] data;
            int size = 8;
            packet.readData(out data, size);
            arg = BitConverter.ToUInt64(data, 0);
        }

        public static void Read(Packet packet, ref string arg)
        {
            System.Text.UnicodeEncoding unicode = new System.Text.UnicodeEncoding();
            int size = 0;
            byte[] data;
            // The size is the byte count written by Write(string). A negative size, or one larger
            // than the unread bytes, is rejected before readData, so the read never asks for more
            // than the packet still holds.
            Read(packet, ref size);
            if (size < 0 || size > packet.getReadRemindSize())
            {
                throw new FormatException("String length out of range: " + size);
            }
            packet.readData(out data, size);
            arg = unicode.GetString(data, 0, size);
        }
    };


    /* ***************************************************************************
     * Protocol Factory
     * ***************************************************************************/

    [Serializable]
    public abstract class ProtocolFactory
    {
        /// <summary>
        /// This factory's position in its group's list. Registration sets it, and Protocol.Write
        /// copies it into every header.
        /// </summary>
        public int protocolIndex;
        public string fileName;
        /// <summary>
        /// The PJWHash of fileName widened to 64 bits. It identifies the group both in headers and
        /// in the broker table.
        /// </summary>
        public ulong idl_hash;
        public abstract Protocol Create();
        public abstract string repository_id();


        public Protocol getProtocol()
        {
            // Create builds a fresh object, and Init sets its field defaults before any read
            // touches it.
            Protocol obj = Create();
            obj.Init();
            return obj;
        }

        public Protocol ReadPacket(Packet packet)
        {
            Protocol obj = getProtocol();
            if (obj == null)
            {
                return null;
            }
            obj.ReadPacket(packet);
            
            // The body must be consumed exactly. Any unread bytes left over make the message count
            // as malformed: it is dropped and the caller gets null.
            if (packet.getReadRemindSize() > 0)
            {
                UnityEngine.Debug.Log("Packet RemainSize is => " + packet.getReadRemindSize());
                return null;
            }
            
            return obj;
        }
    };

    //==============================================================================================

    /* ***************************************************************************
     * Protocol Broker
     * ***************************************************************************/
    [Serializable]
    public class ProtocolBroker
    {
        /// <summary>
        /// The single shared instance, created when the type loads. The static members lock on it,
        /// so registrations and lookups never interleave.
        /// </summary>
        private static ProtocolBroker selfInstance = new ProtocolBroker();

        /// <summary>
        /// Maps a group hash (a boxed ulong) to an ArrayList of factories. getProtocolFactory
        /// indexes by a factory's position in that list.
        /// </summary>
        public Hashtable m_NamedContainer = new Hashtable();

        public ProtocolBroker()
        {

        }

        public static ProtocolBroker Instance()
        {
            return selfInstance;
        }

        public static ProtocolFactory registProtocolFactory(String filename, int index, ProtocolFactory factory)
        {
            // Groups are keyed by hash alone, so two file names with the same PJWHash share one
            // list.
            ulong keyvalue = PJWHash(filename);
            lock (selfInstance)
            {
                if (selfInstance.m_NamedContainer.ContainsKey(keyvalue) == false)
                {
                    selfInstance.m_NamedContainer[keyvalue] = new ArrayList();
                }
                ArrayList arraylist = (ArrayList)selfInstance.m_NamedContainer[keyvalue];
                // The factory is appended at the end of the list, not placed at index. The header
                // index finds it only if each group registers its factories in ascending index
                // order starting from 0. A repeated registration appends a second copy, and every
                // later factory's position then no longer matches its index.
                arraylist.Add(factory);

                factory.fileName = filename;
                factory.protocolIndex = index;
                factory.idl_hash = keyvalue;
                return factory;
            }
        }

        /// <summary>
        /// Builds a new, Init-defaulted instance of the argument's message type; none of the
        /// argument's field values are copied.
        /// </summary>
        public static Protocol createProtocol(Protocol protocol)
        {
            ProtocolFactory factory = protocol.factoryObject();
            return factory.getProtocol();
        }

        /// <summary>
        /// A 32-bit PJW hash with the constants 32, 24 and 4 and HighBits 0xF0000000. Each
        /// character shifts the hash left 4 bits and adds 13 times its code, and any bits reaching
        /// the top nibble are folded into bits 4–7 and cleared. For "gi": 103·13 = 1339, then
        /// 1339·16 + 105·13 = 22789.
        /// </summary>
        public static UInt32 PJWHash(String str)
        {
            UInt32 BitsInUnignedInt = 4 * 8;
            UInt32 ThreeQuarters = (BitsInUnignedInt * 3) / 4;
            UInt32 OneEighth = BitsInUnignedInt / 8;
            UInt32 HighBits = 0xFFFFFFFF << (int)(BitsInUnignedInt - OneEighth);
            UInt32 hash = 0;
            UInt32 test = 0;

            foreach (char el in str)
            {
                hash = (hash << (int)OneEighth) + ((UInt32)el * 13);
                test = hash & HighBits;
                if (test != 0)
                {
                    // After folding, the top nibble is zero, so the next left shift by 4 drops no
                    // set bits.
                    hash = (hash ^ (test >> (int)ThreeQuarters)) & ~HighBits;
                }
            }

            return (hash);
        }



        public static Protocol createProtocol( Packet packet )
        {
            // find protocol inheritance class for subgroup
            short objectIndex = 0;
            UInt64 hashValue = 0;
            Int64 tag = 0;
            // Reads the 18-byte header in the order that Protocol.Write(packet, Protocol) wrote
            // it; the body starts right after.
            Protocol.Read(packet, ref objectIndex);
            Protocol.Read(packet, ref tag);
            Protocol.Read(packet, ref hashValue);

            // An unknown hash, or an index past the end of its list, yields null here, and the
            // packet is abandoned with no Unity log.
            ProtocolFactory factory = ProtocolBroker.getProtocolFactory(objectIndex, hashValue);
            if( factory == null ) return null;
            Protocol protocol = factory.ReadPacket(packet);
            if (protocol == null)
            {
                UnityEngine.Debug.LogError("Packet Error => ObjIndex[" + objectIndex + "] nTag[" + tag + "] Hash[" + hashValue + "]");
                string strPacket = System.String.Empty;
                // Dumps every byte of packet.buffer as comma-separated decimal values.
                for (int i = 0; i < packet.buffer.Count; ++i)
                {
                    strPacket += packet.buffer[i].ToString() + ",";
                }
                UnityEngine.Debug.LogError("Packet RawData => " + strPacket);
                return null;
            }
            // The tag is set only after a successful body read, because Init does not set it and
            // ReadPacket does not read it.
            protocol.m_nTag = tag;
            return protocol;
        }

        public static ProtocolFactory getProtocolFactory(Int16 nObjectIndex, UInt64 hash_value)
        {
            try
            {
                lock (selfInstance)
                {
                    // Hashtable returns null for a missing key rather than throwing, and the null
                    // check below relies on that.
                    ArrayList array = (ArrayList)selfInstance.m_NamedContainer[hash_value];

                    if (array != null)
                    {
                        // An index outside the list, including a negative one from a damaged
                        // header, throws ArgumentOutOfRangeException, which the catch turns into
                        // null.
                        return (ProtocolFactory)array[nObjectIndex];
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                return null;
            }

            return null;

        }

    };


}
