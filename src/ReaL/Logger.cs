/*
 * Redirects Console output into a log file that is reopened every hour under a Log folder next to
 * the executable. One static Logger is created with the type. Init opens the first file at once
 * and starts a Timer that calls OnTimer again every hour, and Dispose stops that timer.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace ReaL
{
    public class Logger
    {
        StreamWriter writer = null;
        Timer timer = null;
        static Logger logger = new Logger();
        public Logger()
        {
        }

        public static void Init()
        {
            if (logger == null)
                return;
            logger.OnTimer(null);
            // Due time and period are both 60 * 60 * 1000 = 3,600,000 ms, so after the immediate
            // call above a new file is opened every hour.
            logger.timer = new Timer(new TimerCallback(logger.OnTimer), null, 60 * 60 * 1000, 60 * 60 * 1000);
        }
        public static void Dispose()
        {
            if (logger == null || logger.timer == null)
                return;
            // Only the timer is disposed; the current writer stays open as Console.Out.
            logger.timer.Dispose();
        }
        public void OnTimer(Object stateInfo)
        {
            int pid = Process.GetCurrentProcess().Id;
            DateTime dt = DateTime.Now;
            string strName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName);
            string exeDir = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
            String path = exeDir + "\\Log";
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            path = path + "\\" + strName;
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            path = path + "\\" + dt.Year.ToString("D4") + "-" + dt.Month.ToString("D2") + "-" + dt.Day.ToString("D2");
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            // A process named Game with id 4242 that opens its file at 14:05 writes
            // Game_14-05-4242.xml in Log\Game\ under a yyyy-MM-dd folder for the current day.
            String strFilename = path + "\\" + strName + "_" + dt.Hour.ToString("D2") + "-" + dt.Minute.ToString("D2") + "-" + pid + ".xml";

            StreamWriter oldWriter = null;
            if (writer != null)
                oldWriter = writer;

            writer = File.AppendText(strFilename);
            writer.AutoFlush = true;
            // Console is switched to the new writer before the old one is disposed, so Console
            // never points at a closed writer in between.
            Console.SetOut(writer);
            if (oldWriter != null)
                oldWriter.Dispose();
        }
    }
}
