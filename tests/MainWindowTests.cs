using System.Drawing;
using System.Windows.Forms;
using Norvetix.Controls;
using Xunit;

namespace Norvetix.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsToolsPanelAndWhitePlate()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    var tools = App.Field<ToolsForm>(app.Form, "_toolsForm");
                    var plate = App.Field<PlateForm>(app.Form, "_plateForm");
                    Assert.True(tools.Visible);
                    Assert.Equal("Add Object", App.Field<Button>(tools, "buttonAdd").Text);
                    Assert.True(App.Field<SimpleMediaControl>(tools, "simpleMediaControl").Visible);
                    Assert.Equal(new Size(800, 800), plate.ClientSize);

                    Bitmap frame = Norvetix.Render.RenderEngine.engine.GetCurrentFrame().bmp;
                    Assert.Equal(new Size(800, 800), frame.Size);
                    for (int y = 0; y < 800; y += 37)
                        for (int x = 0; x < 800; x += 37)
                            Assert.Equal(Color.White.ToArgb(), frame.GetPixel(x, y).ToArgb());
                });
            }
        }
    }
}
