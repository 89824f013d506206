/*
 * Hosts two child forms, a tools form and a plate form, inside an MDI window and drives the static
 * RenderEngine shared with them. A WinForms timer advances frames either one at a time with a
 * plate repaint, or, while frame-rate testing, in batches of 20000 with no repaint. The size
 * selector, gamma and frame-rate controls push their values into the engine, the plate and the
 * timer. Projects are stored as two consecutive BinaryFormatter objects, settings first and then
 * the render list, and are read back in that same order through a binder that limits which types
 * may load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Norvetix.Controls;
using Norvetix.Models;
using Norvetix.Render;


namespace Norvetix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Form-level values written first into a project file; Gamma is a decimal so it
        /// round-trips NumericUpDown.Value without conversion.
        /// </summary>
        [Serializable()]
        class GlobalSettings
        {
            public int width;
            public int height;
            public int cycle;
            public decimal Gamma;
        }

        // restricts project files to the program's own types and plain data
        sealed class ProjectBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the assembly-qualified name without throwing and turns an unknown or
            /// refused type into a SerializationException, which LoadProjectFromFile catches and
            /// reports in a message box.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed in project file: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by element type and delegates are refused. Every generic argument
            /// must pass, but passing does not return true: the generic type itself still goes
            /// through the assembly check below. So List&lt;RenderObjectBase&gt; is allowed because
            /// its argument comes from this assembly and List lives in System.Collections.Generic,
            /// while a dictionary holding a delegate type is refused.
            /// </summary>
            static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (typeof(Delegate).IsAssignableFrom(type))
                    return false;
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                            return false;
                    }
                }
                Assembly assembly = type.Assembly;
                // Every type from this program's assembly or the drawing assembly is accepted as a
                // whole.
                if (assembly == typeof(MainForm).Assembly || assembly == typeof(Color).Assembly)
                    return true;
                // From the core and collections assemblies only plain data passes: primitives,
                // enums, string, decimal, DateTime and types in System.Collections.Generic.
                if (assembly == typeof(object).Assembly || assembly == typeof(LinkedList<>).Assembly)
                    return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                        || type == typeof(DateTime) || type.Namespace == "System.Collections.Generic";
                // Types from any other assembly are refused.
                return false;
            }
        }

        /// <summary>
        /// Both child forms are created in MainForm_Load and are null before it, which is why
        /// several handlers check them.
        /// </summary>
        ToolsForm _toolsForm;
        PlateForm _plateForm;

        // video rendering
        System.Windows.Forms.Timer  _timer;
        /// <summary>
        /// Current plate size; the size handler always sets width and height to the same value.
        /// </summary>
        public int                  _width;
        public int                  _height;
        /// <summary>
        /// Passed to RenderEngine with the size on each Modify call; it starts at 64 and is
        /// replaced when a project loads.
        /// </summary>
        public int                  _cycle;
        /// <summary>
        /// Set only by the frame-rate control's handler; it gives the timer interval and the frame
        /// rate for video export.
        /// </summary>
        int                         _targetFrameRate;
        /// <summary>
        /// Set last in MainForm_Load; until then the size handler skips rendering and the gamma
        /// handler skips the cache reset.
        /// </summary>
        bool                        _loaded = false;

        // frame rate testing
        Render.FrameRateTrackerClass FrameRateTracker;
        /// <summary>
        /// While true, OnTimedEvent runs batches without repainting and UpdateFramerate refreshes
        /// the status text only rarely.
        /// </summary>
        public bool _testingFrameRate;

        /// <summary>
        /// Static counter bumped by every UpdateFramerate call; test mode uses it to throttle
        /// status-bar updates.
        /// </summary>
        static Int64 frame;

        // main form
        public MainForm()
        {
            // Designer controls must exist before anything below or MainForm_Load touches them.
            InitializeComponent();
            _cycle = 64;
            // The engine starts at 640x640. MainForm_Load then selects index 3, "800x800", whose
            // handler calls Modify(800, 800, 64).
            RenderEngine.engine = new RenderEngine(640, 640, _cycle);
            RenderEngine.engine.Delegate_RenderReset += new RenderEngine.RenderReset(OnRenderReset);
            FrameRateTracker = new FrameRateTrackerClass(200);
        }

        #region Frame Rate Testing

        /// <summary>
        /// Passes x and y through Utils.Range with bounds 0 to _width-1 and 0 to _height-1 before
        /// showing them in the status bar.
        /// </summary>
        public void TrackingMouseCoords( int x, int y, bool tracking)
        {
            x = Utils.Range(0, _width-1, x);
            y = Utils.Range(0, _height-1, y);
            toolStripStatusLabelMouseCoords.Text = String.Format("Mouse: {0},{1}", x,y);
        }

        #endregion

        /// <summary>
        /// The order matters here. The plate must exist before the size selection sets its size,
        /// the tools form must exist so centering can subtract its width, and the timer must exist
        /// before the frame-rate value changes.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // create child controls using tools and plate forms
            _toolsForm = new ToolsForm(this);
            // CenterToClientArea subtracts this docked form's width, so the plate is centered in
            // the space to its right.
            _toolsForm.Dock = DockStyle.Left;
            _plateForm = new PlateForm(this);

            // Both handlers receive every mouse-coordinate event raised by the plate.
            _plateForm.mouseCoords += new PlateForm.TrackingMouseCoordsHandler(_toolsForm.TrackingMouseCoords);
            _plateForm.mouseCoords += new PlateForm.TrackingMouseCoordsHandler(TrackingMouseCoords);

            // set gamma
            numericUpDownGamma.Value = 0.5m;

            // menus
            toolStripSizeSelector.Items.AddRange(new object[] {
            "2048x2048",
            "1024x1024",
            "960x960",
            "800x800",
            "640x640",
            "480x480",
            "256x256",
            "128x128",
            "96x96",
            "64x64"});

            // select initial size
            toolStripSizeSelector.SelectedIndex = 3;

            // test stuff
            _timer = new System.Windows.Forms.Timer();
            // The timer is only created and hooked up here. It is started by OnMediaStart or
            // TestFrameRate. Setting the frame rate to 20 on the next line differs from the
            // designer's 30, so the ValueChanged handler runs and sets the interval.
            _timer.Tick += new EventHandler(OnTimedEvent);

            // default the target frame rate to 20fps
            numericUpDownFrameRate.Value = 20;

            // Shown only after size, gamma and events are configured.
            _toolsForm.Show();
            _plateForm.Show();

            _loaded = true;
        }


        /// <summary>
        /// Called through the engine's RenderReset delegate; it rewinds to the first frame and
        /// repaints the plate.
        /// </summary>
        void OnRenderReset()
        {
            // the core background has changed, we can reset
            RenderEngine.Beginning();
            _plateForm.Render();
        }

        #region Render Box Functionality

        /// <summary>
        /// Turning the test on sets a 1 ms interval, re-applies the current size, pushes the
        /// objects and starts the timer. Turning it off only restores the normal interval and
        /// leaves the timer running.
        /// </summary>
        public void TestFrameRate( bool test = true)
        {
            this._testingFrameRate = test;

            if (test == true)
            {
                _timer.Interval = 1;
                RenderEngine.engine.Modify(_width, _height, _cycle);
                SetObjects();  // with potentially threaded environment we need to explicitly push objects into renderer
                _timer.Start();
                FrameRateTracker.Reset();
            }
            else
            {
                // For example, at 20 fps the interval is (int)(660 / 20) = 33 ms.
                _timer.Interval = (int)(660F / _targetFrameRate);
            }
        }

        /// <summary>
        /// Test mode steps 20000 frames per tick without painting the plate. Normal mode steps one
        /// frame, paints it and counts it.
        /// </summary>
        void OnTimedEvent(System.Object source, EventArgs e)
        {
            const int FRAME_BATCH = 20000;
            if (_testingFrameRate)
            {
                for (int i = 0; i < FRAME_BATCH; i++)
                {
                    RenderEngine.MoveNextFrame();
                    UpdateFramerate();
                    FrameRateTracker.AddFrame();
                }
            }
            else
            {
                RenderEngine.MoveNextFrame();
                _plateForm.Render();
                FrameRateTracker.AddFrame();
                UpdateFramerate();
            }
        }


        /// <summary>
        /// Copies the tools form's current render objects into the engine and repaints. Playback
        /// and the frame-rate test call it first so the engine works on the current list.
        /// </summary>
        public void SetObjects()
        {
            List<RenderObjectBase> renderList = _toolsForm.GetRenderObjects();
            RenderEngine.engine.SetRenderObjectList(renderList);
            _plateForm.Render();
        }

        /// <summary>
        /// Pushes objects and resets the tracker before starting the timer so the measured rate
        /// covers only this run.
        /// </summary>
        public void OnMediaStart(object sender, EventArgs e)
        {
            SetObjects();
            FrameRateTracker.Reset();
            _timer.Start();
        }

        /// <summary>
        /// This and the next three handlers move the engine's frame position and repaint; none of
        /// them touch the timer.
        /// </summary>
        public void OnMediaNext(object sender, EventArgs e)
        {
            RenderEngine.MoveNextFrame();
            _plateForm.Render();
        }

        public void OnMediaPrev(object sender, EventArgs e)
        {
            RenderEngine.MovePrevFrame();
            _plateForm.Render();
        }

        public void OnMediaBegin(object sender, EventArgs e)
        {
            RenderEngine.Beginning();
            _plateForm.Render();
        }

        public void OnMediaEnd(object sender, EventArgs e)
        {
            RenderEngine.Ending();
            _plateForm.Render();
        }

        /// <summary>
        /// Stops ticking and tracking but leaves _testingFrameRate as it is.
        /// </summary>
        public void OnMediaStop(object sender, EventArgs e)
        {
            _timer.Stop();
            FrameRateTracker.Stop();
        }

        /// <summary>
        /// The item is found by its Name, "toolStripFrameRate", which the designer assigns to the
        /// toolStripFramerate field; renaming it would break this lookup. In test mode only every
        /// 10000th frame updates the text, about twice per 20000-frame tick.
        /// </summary>
        void UpdateFramerate()
        {
            frame++;
            if (_testingFrameRate)
            {
                if ((frame % 10000) == 0)
                {
                    statusStrip.Items["toolStripFrameRate"].Text = FrameRateTracker.GetRateString();
                }
            }
            else
            {
                statusStrip.Items["toolStripFrameRate"].Text = FrameRateTracker.GetRateString();
            }
        }

        /// <summary>
        /// Parses the selected item. For "800x800", IndexOf("x") is 3 and Substring(0, 3) gives
        /// 800, which is used for both width and height. It relies on _plateForm already existing.
        /// </summary>
        private void toolStripSizeSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strSize = (string)toolStripSizeSelector.SelectedItem;
            int indexOfDelimiter = strSize.IndexOf("x");
            int size = Convert.ToInt32(strSize.Substring(0, indexOfDelimiter));

            _width = size;
            _height = size;

            // The plate has no border, so its size is its client size; Mono would count an MDI
            // child's frame into ClientSize.
            _plateForm.Size = new Size(_width, _height);
            // Centering uses the new size, so it must follow the Size assignment.
            _plateForm.Location = CenterToClientArea(_plateForm.ClientRectangle);

            if (RenderEngine.engine != null)
            {
                RenderEngine.engine.Modify(_width, _height, _cycle);
            }

            if (_toolsForm != null)
            {
                _toolsForm.RenderPlateChanged();
            }

            // if loaded then take initial render
            if (_loaded == true)
            {
                // Before load finishes no render is taken; MainForm_Load shows the plate
                // afterwards.
                _plateForm.Render();
            }
        }

        /// <summary>
        /// Does nothing when no engine has been created.
        /// </summary>
        public void ResetRender()
        {
            if (RenderEngine.engine != null)
            {
                RenderEngine.engine.ResetRender();
            }
        }

        #endregion

        #region Main Form Layout

        /// <summary>
        /// Keeps the plate centered beside the tools form as the window changes size.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (_plateForm != null)
            {
                _plateForm.Location = CenterToClientArea(_plateForm.ClientRectangle);
            }
        }

        /// <summary>
        /// Removes the tools form strip from the left of the client area. For example, with a
        /// 1008-wide client and a 200-wide tools form the region is X=200, W=808, so an 800-wide
        /// plate lands at X = 200 + 4 = 204.
        /// </summary>
        protected Point CenterToClientArea(Rectangle rect)
        {
            Rectangle mainRect = this.ClientRectangle;
            if (_toolsForm != null)
            {
                mainRect.X = mainRect.X + _toolsForm.Width;
                mainRect.Width = mainRect.Width - _toolsForm.Width;
            }
            return GetCenteredPoint(mainRect, rect);
        }

        /// <summary>
        /// Centers against the screen working area that holds this form rather than against the
        /// client area.
        /// </summary>
        protected Point CenterToScreen(Rectangle rect)
        {
            return GetCenteredPoint(Screen.GetWorkingArea(this), rect);
        }

        /// <summary>
        /// Math.Max keeps an oversized client at the parent's top-left corner. For a 2048-wide
        /// plate in an 808-wide region, (808 - 2048) / 2 is -620, so X becomes parent.X.
        /// </summary>
        protected Point GetCenteredPoint(Rectangle parent, Rectangle client)
        {
            Point point = new Point();
            point.X = Math.Max(parent.X, parent.X + (parent.Width - client.Width) / 2);
            point.Y = Math.Max(parent.Y, parent.Y + (parent.Height - client.Height) / 2);
            return point;
        }

        /// <summary>
        /// Flips test mode on or off.
        /// </summary>
        private void buttonToggleFrameRateTest_Click(object sender, EventArgs e)
        {
            TestFrameRate(_testingFrameRate == false);
        }

        #endregion


        #region
        /// <summary>
        /// Writes settings, then the render list, into one stream; LoadProjectFromFile must read
        /// them in the same order. FileMode.Create overwrites an existing file. Only serialization
        /// errors are reported, and the stream is closed in every case.
        /// </summary>
        void SaveProjectToFile(string fileName)
        {
            List<RenderObjectBase> renderList = _toolsForm.GetRenderObjects();

            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            BinaryFormatter formatter = new BinaryFormatter();

            // form global parameter
            GlobalSettings globalSettings = new GlobalSettings();
            globalSettings.width = _width;
            globalSettings.height = _height;
            globalSettings.cycle = _cycle;
            globalSettings.Gamma = numericUpDownGamma.Value;

            try
            {
                // write global settings
                formatter.Serialize(fs, globalSettings);

                // serialize the render list
                formatter.Serialize(fs, renderList);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                MessageBox.Show("Failed to save project to file: " + fileName + " " + ex.Message);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// The binder is set before the first Deserialize so both reads are checked. _cycle is
        /// assigned before the selector index changes, because the size handler this fires passes
        /// _cycle to Modify. Setting gamma runs its handler, and after load that resets the render
        /// cache.
        /// </summary>
        void LoadProjectFromFile(string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new ProjectBinder();

            try
            {
                // read global parameters
                GlobalSettings globalSettings = (GlobalSettings)formatter.Deserialize(fs);

                if (globalSettings != null)
                {
                    _width = globalSettings.width;
                    _height = globalSettings.height;
                    _cycle = globalSettings.cycle;

                    // gamma
                    numericUpDownGamma.Value = globalSettings.Gamma;

                    // size
                    string strSize = String.Format("{0}x{1}", _width, _height);
                    // FindString looks for an item beginning with the saved "WxH" text, such as
                    // "800x800".
                    int index = toolStripSizeSelector.FindString(strSize);
                    toolStripSizeSelector.SelectedIndex = index;
                }

                // read the rest
                List<RenderObjectBase> renderList = (List<RenderObjectBase>)formatter.Deserialize(fs);
                // The render list goes back to the tools form, which owns it; SetObjects reads it
                // from there.
                _toolsForm.SetRenderObjects(renderList);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                MessageBox.Show("Failed to load project from file: " + fileName + " " + ex.Message);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Any exception from persisting the frame is reduced to a message box.
        /// </summary>
        private void toolStripButtonSaveImage_Click(object sender, EventArgs e)
        {
            // open save file
            saveFileDialog.FileName = "Image1.bmp";
            saveFileDialog.Filter = "Images|*.png;*.bmp;*.jpg;*.jpeg;*.tiff;*.ico;*.gif;*.png";
            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Save document
                string fileName = saveFileDialog.FileName;
                try
                {
                    RenderEngine.engine.PersistCurrentFrame(fileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to save file: " + fileName);
                }
            }
        }

        /// <summary>
        /// The video is written at the current target frame rate.
        /// </summary>
        private void toolStripButtonSaveVideo_Click(object sender, EventArgs e)
        {
            // open save file
            saveFileDialog.FileName = "Video1.mpg";
            saveFileDialog.Filter = "Mpeg|*.mpg;*mpeg";
            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Save document
                string fileName = saveFileDialog.FileName;
                try
                {
                    RenderEngine.engine.PersistVideo(fileName, _targetFrameRate);
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to save file: " + fileName);
                }
            }
        }

        /// <summary>
        /// The chosen path goes straight to SaveProjectToFile.
        /// </summary>
        private void toolStripButtonSaveProject_Click(object sender, EventArgs e)
        {
            // open save file
            saveFileDialog.FileName = "Project1.vib";
            saveFileDialog.Filter = "Norvetix|*.vib";
            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Save document
                string fileName = saveFileDialog.FileName;
                SaveProjectToFile(fileName);
            }
        }

        /// <summary>
        /// The chosen path goes straight to LoadProjectFromFile.
        /// </summary>
        private void toolStripButtonOpenProject_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = "*.vib";
            openFileDialog.Filter = "Norvetix|*.vib";
            DialogResult result = openFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Load document
                string fileName = openFileDialog.FileName;
                LoadProjectFromFile(fileName);
            }
        }
        #endregion


        #region Gamma

        /// <summary>
        /// Before load finishes, as when MainForm_Load sets 0.5, only the plate's gamma is set.
        /// After load, the engine's render cache is reset as well. The designer sets its value
        /// before subscribing this handler, so that assignment does not call it.
        /// </summary>
        private void numericUpDownGamma_ValueChanged(object sender, EventArgs e)
        {
            // gamma has changed
            if (_plateForm != null)
            {
                _plateForm.Gamma = GetGamma();
                if (_loaded == true)
                {
                    // need to reset the core texel plate with  the originating convolution content
                    RenderEngine.engine.ResetRenderCache();
                }
            }
        }

        /// <summary>
        /// Converts the control's decimal value to the float the plate uses.
        /// </summary>
        protected float GetGamma()
        {
            return Convert.ToSingle(numericUpDownGamma.Value);
        }
        #endregion

        #region Frame Rate

        /// <summary>
        /// The designer sets 30 before subscribing this handler, so it first runs in MainForm_Load
        /// once _timer exists. At the minimum of 5 fps the interval is 132 ms.
        /// </summary>
        private void numericUpDownFrameRate_ValueChanged(object sender, EventArgs e)
        {
            _targetFrameRate = (int)numericUpDownFrameRate.Value;
            _timer.Interval = (int)(660F / _targetFrameRate);
        }
        #endregion

    }
}
