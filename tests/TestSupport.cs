using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UniExpCommon;
using Xunit;

// Forms, ports and the one transceiver are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UniExp.Tests
{
    /// <summary>
    /// Runs UniExpDataTransceiver.exe from the test output folder for the tests of a collection.
    /// </summary>
    public class Transceiver : IDisposable
    {
        private readonly Process Server;
        private readonly ManualResetEvent Listening = new ManualResetEvent(false);

        public Transceiver()
        {
            ProcessStartInfo Info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UniExpDataTransceiver.exe"));
            Info.UseShellExecute = false;
            Info.RedirectStandardOutput = true;
            Server = Process.Start(Info);
            Server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) Listening.Set(); };
            Server.BeginOutputReadLine();
            Assert.True(Listening.WaitOne(20000), "the transceiver did not start");
        }

        public void Dispose()
        {
            Server.Kill();
            Server.WaitForExit();
        }
    }

    [CollectionDefinition("Transceiver")]
    public class TransceiverCollection : ICollectionFixture<Transceiver>
    {
    }

    /// <summary>
    /// A UniExpNetwork endpoint that keeps every message it receives.
    /// </summary>
    public class Listener : IDisposable
    {
        public UniExpNetwork netw = new UniExpNetwork();
        public BlockingCollection<string> Messages = new BlockingCollection<string>();

        public Listener(int Port)
        {
            netw.LocalPort = Port;
            netw.ContentProcessing = Msg => Messages.Add(Msg);
            netw.Start();
        }

        /// <summary>
        /// Registers with the transceiver like a client of the given type.
        /// </summary>
        public void Register(string Type, string InterestedData)
        {
            netw.SendMessage("NewClient#Type:" + Type + ";Name:Test_" + netw.LocalPort + ";IP:127.0.0.1;Port:" + netw.LocalPort + ";InterestedData:" + InterestedData);
            Thread.Sleep(200);
        }

        /// <summary>
        /// Returns the next message that holds Text, skipping others; pumps the test thread's
        /// windows meanwhile. Null when none comes in time.
        /// </summary>
        public string WaitFor(string Text, int TimeoutMs = 10000)
        {
            DateTime End = DateTime.Now.AddMilliseconds(TimeoutMs);
            while (DateTime.Now < End)
            {
                string Msg;
                if (Messages.TryTake(out Msg, 20))
                {
                    if (Msg.Contains(Text))
                        return Msg;
                }
                Application.DoEvents();
            }
            return null;
        }

        public void Dispose()
        {
            netw.SendMessage("RemoveClient#Name:Test_" + netw.LocalPort);
            netw.Stop();
        }
    }

    public static class UI
    {
        /// <summary>
        /// Pumps the test thread's windows until Done holds or the time is up.
        /// </summary>
        public static bool WaitUntil(Func<bool> Done, int TimeoutMs = 10000)
        {
            DateTime End = DateTime.Now.AddMilliseconds(TimeoutMs);
            while (!Done())
            {
                if (DateTime.Now > End)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// When a form whose type name is TypeName opens (on any thread), runs Handler on that
        /// form's thread. Used to answer message boxes and to fill dialogs.
        /// </summary>
        public static void WhenOpen(string TypeName, Action<Form> Handler)
        {
            Thread Watcher = new Thread(() =>
            {
                for (int i = 0; i < 400; i++)
                {
                    Form Found = null;
                    try
                    {
                        Found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == TypeName && f.Visible);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    if (Found != null)
                    {
                        Thread.Sleep(200);
                        Found.BeginInvoke(Handler, Found);
                        return;
                    }
                    Thread.Sleep(50);
                }
            });
            Watcher.IsBackground = true;
            Watcher.Start();
        }

        public static string DataFile(string Name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", Name);
        }
    }
}
