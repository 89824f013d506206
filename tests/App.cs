using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Norvetix.Controls;
using Norvetix.Render;
using Xunit;

namespace Norvetix.Tests
{
    /// <summary>
    /// Runs a MainForm as Program.Main does, with Application.Run on its own STA thread; each test
    /// drives it on that thread through Do, and closes it at the end.
    /// </summary>
    public sealed class App : IDisposable
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        readonly Thread _thread;
        Exception _error;
        public MainForm Form;

        public App()
        {
            var shown = new ManualResetEvent(false);
            _thread = new Thread(() =>
            {
                // An exception on the UI thread fails the test instead of opening a dialog.
                Application.ThreadException += (sender, e) => _error = e.Exception;
                try
                {
                    Form = new MainForm();
                    Form.Shown += (sender, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception e)
                {
                    _error = e;
                }
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();
            Assert.True(shown.WaitOne(30000), "MainForm did not open");
        }

        /// <summary>Runs the action on the UI thread, then lets that thread handle what it queued.</summary>
        public void Do(Action action)
        {
            Invoke(action);
            Invoke((Action)Application.DoEvents);
        }

        void Invoke(Delegate action)
        {
            IAsyncResult result = Form.BeginInvoke(action);
            while (!result.AsyncWaitHandle.WaitOne(100) && _thread.IsAlive)
            {
            }
            if (_error != null)
                throw new Exception("UI thread failed", _error);
            Form.EndInvoke(result);
        }

        public void Dispose()
        {
            Form.BeginInvoke((Action)Form.Close);
            _thread.Join(10000);
        }

        public ToolsForm Tools
        {
            get { return Field<ToolsForm>(Form, "_toolsForm"); }
        }

        public PlateForm Plate
        {
            get { return Field<PlateForm>(Form, "_plateForm"); }
        }

        public Control.ControlCollection Sources
        {
            get { return Field<FlowLayoutPanel>(Tools, "flowLayoutPanel").Controls; }
        }

        /// <summary>Presses Add Object and returns the new source panel.</summary>
        public RenderObjectControl AddSource()
        {
            Field<Button>(Tools, "buttonAdd").PerformClick();
            return (RenderObjectControl)Sources[Sources.Count - 1];
        }

        /// <summary>Gamma 1 leaves the frames' values as the engine computed them.</summary>
        public void SetGamma(decimal gamma)
        {
            Field<NumericUpDown>(Form, "numericUpDownGamma").Value = gamma;
        }

        public static void SetCoords(RenderObjectControl source, int x, int y)
        {
            Field<NumericUpDown>(source, "numericUpDownX").Value = x;
            Field<NumericUpDown>(source, "numericUpDownY").Value = y;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Members).Invoke(owner, args);
        }

        /// <summary>
        /// A pixel of the frame that the plate shows: the plate has drawn it once it carries the
        /// plate's gamma.
        /// </summary>
        public Color Pixel(int x, int y)
        {
            var frame = RenderEngine.engine.GetCurrentFrame();
            Assert.Equal(Plate.Gamma, frame.Gamma);
            return frame.bmp.GetPixel(x, y);
        }
    }
}
