/*
 * Adapts the Animal table to the ReaL.ILoader interface by passing each operation on to Sheet1's
 * static row store. ReadStream turns the bundled binary into Sheet1 rows by feeding chunks to a
 * packet buffer and building one row per complete packet. WriteFile goes the other way: it
 * serializes Sheet1 to a temp file, and then replaces Animal.bytes only when the bytes actually
 * differ.
 */
using System;
using System.IO;
using System.Collections.Generic;
using TBL.Animal;

namespace TBL.Animal
{
    public class Loader : ReaL.ILoader
    {

	    /// <summary>
	    /// Registers the row factory with ProtocolBroker so createProtocol can build Sheet1.Values
	    /// from packets; repeated calls do nothing.
	    /// </summary>
	    public void Init()
		{
	 
			Sheet1.Values.Factory.Init();
			

		}

        public void ExcelLoad(string path, string language)
        {
            Sheet1.ExcelLoad(path, language);

        }

        /// <summary>
        /// Parses "key=value" lines into a lowercased-key map; the value is everything after the
        /// first '=', so "a=b=c" gives key "a" and value "b=c", and a literal \n becomes a newline.
        /// Lines without '=' are skipped.
        /// </summary>
        public void ReadString(Stream stream)
        {
            StreamReader file = new StreamReader(stream);
            Dictionary<string, string> map = new Dictionary<string, string>();
            string str = string.Empty;
            while ((str = file.ReadLine()) != null)
            {
                string[] keys = str.Split('=');
                if (keys.Length >= 2 && !map.ContainsKey(keys[0].ToLower()))
                {
                    map[keys[0].ToLower()] = str.Substring(str.IndexOf('=') + 1);
                    map[keys[0].ToLower()] = map[keys[0].ToLower()].Replace("\\n", "\n");

                }
            }
            Sheet1.ReadString(map);


        }

		/// <summary>
		/// Compares lengths first, then byte by byte, and copies only on a difference or when the
		/// target is absent, so an unchanged table file is not rewritten.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			//만약 파일이 있으면
			if (File.Exists(fileName))
			{
				bool isEqual = true;
				BinaryReader destBin = new BinaryReader(File.OpenRead(fileName));

				BinaryReader sorceBin = new BinaryReader(File.OpenRead(tempFileName));
				if (destBin.BaseStream.Length != sorceBin.BaseStream.Length)
				{
					isEqual = false;
				}
				while (isEqual && destBin.BaseStream.Length > destBin.BaseStream.Position)
				{
					if (destBin.ReadByte() != sorceBin.ReadByte())
					{
						isEqual = false;
						break;
					}
				}
				destBin.BaseStream.Close();
				sorceBin.BaseStream.Close();
				if (isEqual == false)
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string filename = Path.GetTempFileName();
			FileStream file = new FileStream(filename, FileMode.Create);
            Sheet1.WriteFile(file);

            file.Close();
			// Appending "/" before GetDirectoryName keeps the whole path as the directory, e.g.
			// "Assets/Res" becomes "Assets/Res/Animal.bytes".
			CheckReplaceFile(filename, Path.GetDirectoryName(path + "/") + "/" + "Animal" + ".bytes");
			File.Delete(filename);
		}

		public string GetFileName()
		{
			return "Animal";
		}

		/// <summary>
		/// Reads 1024-byte chunks until Read returns 0. A packet split across two chunks stays in
		/// the buffer until the next read completes it.
		/// </summary>
		public void ReadStream(Stream stream)
		{
			Init();
			byte[] buffer = new byte[1024];
			ReaL.Packet unpacked_packet = new ReaL.Packet();
			ReaL.PacketBuffer protocol_buffer = new ReaL.PacketBuffer();
			protocol_buffer.Init();
			int length = 1;
			while (length > 0)
			{
				try
				{
					length = stream.Read(buffer, 0, buffer.GetLength(0));
					protocol_buffer.addBuffer(buffer, length);
					while (protocol_buffer.readPacket(ref unpacked_packet))
					{
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(unpacked_packet);
						if (protocol == null)
						{
							// A packet the broker cannot turn into a protocol stops draining this
							// chunk.
							break;
							
						}
						switch (protocol.repository_id())
						{
							case "TBL.Animal.Sheet1":
								Sheet1.Add((Sheet1.Values)protocol);
								break;
							
						}
					}
				}
				catch (Exception e)
				{
					System.Console.WriteLine(e.ToString());
					// The error is printed and then rethrown, so a bad table aborts loading
					// instead of leaving a partial list silently.
					throw e;	

				}

			}
            stream.Close();

		}

    }

}
