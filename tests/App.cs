using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Norvetix.Render;
using Xunit;

namespace Norvetix.Tests
{
    /// <summary>
    /// Runs a MainForm as Program.Main does, with Application.Run on its own STA thread; each test
    /// drives it on that thread through Do and Get, and closes it at the end.
    /// </summary>
    public sealed class App : IDisposable
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        readonly Thread _thread;
        public MainForm Form;

        public App()
        {
            var shown = new ManualResetEvent(false);
            _thread = new Thread(() =>
            {
                Form = new MainForm();
                Form.Shown += (sender, e) => shown.Set();
                Application.Run(Form);
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();
            Assert.True(shown.WaitOne(30000), "MainForm did not open");
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
            Pump();
        }

        public T Get<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>Lets the UI thread handle what is queued: paints, timer ticks.</summary>
        public void Pump()
        {
            Form.Invoke((Action)Application.DoEvents);
        }

        public void Dispose()
        {
            Form.Invoke((Action)Form.Close);
            _thread.Join(10000);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Members).Invoke(owner, args);
        }

        public static void Click(object owner, string handler)
        {
            Call(owner, handler, owner, EventArgs.Empty);
        }

        public static Color Pixel(int x, int y)
        {
            return RenderEngine.engine.GetCurrentFrame().bmp.GetPixel(x, y);
        }
    }
}
