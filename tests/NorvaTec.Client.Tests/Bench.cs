/*
 * The bench the tests run the client against: two virtual serial cables (socat pty pairs, listed
 * by SerialPort.GetPortNames as /dev/ttyUSB9 and /dev/ttyUSB8), the scale stand-in from stubs/ on
 * the first, and a scripted scale line (Peer) on the second for replies no sound scale gives. The
 * client finds its port as a user's does, through the `port` setting.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace NorvaTec.Client.Tests
{
    [CollectionDefinition("bench")]
    public class BenchCollection : ICollectionFixture<Bench> { }

    public sealed class Bench : IDisposable
    {
        public const string SimPort = "/dev/ttyUSB9";
        public const string PeerPort = "/dev/ttyUSB8";
        public const string PeerEnd = "/tmp/norvatec-test-peer";
        private const string SimEnd = "/tmp/norvatec-test-scale";

        public static readonly string Root = FindRoot();
        private Process simCable;
        private readonly Process peerCable;
        private Process sim;
        private Peer peer;

        public Bench()
        {
            simCable = Cable(SimPort, SimEnd);
            peerCable = Cable(PeerPort, PeerEnd);
        }

        private static string FindRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
            return dir.FullName;
        }

        private static Process Cable(string port, string end)
        {
            Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + end) { UseShellExecute = false });
            for (int i = 0; i < 50 && !File.Exists(port); i++) Thread.Sleep(100);
            return socat;
        }

        // A scale stand-in just powered up with this load, at the port the client has saved.
        public void Scale(string load, string options = "")
        {
            StopScale();
            string exe = Path.Combine(Root, "stubs", "ScaleSim", "bin", "Debug", "net48", "ScaleSim.exe");
            sim = Process.Start(new ProcessStartInfo("mono", exe + " " + SimEnd + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true
            });
            sim.BeginErrorReadLine();
            Load(load);
            AppSettings.Write("port", SimPort);
        }

        // A line typed into the scale stand-in's console: "2.5", "2.5 u" or "ol".
        public void Load(string text)
        {
            sim.StandardInput.WriteLine(text);
            sim.StandardInput.Flush();
        }

        // The scripted line, set back to a stable 1 kg with no replies, at the client's saved port.
        public Peer UsePeer()
        {
            if (peer == null) peer = new Peer();
            peer.Frame = Peer.Checksummed("ST,GS,+1.000,kg,-");
            peer.Replies.Clear();
            lock (peer.Received) peer.Received.Clear();
            AppSettings.Write("port", PeerPort);
            return peer;
        }

        public void Unplug()
        {
            Stop(simCable);
            for (int i = 0; i < 50 && File.Exists(SimPort); i++) Thread.Sleep(100);
        }

        public void Plug()
        {
            simCable = Cable(SimPort, SimEnd);
        }

        private void StopScale()
        {
            if (sim != null) Stop(sim);
            sim = null;
        }

        private static void Stop(Process process)
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }

        public void Dispose()
        {
            StopScale();
            if (peer != null) peer.Dispose();
            Stop(simCable);
            Stop(peerCable);
        }
    }

    // A scale line scripted by a test: from ALOHA to BYE it streams Frame (if any) ten times a
    // second, it answers a command with the reply set for the start of that command, and it keeps
    // the commands it received.
    public sealed class Peer : IDisposable
    {
        public volatile string Frame;
        public readonly ConcurrentDictionary<string, string> Replies = new ConcurrentDictionary<string, string>();
        public readonly List<string> Received = new List<string>();
        private readonly FileStream input;
        private readonly StreamWriter output;
        private volatile bool streaming;
        private volatile bool open = true;

        public Peer()
        {
            input = new FileStream(Bench.PeerEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            output = new StreamWriter(new FileStream(Bench.PeerEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1), Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
            new Thread(Read) { IsBackground = true }.Start();
            new Thread(Stream) { IsBackground = true }.Start();
        }

        public static string Checksummed(string body)
        {
            return body + "*" + body.Aggregate(0, (x, ch) => x ^ ch).ToString("X2");
        }

        private void Read()
        {
            StreamReader reader = new StreamReader(input, Encoding.ASCII);
            try
            {
                string line;
                while (open && (line = reader.ReadLine()) != null)
                {
                    lock (Received) Received.Add(line);
                    if (line == "ALOHA") streaming = true;
                    if (line == "BYE") streaming = false;
                    string reply = Replies.Where(r => line.StartsWith(r.Key)).Select(r => r.Value).FirstOrDefault();
                    if (reply != null) Send(reply);
                }
            }
            catch (IOException) { }
        }

        private void Stream()
        {
            while (open)
            {
                string frame = Frame;
                if (streaming && frame != null) Send(frame);
                Thread.Sleep(100);
            }
        }

        public void Send(string line)
        {
            lock (output)
            {
                try { output.WriteLine(line); }
                catch (IOException) { }
            }
        }

        public void Dispose()
        {
            open = false;
            output.Dispose();
            input.Dispose();
        }
    }
}
