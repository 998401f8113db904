using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using TelsaRia.Class.TalveRa.FuelLevelSensor;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TelsaRia.Tests
{
    /// <summary>
    /// A socat pty pair: the program's end linked as Port, with the sensor stand-in on the other
    /// end, or nothing answering there. Both run in Folder.
    /// </summary>
    sealed class TestLine : IDisposable
    {
        public const string Port = "/dev/ttyUSB7";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "fls-tests-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> processes = new List<Process>();

        public TestLine(bool sensor, params string[] sensorArgs)
        {
            Directory.CreateDirectory(Folder);
            string sensorEnd = Path.Combine(Folder, "sensor");
            Start("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + sensorEnd);
            Ui.Wait(() => File.Exists(Port) && File.Exists(sensorEnd));
            if (!sensor)
                return;
            Start("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SensorStandIn.exe") + " --port " + sensorEnd + " " + string.Join(" ", sensorArgs));
            Ui.Wait(() => !Request(p => p.Read_Address()).CRC8IsError());
        }

        /// <summary>
        /// One request on a port of its own, opened and closed around it.
        /// </summary>
        public static SerialPortProtocol.ReceiveMessageData Request(Func<SerialPortProtocol, SerialPortProtocol.ReceiveMessageData> request)
        {
            SerialPortProtocol protocol = new SerialPortProtocol(false, 150);
            Assert.True(protocol.Open(Port, 9600));
            try
            {
                return request(protocol);
            }
            finally
            {
                protocol.Close();
            }
        }

        private void Start(string file, string arguments)
        {
            processes.Add(Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = Folder }));
        }

        public void Dispose()
        {
            // The stand-in first: it fails once socat has gone.
            foreach (Process process in Enumerable.Reverse(processes))
            {
                process.Kill();
                process.WaitForExit();
            }
            File.Delete(Port);
            Directory.Delete(Folder, true);
        }
    }

    static class Ui
    {
        /// <summary>
        /// Runs the body on a UI thread of its own. A timer there closes each message box that the
        /// program shows and keeps its text; all forms are closed at the end.
        /// </summary>
        public static void Run(Action<List<string>> body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                List<string> messages = new List<string>();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        messages.Add(Field<string>(form, "msgbox_text"));
                        form.Close();
                    }
                };
                timer.Start();
                try
                {
                    body(messages);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                // The login page goes last: closing another page starts it again.
                foreach (Form form in Application.OpenForms.Cast<Form>().OrderBy(f => f is LoginPage).ToList())
                    form.Close();
                Pump(() => Application.OpenForms.Count == 0, 5000);
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Handles the UI thread's messages until the condition holds; false if it did not in time.
        /// </summary>
        public static bool Pump(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Wait(Func<bool> condition)
        {
            Assert.True(Pump(condition), "timed out");
        }

        public static T Field<T>(object target, string name)
        {
            return (T)FieldInfo(target, name).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            FieldInfo(target, name).SetValue(target, value);
        }

        public static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static FieldInfo FieldInfo(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>
        /// A login page shown with the test line selected.
        /// </summary>
        public static LoginPage ShowLoginPage()
        {
            LoginPage login = new LoginPage();
            login.Show();
            Field<ComboBox>(login, "comBoxComPort").SelectedItem = TestLine.Port;
            return login;
        }
    }
}
