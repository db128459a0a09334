using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DaldaDor.Tests
{
    /// <summary>
    /// Runs each test on the one UI thread, with the Windows Forms synchronization context that
    /// Application.Run would install, and closes every message box while recording its text.
    /// </summary>
    internal sealed class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public readonly List<string> Messages = new List<string>();
        /// <summary>Called with every other modal dialog that opens, such as the folder picker.</summary>
        public Action<Form> OnDialog;
        private readonly HashSet<Form> seen = new HashSet<Form>();

        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// One UI thread serves every test: Mono's WindowsFormsSynchronizationContext posts to the
        /// thread that first created it.
        /// </summary>
        static Ui()
        {
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(context = new Context());
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Hands on to Windows Forms' context and records what a posted callback throws, such as
        /// an exception leaving an async void handler, as Application.ThreadException would see it.
        /// </summary>
        private sealed class Context : SynchronizationContext
        {
            private readonly SynchronizationContext forms = new WindowsFormsSynchronizationContext();

            public override void Post(SendOrPostCallback callback, object state)
            {
                forms.Post(s =>
                {
                    try { callback(s); }
                    catch (Exception ex) { current?.Errors.Add(ex); }
                }, state);
            }

            public override void Send(SendOrPostCallback callback, object state)
            {
                forms.Send(callback, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        private static Context context;
        private static Ui current;
        public readonly List<Exception> Errors = new List<Exception>();

        public static void Run(Action<Ui> body)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    var ui = current = new Ui();
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => ui.CloseDialogs();
                    timer.Start();
                    try { body(ui); }
                    catch (Exception ex) { error = ex; }
                    finally
                    {
                        timer.Dispose();
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                            form.Dispose();
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void CloseDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!form.Modal || !seen.Add(form))
                    continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(Get<string>(form, "msgbox_text"));
                    form.DialogResult = DialogResult.OK;
                }
                else
                {
                    OnDialog?.Invoke(form);
                }
            }
        }

        /// <summary>Creates Form1 as Program.Main does, pointed at the given link list, and shows it.</summary>
        public Form1 ShowForm(string linkUrl)
        {
            var form = new Form1();
            Set(form, "linkUrl", linkUrl);
            // Mono puts its own context in place whenever a form is made or shown.
            SynchronizationContext.SetSynchronizationContext(context);
            form.Show();
            SynchronizationContext.SetSynchronizationContext(context);
            Application.DoEvents();
            return form;
        }

        public void Pump(Func<bool> done, int seconds = 60)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException("Messages: " + string.Join(" | ", Messages));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Await(System.Threading.Tasks.Task task)
        {
            Pump(() => task.IsCompleted);
            task.GetAwaiter().GetResult();
        }

        /// <summary>Reads a field of owner, or a static field of Form1 when owner is null.</summary>
        public static T Get<T>(object owner, string name)
        {
            return (T)FindField(owner?.GetType() ?? typeof(Form1), name).GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            FindField(owner.GetType(), name).SetValue(owner, value);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Calls a private method of Form1 (an instance one on owner, or a static one).</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            return typeof(Form1).GetMethod(name, Any).Invoke(owner, args);
        }

        /// <summary>Raises a control's own event, such as OnClick or OnMouseEnter.</summary>
        public static void Raise(Control control, string onEvent)
        {
            typeof(Control).GetMethod(onEvent, Any, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
        }
    }

    /// <summary>A link list served from a local HttpListener on 127.0.0.1, with a small PNG at /sponsor.png.</summary>
    internal sealed class LinkList : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Root;

        public LinkList(params string[] lines)
        {
            Root = "http://127.0.0.1:" + FreePort() + "/";
            byte[] png;
            using (var bitmap = new System.Drawing.Bitmap(3, 5))
            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                png = ms.ToArray();
            }
            byte[] text = Encoding.UTF8.GetBytes(string.Join("\n", lines.Select(l => l.Replace("{root}", Root))) + "\n");
            listener.Prefixes.Add(Root);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch { return; }
                    byte[] body = context.Request.Url.AbsolutePath == "/sponsor.png" ? png : text;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public string Url => Root + "links.txt";

        public static int FreePort()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return port;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>A stand-in game install made by stubs/make_game.py in a temporary folder.</summary>
    internal sealed class Game : IDisposable
    {
        public const string Bundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle";
        public const string Entry = "CAB-1116cdd59321d78a840f0c8e413e96d5";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "oyun-" + Guid.NewGuid().ToString("N"));

        public Game()
        {
            var python = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot(), "stubs", "make_game.py") + "\" \"" + Dir + "\"") { UseShellExecute = false });
            python.WaitForExit();
            Assert.Equal(0, python.ExitCode);
        }

        public string Aa => Path.Combine(Dir, "FHUOR2_Data", "StreamingAssets", "aa");
        public string BundlePath => Path.Combine(Aa, "StandaloneWindows64", Bundle);

        /// <summary>The assets of an entry (the CAB one unless named) in the scripts bundle, keyed by path ID.</summary>
        public Dictionary<long, Newtonsoft.Json.Linq.JObject> BundleAssets(string entry = Entry)
        {
            using (var zip = new System.IO.Compression.ZipArchive(File.OpenRead(BundlePath)))
            using (var reader = new StreamReader(zip.GetEntry(entry).Open()))
                return Newtonsoft.Json.Linq.JObject.Parse(reader.ReadToEnd())["Assets"]
                    .Cast<Newtonsoft.Json.Linq.JObject>().ToDictionary(a => (long)a["PathId"]);
        }

        public static string RepoRoot([CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }
    }
}
