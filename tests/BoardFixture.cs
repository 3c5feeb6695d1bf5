/*
 * Starts the stub board for the Board test collection. A socat pseudo-terminal pair links two
 * paths in a fresh temp folder, the board program runs under mono on one end, and tests open the
 * other end through Port. xUnit creates one BoardFixture for the collection and disposes it
 * afterwards, killing the board process before the pair.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

/// <summary>
/// A socat pseudo-terminal pair: the host end is Port, the other end is BoardEnd, where the
/// board stand-in runs (or a test writes raw stream text itself).
/// </summary>
public sealed class PtyPair : IDisposable
{
    Process socat;
    public string Port;
    public string BoardEnd;

    public PtyPair()
    {
        string dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Port = Path.Combine(dir, "host");
        BoardEnd = Path.Combine(dir, "board");
        // Both ends are raw with echo off, so bytes pass unchanged and nothing written comes back
        // to its sender.
        socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + BoardEnd + " pty,raw,echo=0,link=" + Port) { UseShellExecute = false });
        // Waits up to 100 checks of 50 ms, five seconds in all, for socat to create both links.
        for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(BoardEnd)); i++)
        {
            Thread.Sleep(50);
        }
    }

    public void Dispose()
    {
        socat.Kill();
    }
}

public sealed class BoardFixture : IDisposable
{
    public PtyPair Pty = new PtyPair();
    Process board;

    public BoardFixture()
    {
        board = Process.Start(new ProcessStartInfo("mono", Path.Combine(Root, "stubs/Board/bin/Debug/net48/Board.exe") + " " + Pty.BoardEnd + " 75 0.5") { UseShellExecute = false });
        // The one-second pause gives the board program time to open its end before a test
        // connects.
        Thread.Sleep(1000);
    }

    public string Port { get { return Pty.Port; } }

    public static string Root
    {
        get
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }

    public void Dispose()
    {
        board.Kill();
        Pty.Dispose();
    }
}

[CollectionDefinition("Board")]
public class BoardCollection : ICollectionFixture<BoardFixture> { }
