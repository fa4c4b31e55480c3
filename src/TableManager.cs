/*
 * Loads the Animal table from the Resources asset "Table/Animal" into Sheet1's static store and
 * looks up rows by Index. LoadTable must run before GetAnimalBase, or lookups find nothing.
 */
using UnityEngine;
using System.IO;
using TBL.Animal;

public class TableManager
{
    public WWWAsyncProcess wwwAsyncProcess = new WWWAsyncProcess();

   

	void ReadTable<T>(WWW www, T loader) where T : ReaL.ILoader, new()
	{
		loader.Init();
        // ReadTable reads from the "Tbl/" folder, while _LoadTable reads from "Table/".
        TextAsset textAsset = Resources.Load("Tbl/" + loader.GetFileName()) as TextAsset;

        using (MemoryStream stream = new MemoryStream(textAsset.bytes))
        {
            loader.ReadStream(stream);
        }
    }

	public static void LoadTable()
	{
		// The flag is set only after a successful read, so a load that throws can be tried again.
		if (isLoaded) return;
        _LoadTable(new Loader());


        isLoaded = true;
	}

	public static void _LoadTable(ReaL.ILoader loader)
	{
		// The asset must exist as a TextAsset, since its bytes are read directly.
		TextAsset textAsset = Resources.Load("Table/" + loader.GetFileName()) as TextAsset;

		using (MemoryStream stream = new MemoryStream(textAsset.bytes))
		{
			loader.ReadStream(stream);
		}
	}

    public static bool isLoaded = false;

	/// <summary>
	/// Scans the list in order and returns the first row with a matching Index, or null when there
	/// is none.
	/// </summary>
	public static Sheet1.Values GetAnimalBase(int iUnitInex)
    {
        for (int i = 0; i < Sheet1.list.Count; i++)
        {
            if (Sheet1.list[i].Index == iUnitInex)
            {
                return Sheet1.list[i];
            }
        }
        return null;
    }
}
