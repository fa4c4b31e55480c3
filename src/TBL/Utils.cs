/*
 * Prepares localized text for a database. It collects each table name's .sql file and language
 * files from a directory, parses a language file into strings grouped by table and column, and
 * renders them as a T-SQL script. The script creates the tables, replaces one language's rows and
 * builds indexes. ConvertLanguage feeds the same parsed strings, in file order, into message
 * fields by reflection. The LangDataList is shared state there, because each LangData's cursor
 * advances as its strings are handed out.
 */
using System;
using System.Collections.Generic;


namespace TBL
{
	public class Utils
	{
		public Utils()
		{
		}

        public class PrjItem
        {
            public string TblName;
            protected int idx = -2;  // iterator
            public List<string> LangList = new List<string>();

            public PrjItem() { }

            /// <summary>
            /// idx starts at -2, so the first call returns TblName and later calls walk LangList.
            /// With two languages the calls return TblName, LangList[0], LangList[1], and an empty
            /// string on every call after that.
            /// </summary>
            public string getNext()
            {
                idx++;
                if (idx == -1)
                {
                    return TblName;
                }
                else if (idx < LangList.Count)
                {
                    return LangList[idx];
                }

                return string.Empty;
            }
        }

		public static bool importTableFromFile(string dbConnection, string dir, string targets)
		{
            return false;
		}

		public static List<PrjItem> getPrjItemList(string dir, string items)
		{
            // 정보만 남겨두면 된다.
            string[] element = items.Split(',');
            if (element == null) return null;
            List<PrjItem> rst = new List<PrjItem>();
            foreach (string ie in element)
            {
                // The pattern matches every extension of the name. A .sql file becomes TblName,
                // .tbl files are ignored, and any other extension counts as a language file.
                string[] types = System.IO.Directory.GetFiles(dir, ie + ".*");
                if (types == null) continue;
                PrjItem item = new PrjItem();
                foreach (string file in types)
                {
                    string ext = System.IO.Path.GetExtension(file);
                    if (ext.ToLower() == ".sql")
                    {
                        item.TblName = file;
                    }
                    else if( ext.ToLower() == ".tbl")
                    {
                        continue;
                    }
                    else
                    {
                        item.LangList.Add(file);
                    }
                }
                // Names with no .sql file are dropped, so the result can be shorter than the input
                // list, or empty.
                if (string.IsNullOrEmpty(item.TblName)) item = null;
                else rst.Add(item);
            }

            return rst;
		}

        public static string getSQLFromFile( string path )
        {
            System.IO.StreamReader sr = new System.IO.StreamReader( path );
            string ssql = sr.ReadToEnd();
            sr.Close();
            sr = null;

            return ssql;
        }

        public class LangData
        {
            public string TableName;
            public string Column;
            /// <summary>
            /// The read cursor into CtxList for ConvertLanguage. It starts at 0 and only moves
            /// forward, so reusing the same list continues where the last call stopped.
            /// </summary>
            public int index;
            public List<string> CtxList=new List<string>();
        }

        public class LangDataList
        {
            protected List<LangData> dataList=new List<LangData>();
            protected List<string> tableList = new List<string>();

            public LangDataList() { }

            /// <summary>
            /// Find-or-create by an exact match on table and column, using a linear scan. tableList
            /// records each table once, in first-seen order, and that order fixes the order of the
            /// script's per-table statements.
            /// </summary>
            public LangData getTable(string name, string col)
            {
                foreach (LangData el in dataList)
                {
                    if (el.TableName == name && el.Column == col)
                    {
                        return el;
                    }
                }
                LangData ctx = new LangData();
                ctx.TableName = name;
                ctx.Column = col;
                dataList.Add(ctx);
                if (tableList.IndexOf(name) == -1)
                {
                    tableList.Add(name);
                }
                return ctx;
            }

            public List<LangData> getList()
            {
                return dataList;
            }

            public List<string> getTableList()
            {
                return tableList;
            }
        }

        public static LangDataList getLangFile( string path )
        {
            if( path.Length == 0 ) return null;
            string prefix = System.IO.Path.GetFileNameWithoutExtension(path);
            string tablename = string.Empty;
            string col = string.Empty;
            string ctx = string.Empty;
            using System.IO.StreamReader sr = new System.IO.StreamReader(path);
            string line = string.Empty;
            LangDataList ctxlist = new LangDataList();
            while ((line = sr.ReadLine()) != null)
            {
                if( line.Length == 0 ) continue;
                if( line.IndexOf("[") == 0 )
                {
                    // A line starting with '[' opens a section and must contain ']'. In a file
                    // named Shop_LANG.en, "[Item]" makes the table Shop_LANG_Item. Lines before
                    // any section go to a table whose name is the empty string.
                    tablename = prefix + "_" + line.Substring(1, line.IndexOf("]") - 1);
                    continue;
                }
                // Every other non-empty line must contain '[' and '"', or Substring throws. The
                // column is the text before '[', and the text inside the brackets is not used. The
                // value is everything from the first quote with all quotes removed and single
                // quotes doubled, so title[3]="Bob's" adds Bob''s under column title.
                col = line.Substring(0, line.IndexOf("["));
                ctx = line.Substring(line.IndexOf("\""));
                ctx = ctx.Replace("\"", string.Empty);
                ctx = ctx.Replace("'","''");
                LangData rst = ctxlist.getTable(tablename, col);
                rst.CtxList.Add(ctx);
            }
            sr.Close();
            return ctxlist;
        }

        public static string getSQLFromLangFile( string path )
        {
            System.IO.StreamReader sr = null;
            try
            {
                // The language code is the extension without its dot: Shop_LANG.en gives en.
                string lang = System.IO.Path.GetExtension(path).Substring(1);
                sr = new System.IO.StreamReader(path);
                LangDataList ctxlist = getLangFile(path);
                if (ctxlist == null)
                {
                    return string.Empty;
                }

                System.IO.StringWriter sw = new System.IO.StringWriter();

                foreach (string table in ctxlist.getTableList())
                {
                    sw.WriteLine(string.Format("IF OBJECT_ID('[{0}_idx]') IS NOT NULL", table ));
                    sw.WriteLine(string.Format("    drop index [{0}].[{0}_idx];", table));

                    sw.WriteLine(string.Format("IF OBJECT_ID('[dbo].[{0}]') IS NULL", table));
                    sw.WriteLine(string.Format("    create table {0} (idx bigint not null, lang nvarchar(16) not null, colname nvarchar(24) not null, ctx nvarchar(1024) not null);",table ));
                    sw.WriteLine(string.Empty);
                }

                foreach (LangData el in ctxlist.getList())
                {
                    // This language's rows for the column are deleted before reinsertion, so
                    // rerunning the script leaves one copy. Each string's position becomes idx,
                    // giving a line such as: insert into Shop_LANG_Item values (0, 'en', 'title',
                    // N'Bob''s');
                    sw.WriteLine(string.Format("delete from {0} where lang = '{1}' and colname = '{2}'", el.TableName, lang, el.Column));
                    for (int i = 0; i < el.CtxList.Count; i++)
                    {
                        sw.WriteLine(string.Format("insert into {0} values ({1}, '{2}', '{3}', N'{4}');", 
                            el.TableName, i, lang, el.Column, el.CtxList[i] ));
                    }
                    sw.WriteLine(string.Empty);
                }

                foreach (string table in ctxlist.getTableList())
                {
                    sw.WriteLine(string.Format("create index {0}_idx on {0} (idx, lang)", table));
                    // Every table name must contain _LANG, and the master table is the part before
                    // it (Shop_LANG_Item gives Shop). If _LANG is absent, Remove throws, the catch
                    // logs the error, and the method returns an empty string instead of a partial
                    // script.
                    string master = table.Remove(table.IndexOf("_LANG"));
                    sw.WriteLine(string.Format("IF OBJECT_ID('[{0}_idx]') IS NULL", master));
                    sw.WriteLine(string.Format("    create index {0}_idx on {0} (idx)", master));
                }

                string rst = sw.ToString();
                sw.Close();
                sr.Close();
                sw = null;
                sr = null;


                return rst;

            }
            catch (System.Exception ex)
            {
                if (sr != null) sr.Close();
                System.Console.WriteLine(ex.ToString());
                return string.Empty;
            }
        }

        //
        // 멀티 패킷 데이터 등록 시에 문자열을 원하는 언어로 변경하기 위해 사용됨.
        // @param table protocol 식별 전까지만 입력 ( ex) RandomTestComplicate)
        // @param protocol 저장 완료된 프로토콜
        // @param langData getLangFile 을 통해 추출된 문자열들 
        public static void ConvertLanguage(string table, ReaL.Protocol protocol, LangDataList langData)
        {
            if (langData == null) return;
            foreach (System.Reflection.FieldInfo field in protocol.GetType().GetFields())
            {
                // FieldInfo.ToString gives the type and the name, as in System.String m_Name. The
                // key is the text after the first m_, here Name.
                string key = field.ToString();
                key = key.Substring(key.IndexOf("m_") + 2);
                string prefix = table + "_" + protocol.repository_id();
                foreach (LangData el in langData.getList())
                {
                    // For table Shop and a ServerStatusInfo message, this matches the entry whose
                    // table is Shop_ServerStatusInfo and whose column is Name.
                    if (el.TableName == prefix && key == el.Column)
                    {
                        if (el.index < el.CtxList.Count)
                        {
                            object data = field.GetValue(protocol);
                            // Each match takes the next unused string and advances the cursor, so
                            // successive messages get successive strings. Once a column's strings
                            // run out, the field keeps its value. The field must accept a string,
                            // or SetValue throws.
                            data = el.CtxList[el.index++];
                            field.SetValue(protocol, data);
                        }
                    }
                }
            }
        }
	}

}
