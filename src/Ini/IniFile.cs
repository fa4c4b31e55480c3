/*
 * Reads and writes key values in a Windows INI file through the kernel32 profile-string functions,
 * using either a given path or one derived from the running executable.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.IO;

namespace Ini
{
    public class IniFile
    {
        public string path;

	    [DllImport("kernel32")]
	    private static extern long WritePrivateProfileString(string section,string key, string val,string filePath);

	    [DllImport("kernel32")]
	    private static extern int GetPrivateProfileString(string section,string key, string def,StringBuilder retVal,int size,string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }
        public IniFile()
        {
            // The default file sits beside the executable: the folder comes from the first
            // command-line argument and the name is the process name plus .ini.
            string exeDir = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
            string iniName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName) + ".ini";
            path = exeDir + "\\" + iniName;
        }

	    public void IniWriteValue(string Section,string Key,string Value)
        {
            // The value is trimmed before it is written, and a null Value throws here.
            IniFile.WritePrivateProfileString(Section,Key,Value.Trim(),this.path);
	    }

	    public string IniReadValue(string Section,string Key)
	    {
	        StringBuilder temp = new StringBuilder(255);
		    // Reads into a 255-character buffer, so longer values come back cut short; a missing
		    // key returns the default passed here, so it reads the same as an empty value.
		    IniFile.GetPrivateProfileString(Section,Key,"",temp, 255, this.path);
		    return temp.ToString().Trim();
	    }
    }

}
