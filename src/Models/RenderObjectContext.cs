/*
 * Pairs a render object with an id and a local copy of its settings. SetSettings pushes the copy
 * into the object and GetSettings pulls it back. Edits to settings therefore reach the object only
 * through one of those calls, Reset or Enable.
 */
using System.Runtime.CompilerServices;
using Norvetix.Render;

namespace Norvetix.Models
{
    public class RenderObjectContext
    {

        public RenderObjectSettings settings;

        public int ID;

        RenderObjectManager _om;

        public RenderObjectBase Obj;

        public RenderObjectValidator Validator;

        public RenderObjectContext(RenderObjectManager om, int id, RenderObjectBase obj)
        {
            ID = id;
            _om = om;
            Obj = obj;
            Validator = obj.Validator;
            settings.Reset();
        }

        public void SetSettings()
        {
            Obj.PutSettings(settings);
        }

        public void GetSettings()
        {
            Obj.GetSettings(out settings);
        }

        public void Enable(bool enable = true)
        {
            settings.Enabled = enable;
            Obj.SetEnable(enable);
        }

        public void Reset()
        {
            settings.Reset();
            SetSettings();
        }

    }
}
