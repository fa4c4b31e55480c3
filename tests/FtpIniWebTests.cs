/*
 * Checks FTPUtility against a pyftpdlib server, IniFile against a file on disk, and
 * Utility.WebFileExists against Python's http.server, all run for real on 127.0.0.1. LocalServer
 * starts python3 with the given arguments, putting its own fresh temporary Root in place of
 * {root}, and returns only once the port accepts a TCP connection. One FtpServer on port 21 is
 * shared by every test in FtpIniWebTests, so each test works in its own folder, d1 to d4, and each
 * test instance gets its own local directory, deleted in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CandyLib;
using Ini;
using Xunit;

// A real server from the system's Python packages (pyftpdlib, http.server), started on 127.0.0.1.
public class LocalServer : IDisposable
{
    public readonly string Root = Directory.CreateTempSubdirectory().FullName;
    readonly Process m_Process;

    public LocalServer(int port, params string[] args)
    {
        // Both output streams are redirected and read asynchronously, so server output cannot fill
        // a pipe and stall the server.
        var psi = new ProcessStartInfo("/usr/bin/python3") { RedirectStandardError = true, RedirectStandardOutput = true };
        foreach (string a in args)
            psi.ArgumentList.Add(a.Replace("{root}", Root));
        m_Process = Process.Start(psi);
        m_Process.BeginErrorReadLine();
        m_Process.BeginOutputReadLine();
        // Polls every 100 ms: throws InvalidOperationException once python3 has exited or 15 s
        // have passed, and returns on the first connection the port accepts.
        for (var sw = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (m_Process.HasExited || sw.Elapsed > TimeSpan.FromSeconds(15))
                throw new InvalidOperationException("server did not start: python3 " + string.Join(" ", args));
            try { using (new TcpClient("127.0.0.1", port)) return; } catch (SocketException) { }
        }
    }

    public static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port; the listener stops at once so a server
        // can bind it.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public void Dispose()
    {
        m_Process.Kill();
        m_Process.WaitForExit();
        Directory.Delete(Root, true);
    }
}

public sealed class FtpServer : LocalServer
{
    // pyftpdlib as its command line runs it (-u user -P pass -w), without the 3 s pause after a failed login.
    public FtpServer() : this(21) { }

    /// <summary>
    /// The port goes both into the script and into the readiness check; FtpUsesTheGivenPort uses
    /// this constructor for a second server.
    /// </summary>
    internal FtpServer(int port) : base(port, "-c",
        "from pyftpdlib import authorizers, handlers, servers\n" +
        "a = authorizers.DummyAuthorizer(); a.add_user('user', 'pass', r'{root}', perm='elradfmwMT')\n" +
        "handlers.FTPHandler.authorizer = a; handlers.FTPHandler.auth_failed_timeout = 0\n" +
        "servers.FTPServer(('127.0.0.1', " + port + "), handlers.FTPHandler).serve_forever()") { }
}

public class FtpIniWebTests : IClassFixture<FtpServer>, IDisposable
{
    readonly string m_Root;
    readonly string m_Local = Directory.CreateTempSubdirectory().FullName;
    public FtpIniWebTests(FtpServer ftp) { m_Root = ftp.Root; }
    public void Dispose() { Directory.Delete(m_Local, true); }

    string LocalFile(string name, string text)
    {
        string path = Path.Combine(m_Local, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void FtpUploadsListsDownloadsRenamesAndDeletes()
    {
        var ftp = new FTPUtility("127.0.0.1", "user", "pass", "21");
        // 5000 x's plus "end" make 5003 characters, enough to arrive in more than one piece and to
        // show as the size in the detail line.
        string body = new string('x', 5000) + "end";
        ftp.MakeDir("d1");
        Assert.True(Directory.Exists(Path.Combine(m_Root, "d1")));
        Assert.True(ftp.Upload("d1", LocalFile("a.txt", body)));
        Assert.Equal(body, File.ReadAllText(Path.Combine(m_Root, "d1", "a.txt")));

        Assert.Equal(new[] { "a.txt" }, ftp.GetFileList("d1"));
        var details = ftp.GetFilesDetailList("d1");
        Assert.Single(details);
        Assert.EndsWith(" a.txt", details[0]);
        Assert.Contains(" 5003 ", details[0]);
        var dt = DateTime.MinValue;
        // dt is filled by reference with the file's time, expected between one second before its
        // write time on disk and one second after now.
        Assert.True(ftp.GetFilesInfo("d1/a.txt", ref dt));
        Assert.InRange(dt, File.GetLastWriteTime(Path.Combine(m_Root, "d1", "a.txt")).AddSeconds(-1), DateTime.Now.AddSeconds(1));

        // total starts at long.MinValue so an event that never fires cannot pass as -1.
        long total = long.MinValue, received = 0; int pieces = 0;
        ftp.ftpDNTotalSizeEvt += size => total = size;
        ftp.ftpDNRcvSizeEvt += size => { received += size; pieces++; };
        string local = Path.Combine(m_Local, "sub", "b.txt");
        Assert.True(ftp.Download(local, "d1/a.txt"));
        Assert.Equal(body, File.ReadAllText(local));
        Assert.Equal(-1, total); // pyftpdlib's 150 reply names no size, so the response's ContentLength is -1
        Assert.Equal(5003, received);
        Assert.True(pieces > 1);

        // Rename takes a bare new name and keeps the folder: d1/a.txt becomes d1/c.txt.
        Assert.True(ftp.Rename("d1/a.txt", "c.txt"));
        Assert.Equal(new[] { "c.txt" }, ftp.GetFileList("d1"));
        Assert.True(ftp.DeleteFTP("d1/c.txt"));
        Assert.Empty(Directory.GetFiles(Path.Combine(m_Root, "d1")));
    }

    [Fact]
    public void FtpWithWrongPasswordFailsAndChangesNothing()
    {
        Directory.CreateDirectory(Path.Combine(m_Root, "d2"));
        File.WriteAllText(Path.Combine(m_Root, "d2", "keep.txt"), "keep");
        var ftp = new FTPUtility("127.0.0.1", "user", "wrong", "21");
        var dt = DateTime.MinValue;
        bool evt = false;
        ftp.ftpDNTotalSizeEvt += size => evt = true;

        // With the wrong password the bool methods return false, the list methods return null, the
        // size event never fires and d2 still holds only keep.txt.
        Assert.False(ftp.Upload("d2", LocalFile("up.txt", "up")));
        Assert.False(ftp.Download(Path.Combine(m_Local, "x.txt"), "d2/keep.txt"));
        Assert.False(evt);
        Assert.Null(ftp.GetFileList("d2"));
        Assert.Null(ftp.GetFilesDetailList("d2"));
        Assert.False(ftp.GetFilesInfo("d2/keep.txt", ref dt));
        Assert.False(ftp.Rename("d2/keep.txt", "moved.txt"));
        Assert.False(ftp.MakeDir("d2/new"));
        Assert.False(ftp.DeleteFTP("d2/keep.txt"));
        Assert.Equal(new[] { Path.Combine(m_Root, "d2", "keep.txt") }, Directory.GetFileSystemEntries(Path.Combine(m_Root, "d2")));
    }

    [Fact]
    public void FtpMissingFilesAndEmptyFolder()
    {
        var ftp = new FTPUtility("127.0.0.1", "user", "pass", "21");
        var dt = DateTime.MinValue;
        Assert.True(ftp.MakeDir("d3"));
        // An empty folder gives empty lists, unlike the null lists of a failed login.
        Assert.Empty(ftp.GetFileList("d3"));
        Assert.Empty(ftp.GetFilesDetailList("d3"));
        Assert.False(ftp.GetFilesInfo("d3/none.txt", ref dt));
        Assert.False(ftp.Rename("d3/none.txt", "x.txt"));
        Assert.False(ftp.DeleteFTP("d3/none.txt"));
        // A failed download or upload keeps the local file and lets it go.
        string local = LocalFile("x.txt", "keep");
        Assert.False(ftp.Download(local, "d3/none.txt"));
        Assert.Equal("keep", File.ReadAllText(local));
        string up = LocalFile("up.txt", "up");
        Assert.False(ftp.Upload("nofolder", up));
        TableTests.Unlocked(up);
        File.WriteAllText(Path.Combine(m_Root, "d3", "big.txt"), new string('x', 100000));
        // A handler that throws during the 100000-byte download makes Download return false
        // instead of passing the exception on.
        ftp.ftpDNRcvSizeEvt += size => throw new IOException("stop");
        Assert.False(ftp.Download(local, "d3/big.txt"));
        TableTests.Unlocked(local);
    }

    [Fact]
    public void FtpUsesTheGivenPort()
    {
        int port = LocalServer.FreePort();
        using (var other = new FtpServer(port))
        {
            // The port goes in as a string, and each call must reach the second server, whose Root
            // is checked directly.
            var ftp = new FTPUtility("127.0.0.1", "user", "pass", port.ToString());
            var dt = DateTime.MinValue;
            Assert.True(ftp.MakeDir("d4"));
            File.WriteAllText(Path.Combine(other.Root, "d4", "a.txt"), "a");
            Assert.Equal(new[] { "a.txt" }, ftp.GetFileList("d4"));
            Assert.Single(ftp.GetFilesDetailList("d4"));
            Assert.True(ftp.GetFilesInfo("d4/a.txt", ref dt));
            Assert.True(ftp.Download(Path.Combine(m_Local, "a.txt"), "d4/a.txt"));
            Assert.Equal("a", File.ReadAllText(Path.Combine(m_Local, "a.txt")));
            Assert.True(ftp.Rename("d4/a.txt", "b.txt"));
            Assert.True(ftp.DeleteFTP("d4/b.txt"));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(other.Root, "d4")));
        }
    }

    [Fact]
    public void IniWritesAndReadsBack()
    {
        var ini = new IniFile();
        // The default path is emptied first so the reads below see only what this test writes.
        File.Delete(ini.path);
        try
        {
            ini.IniWriteValue("Sound", "BGM", " on ");
            ini.IniWriteValue("Sound", "SFX", "off");
            // " on " reads back trimmed; rewriting a key replaces it and leaves SFX alone, and a
            // missing key or section reads as an empty string.
            Assert.Equal("on", ini.IniReadValue("Sound", "BGM"));
            ini.IniWriteValue("Sound", "BGM", "muted");
            Assert.Equal("muted", ini.IniReadValue("Sound", "BGM"));
            Assert.Equal("off", ini.IniReadValue("Sound", "SFX"));
            Assert.Equal("", ini.IniReadValue("Sound", "Voice"));
            Assert.Equal("", ini.IniReadValue("Game", "BGM"));
        }
        finally
        {
            File.Delete(ini.path);
        }
        // Once the file is gone, a new IniFile on the same path reads an empty string too.
        Assert.Equal("", new IniFile(ini.path).IniReadValue("Sound", "BGM"));
    }

    [Fact]
    public void WebFileExistsAsksTheServer()
    {
        int port = LocalServer.FreePort();
        using (var web = new LocalServer(port, "-m", "http.server", port.ToString(), "--bind", "127.0.0.1", "--directory", "{root}"))
        {
            File.WriteAllText(Path.Combine(web.Root, "a.txt"), "content");
            File.WriteAllText(Path.Combine(web.Root, "empty.txt"), "");
            string url = "http://127.0.0.1:" + port + "/";
            Assert.True(GameCore.Utility.WebFileExists(url + "a.txt"));
            Assert.False(GameCore.Utility.WebFileExists(url + "missing.txt"));
            // An empty file counts as not existing, like a missing one.
            Assert.False(GameCore.Utility.WebFileExists(url + "empty.txt"));
        }
        // A free port with no server behind it gives false rather than an exception.
        Assert.False(GameCore.Utility.WebFileExists("http://127.0.0.1:" + LocalServer.FreePort() + "/a.txt"));
    }
}
