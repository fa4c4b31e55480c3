/*
 * Tests the Animal table pipeline and its helpers: a minimal .xlsx is built in a temp directory,
 * loaded through Sheet1.ExcelLoad or Loader, written as Animal.bytes and read back. Sheet1.list,
 * Sheet1.map and TableManager.isLoaded are static, so Clear runs before and after every test, and
 * Dispose also deletes the temp directory. Unlocked checks that a loader released its file, even
 * when loading failed. The Utils tests write .sql, .tbl and language files, then check project
 * lookup, generated SQL, section parsing and ConvertLanguage; the last test checks that
 * WWWAsyncProcess.Add rejects a second callback for a key.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using TBL;
using TBL.Animal;
using Xunit;

// Sheet1 and TableManager keep static state that the game reads too, so these run with the engine tests.
[Collection("Engine")]
public class TableTests : IDisposable
{
	/// <summary>
	/// Each test instance gets its own temp directory, so workbooks and .bytes files from different
	/// tests never meet.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory().FullName;

	/// <summary>
	/// Three header rows precede the data, so the first data row is sheet row 4 and the second is
	/// row 5, as the error test expects.
	/// </summary>
	static readonly string[] Header1 = { "Index", "Desc", "Type", "Goal", "Prefab_Name", "Name" };
	static readonly string[] Header2 = { "int", "", "short", "short", "string", "string" };
	static readonly string[] Header3 = { "id", "memo", "kind", "house", "prefab", "name" };

	public TableTests() { Clear(); }

	public void Dispose()
	{
		Clear();
		Directory.Delete(dir, true);
	}

	static void Clear()
	{
		Sheet1.list.Clear();
		Sheet1.map.Clear();
		TableManager.isLoaded = false;
	}

	// A minimal .xlsx with one sheet "Sheet1"; numbers go in as numbers, other text as inline strings, "" as no cell.
	string Workbook(params string[][] rows)
	{
		string path = Path.Combine(dir, "Animal.xlsx");
		StringBuilder sheet = new StringBuilder();
		for (int r = 0; r < rows.Length; r++)
		{
			// Row and cell references are 1-based, and columns run from A by adding c to 'A',
			// which only covers 26 columns.
			sheet.Append("<row r=\"" + (r + 1) + "\">");
			for (int c = 0; c < rows[r].Length; c++)
			{
				string v = rows[r][c], at = "r=\"" + (char)('A' + c) + (r + 1) + "\"";
				// An empty value writes no cell at all, giving the blank first cell that ends a
				// load.
				if (v.Length == 0) continue;
				// Anything double.TryParse accepts becomes a numeric cell and everything else an
				// inline string, so "x" in the Goal column reaches the loader as text.
				sheet.Append(double.TryParse(v, out _) ? "<c " + at + "><v>" + v + "</v></c>"
					: "<c " + at + " t=\"inlineStr\"><is><t>" + v + "</t></is></c>");
			}
			sheet.Append("</row>");
		}
		const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		const string pkg = "http://schemas.openxmlformats.org/package/2006/relationships";
		const string ct = "application/vnd.openxmlformats-officedocument.spreadsheetml.";
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
		{
			void Put(string name, string xml)
			{
				using (StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(xml);
			}
			Put("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
				+ "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
				+ "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
				+ "<Override PartName=\"/xl/workbook.xml\" ContentType=\"" + ct + "sheet.main+xml\"/>"
				+ "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"" + ct + "worksheet+xml\"/></Types>");
			Put("_rels/.rels", "<Relationships xmlns=\"" + pkg + "\"><Relationship Id=\"rId1\" Type=\"" + rel
				+ "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
			Put("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + rel
				+ "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
			Put("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + pkg + "\"><Relationship Id=\"rId1\" Type=\"" + rel
				+ "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
			Put("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>"
				+ sheet + "</sheetData></worksheet>");
		}
		return path;
	}

	string[][] Sheet(params string[][] rows)
	{
		return new[] { Header1, Header2, Header3 }.Concat(rows).ToArray();
	}

	// Throws while any stream still holds the file.
	internal static void Unlocked(string path)
	{
		// Opening with FileShare.None fails if any other handle on the file is still open.
		using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
	}

	static string Rows()
	{
		// Desc is left out, so the memo column never affects these comparisons.
		return string.Join(";", Sheet1.list.Select(v => v.Index + "," + v.Type + "," + v.Goal + "," + v.Prefab_Name + "," + v.Name));
	}

	[Fact]
	public void TableManager_ReadsShippedAnimalTable()
	{
		TableManager.LoadTable();

		// The index 103 is absent from the shipped table, which is why GetAnimalBase returns null
		// for it below.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 100, 101, 102, 104, 105 }, Sheet1.list.Select(v => v.Index));
		Assert.Same(Sheet1.map[102], TableManager.GetAnimalBase(102));
		Assert.Null(TableManager.GetAnimalBase(103));
	}

	[Fact]
	public void Loader_ExcelToFileAndBack()
	{
		Loader loader = new Loader();
		loader.Init();
		// The EOF row ends the load, so the row with index 7 after it is never read.
		loader.ExcelLoad(Workbook(Sheet(
			new[] { "1", "dog", "1", "0", "Dog", "Dog" },
			new[] { "101", "", "2", "1", "CatHouse", "Cat House" },
			new[] { "EOF" },
			new[] { "7", "", "1", "0", "After", "After" })), "en");
		string loaded = Rows();
		Assert.Equal("1,1,0,Dog,Dog;101,2,1,CatHouse,Cat House", loaded);

		loader.WriteFile(dir);
		Clear();
		// After Clear the rows can only come from the .bytes file that WriteFile produced.
		loader.ReadStream(File.OpenRead(Path.Combine(dir, "Animal.bytes")));

		Assert.Equal(loaded, Rows());
		Assert.Equal("CatHouse", Sheet1.map[101].Prefab_Name);
	}

	[Fact]
	public void ExcelLoad_StopsAtBlankFirstCell()
	{
		// Rows held before the load go from the map too.
		Sheet1.Add(new Sheet1.Values { Index = 9 });
		Sheet1.ExcelLoad(Workbook(Sheet(
			new[] { "3", "", "1", "0", "Duck", "Duck" },
			new[] { "", "note", "1", "0", "Gap", "Gap" },
			new[] { "4", "", "1", "0", "Horse", "Horse" })), "en");

		Assert.Equal("3,1,0,Duck,Duck", Rows());
		Assert.Equal(new[] { 3 }, Sheet1.map.Keys);
	}

	[Theory]
	[InlineData("1", "2", "row:5 col:A", "Duplicated")]
	[InlineData("2", "x", "row:5 col:D", "FormatException")]
	public void ExcelLoad_ErrorNamesTheCell(string index, string goal, string cell, string cause)
	{
		// With index "1" the second row repeats the first row's Index in column A; with "x" the
		// Goal in column D is not a number; both are sheet row 5.
		string path = Workbook(Sheet(
			new[] { "1", "", "1", "0", "Dog", "Dog" },
			new[] { index, "", "1", goal, "Cat", "Cat" },
			new[] { "EOF" }));

		Exception e = Assert.Throws<Exception>(() => Sheet1.ExcelLoad(path, "en"));

		Assert.Contains(cell + "\n", e.Message);
		Assert.Contains(cause, e.Message);
		// Loading failed, yet the workbook must not stay open.
		Unlocked(path);
	}

	[Fact]
	public void WriteFile_RewritesOnlyChangedBytes()
	{
		Loader loader = new Loader();
		loader.Init();
		string file = Path.Combine(dir, "Animal.bytes");
		Sheet1.Add(new Sheet1.Values { Index = 1, Type = 1, Name = "Dog" });
		loader.WriteFile(dir);
		DateTime old = new DateTime(2000, 1, 1);
		// An old timestamp shows whether the next WriteFile touches the file.
		File.SetLastWriteTimeUtc(file, old);

		loader.WriteFile(dir);
		// Same rows give the same bytes, so the file is left alone and keeps its old time.
		Assert.Equal(old, File.GetLastWriteTimeUtc(file));

		Sheet1.list[0].Name = "Cat";
		loader.WriteFile(dir);
		Assert.NotEqual(old, File.GetLastWriteTimeUtc(file));
		Clear();
		loader.ReadStream(File.OpenRead(file));
		Assert.Equal("Cat", Sheet1.list[0].Name);

		// No temp file with the table's bytes is left behind.
		string[] temps = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp");
		// The directory path is a name unlikely to appear by chance, so a leftover temp file with
		// these exact bytes would come from this write.
		Sheet1.list[0].Name = dir;
		loader.WriteFile(dir);
		byte[] bytes = File.ReadAllBytes(file);
		Assert.DoesNotContain(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Except(temps), f => File.Exists(f) && File.ReadAllBytes(f).SequenceEqual(bytes));
	}

	string Write(string name, string text)
	{
		string path = Path.Combine(dir, name);
		File.WriteAllText(path, text);
		return path;
	}

	[Fact]
	public void Utils_ProjectToSql()
	{
		string sql = Write("Shop_LANG.sql", "create table Shop (idx bigint);");
		Write("Shop_LANG.tbl", "");
		Write("Shop_LANG.ko", "[Item]\ntitle[0]=\"ko\"\n");
		string en = Write("Shop_LANG.en", "[Item]\ntitle[0]=\"Sword\"\ntitle[1]=\"Bob's\"\n");
		Write("Npc.en", "[Item]\ntitle[0]=\"x\"\n");

		// Npc has only an .en file and is expected to yield no item, so only Shop_LANG is
		// returned.
		Utils.PrjItem item = Assert.Single(Utils.getPrjItemList(dir, "Shop_LANG,Npc"));
		Assert.Equal(sql, item.TblName);
		Assert.Equal(new[] { en, Path.Combine(dir, "Shop_LANG.ko") }, item.LangList.OrderBy(f => f));
		Assert.Equal("create table Shop (idx bigint);", Utils.getSQLFromFile(item.TblName));

		// Table names join the file name and section (Shop_LANG_Item), the language comes from the
		// extension, single quotes are doubled, and the final index goes on the table named before
		// _LANG.
		string[] script = Utils.getSQLFromLangFile(en).Split(Environment.NewLine);
		Assert.Equal(new[] {
			"IF OBJECT_ID('[Shop_LANG_Item_idx]') IS NOT NULL",
			"    drop index [Shop_LANG_Item].[Shop_LANG_Item_idx];",
			"IF OBJECT_ID('[dbo].[Shop_LANG_Item]') IS NULL",
			"    create table Shop_LANG_Item (idx bigint not null, lang nvarchar(16) not null, colname nvarchar(24) not null, ctx nvarchar(1024) not null);",
			"",
			"delete from Shop_LANG_Item where lang = 'en' and colname = 'title'",
			"insert into Shop_LANG_Item values (0, 'en', 'title', N'Sword');",
			"insert into Shop_LANG_Item values (1, 'en', 'title', N'Bob''s');",
			"",
			"create index Shop_LANG_Item_idx on Shop_LANG_Item (idx, lang)",
			"IF OBJECT_ID('[Shop_idx]') IS NULL",
			"    create index Shop_idx on Shop (idx)",
			"" }, script);
	}

	[Fact]
	public void Utils_LangFileSectionsAndQuotes()
	{
		// The second [Item] section merges into the first table, quotes inside a value are
		// removed, apostrophes are doubled and the blank line is skipped.
		Utils.LangDataList data = Utils.getLangFile(Write("Shop_LANG.en",
			"[Item]\ntitle[0]=\"Say \"hi\"\"\n\ndesc[0]=\"it's\"\n[Npc]\ntitle[0]=\"Bob\"\n[Item]\ntitle[1]=\"Two\"\n"));

		Assert.Equal(new[] { "Shop_LANG_Item", "Shop_LANG_Npc" }, data.getTableList());
		Assert.Equal(new[] { "Shop_LANG_Item.title:Say hi|Two", "Shop_LANG_Item.desc:it''s", "Shop_LANG_Npc.title:Bob" },
			data.getList().Select(d => d.TableName + "." + d.Column + ":" + string.Join("|", d.CtxList)));
	}

	[Fact]
	public void Utils_NoLangInTableName_GivesEmptySql()
	{
		string path = Write("Shop.en", "[Item]\ntitle[0]=\"Sword\"\n");
		Assert.Equal(string.Empty, Utils.getSQLFromLangFile(path));
		Unlocked(path);
	}

	[Fact]
	public void Utils_LangLineWithoutBracket_ThrowsAndLetsTheFileGo()
	{
		// The key lacks its [index], so parsing throws, and the file must still be closed
		// afterwards.
		string path = Write("Shop_LANG.en", "[Item]\ntitle=\"Sword\"\n");
		Assert.Throws<ArgumentOutOfRangeException>(() => Utils.getLangFile(path));
		Unlocked(path);
	}

	[Fact]
	public void Utils_ConvertLanguage_FillsFieldsInFileOrder()
	{
		// The section name matches the object's type name; key has two entries and value only one.
		Utils.LangDataList data = Utils.getLangFile(Write("Shop_LANG.en",
			"[GI.Property]\nkey[0]=\"k0\"\nkey[1]=\"k1\"\nvalue[0]=\"v0\"\n"));
		GI.Property first = new GI.Property(), second = new GI.Property();
		second.m_value = "kept";

		// Each call takes the next index: the first object gets key[0] and value[0], the second
		// gets key[1] and keeps its own value because there is no value[1].
		Utils.ConvertLanguage("Shop_LANG", first, data);
		Utils.ConvertLanguage("Shop_LANG", second, data);

		Assert.Equal(new[] { "k0", "v0", "k1", "kept" }, new[] { first.m_key, first.m_value, second.m_key, second.m_value });
	}

	[Fact]
	public void WWWAsyncProcess_AddKeepsOneCallbackPerKey()
	{
		WWWAsyncProcess process = new TableManager().wwwAsyncProcess;
		WWWAsyncCallback callback = www => { };

		process.Add("Animal", callback);

		Assert.Same(callback, process.WWWCallbacks["Animal"]);
		// A second callback under a key already added throws, and the first callback stays
		// registered.
		Assert.Throws<ArgumentException>(() => process.Add("Animal", www => { }));
	}
}
