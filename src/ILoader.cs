/*
 * A table loader as TableManager drives it: Init prepares it, GetFileName names the table's asset,
 * and ReadStream reads the table's rows from the asset's bytes.
 */
using System.IO;

namespace ReaL
{
	public interface ILoader
	{
		void Init();

		string GetFileName();

		void ReadStream(Stream stream);
	}
}
