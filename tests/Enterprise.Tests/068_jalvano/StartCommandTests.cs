using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// The program as the README's start command starts it: the two service stand-ins and the
    /// launcher, each its own Mono process from its build folder, on a display of its own (the
    /// tests' windows stay off it). The test is
    /// the user: it types the sign-in into the login form and picks each program from the menus with
    /// xdotool. What the program did is read back from the log events it sends to the REST stand-in's
    /// log service.
    /// </summary>
    public sealed class StartCommandTests : IDisposable
    {
        private const string Rest = "http://127.0.0.1:5080";
        private readonly List<Process> processes = new List<Process>();
        // What the processes print: the REST stand-in prints each request it answers.
        private readonly System.Collections.Concurrent.ConcurrentQueue<string> output = new System.Collections.Concurrent.ConcurrentQueue<string>();
        private readonly string root;
        private static string display;

        public StartCommandTests()
        {
            root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Enterprise.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            var number = Enumerable.Range(90, 100).First(n => !File.Exists($"/tmp/.X{n}-lock"));
            display = ":" + number;
            Run("Xvfb", display + " -screen 0 1280x1024x24 -nolisten tcp", null);
            for (var i = 0; i < 50 && !File.Exists($"/tmp/.X11-unix/X{number}"); i++) Thread.Sleep(100);
        }

        private Process Start(string folder, string arguments, string zones = null) => Run("mono", arguments, Path.Combine(root, folder, "bin", "Debug", "net48"), zones);

        private Process Run(string file, string arguments, string folder, string zones = null)
        {
            var info = new ProcessStartInfo(file, arguments)
            {
                WorkingDirectory = folder ?? root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["DISPLAY"] = display;
            if (zones != null)
                info.EnvironmentVariables["TZDIR"] = zones;
            var process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) output.Enqueue(e.Data); };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            processes.Add(process);
            return process;
        }

        private static string Xdotool(string arguments)
        {
            // At most two minutes: a window that never comes fails the test instead of stopping it.
            var info = new ProcessStartInfo("timeout", "120 xdotool " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["DISPLAY"] = display;
            var process = Process.Start(info);
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Trim();
        }

        private static JsonArray LogEvents()
        {
            using (var client = new HttpClient())
            {
                try { return (JsonArray)JsonNode.Parse(client.GetStringAsync(Rest + "/log/api/log").Result)["data"]; }
                catch (AggregateException) { return new JsonArray(); }
            }
        }

        /// <summary>Waits for the program to log an event that the condition accepts.</summary>
        private static JsonNode WaitForLog(Func<JsonNode, bool> condition, int seconds = 90)
        {
            for (var waited = 0; waited < seconds * 2; waited++)
            {
                var found = LogEvents().FirstOrDefault(condition);
                if (found != null) return found;
                Thread.Sleep(500);
            }
            return null;
        }

        [Fact]
        public void The_program_signs_in_shows_the_menus_of_the_stand_in_and_opens_each_of_their_programs()
        {
            Start("stubs/Services", "Services.exe --port 5080 --seed data/StartSeed.json");
            Start("stubs/OrderService", "OrderService.exe --port 5081");
            Thread.Sleep(3000);
            // The Danish zone under its Windows name, as the README's start gives it.
            var launcher = Start("068_jalvano", "jalvano.exe 1 " + Rest + "/identity " + Rest + "/update", InvoiceAndMobileScreenTests.DanishZones());

            var login = Xdotool("search --sync --name ^Login$").Split('\n').First();
            Thread.Sleep(2000);
            Xdotool("windowfocus --sync " + login);
            Xdotool("type anna");
            Xdotool("key Tab");
            Xdotool("type secret");
            Xdotool("key Return");
            Assert.NotNull(WaitForLog(e => ((string)e["MessageTemplate"]).Contains("RadMain_Load done")));

            // The menus and their programs as the stand-in lists them (in the order the window adds them).
            var data = new DataSet();
            data.ReadXml(Path.Combine(root, "stubs/OrderService/data/StartData.xml"));
            var menus = data.Tables["jalvoTraMenus"].Rows.Cast<DataRow>().Select(m => (int)m["ID"]).ToList();
            var programs = data.Tables["jalvoTra"].Rows.Cast<DataRow>().Where(p => !p.IsNull("MenuPosition")).ToList();

            // The menu bar lies under the ribbon: its first menu is opened with the mouse, the others
            // are reached with the arrow keys, as a user may.
            var ribbon = Xdotool("search --sync --name ^jalvoTra$").Split('\n').First();
            var geometry = Xdotool("getwindowgeometry --shell " + ribbon).Split('\n')
                .Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
            foreach (var program in programs)
            {
                var menu = menus.IndexOf((int)program["MenuID"]);
                var position = programs.Where(p => (int)p["MenuID"] == (int)program["MenuID"]).ToList().IndexOf(program);
                Xdotool($"mousemove {geometry["X"] + 20} {geometry["Y"] + geometry["HEIGHT"] + 12} click 1");
                // A menu reached with the arrow keys opens with its first program chosen.
                var keys = Enumerable.Repeat("Right", menu).Concat(Enumerable.Repeat("Down", menu == 0 ? position + 1 : position)).Concat(new[] { "Return" });
                var requests = output.Count;
                foreach (var key in keys)
                {
                    Thread.Sleep(500);
                    Xdotool("key " + key);
                }

                var opened = WaitForLog(e => (string)e["MessageTemplate"] == "Opening {programName} with programId {programId} with {methodName} took {differenceMS} ms."
                                             && (int)e["Properties"]["programId"] == (int)program["ID"], 60);
                Assert.True(opened != null, program["MenuName"] + " did not open");
                // Its tab shows, and no error window does.
                Assert.NotEmpty(Xdotool($"search --onlyvisible --name \"^{program["MenuName"]}$\""));
                Assert.Empty(Xdotool("search --onlyvisible --name ^Error$"));
                // A WPF program's view model, made from the container by its host, loads its data
                // from the REST stand-in (its view can't be shown under Mono).
                var form = Type.GetType(program["FormName"] + ", jalvoTra");
                if (form != null && typeof(jalvoTra.mdiChild).IsAssignableFrom(form) && form.BaseType.IsGenericType && form.BaseType.GetGenericTypeDefinition() == typeof(jalvoTra.WpfForm<>))
                    Assert.Contains(output.Skip(requests), line => line.StartsWith("GET /"));
            }
            // After the programs that name the Windows zone, the WPF hosts and the statistics screen, the program still runs.
            Assert.False(launcher.HasExited);
        }

        public void Dispose()
        {
            foreach (var process in Enumerable.Reverse(processes))
            {
                try { process.Kill(); } catch (InvalidOperationException) { }
                process.Dispose();
            }
        }
    }
}
