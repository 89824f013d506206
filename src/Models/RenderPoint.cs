/*
 * A render object drawn around point 1 that shares a dictionary of linear-decay templates, keyed
 * by decay amount, across every instance. StaticInitializeClass creates the dictionary. The static
 * constructor subscribes it to the base class's modification event, so the dictionary is rebuilt
 * and the old one handed to ClearAndDispose whenever that event fires. Init calls it first, for
 * the case where no event has fired yet.
 */
using System.Runtime.CompilerServices;
using MyExtensions;
using System.Collections.Generic;

namespace Norvetix.Models
{
    public class RenderPoint : RenderObjectBase
    {



        protected UnmanagedBuffer _frame;

        protected static bool __RenderPointClassInitialized = false;

        protected static Dictionary<int, UnmanagedBuffer> __decayDict;


        protected static new void StaticInitializeClass(bool force = false)
        {

            RenderObjectBase.StaticInitializeClass(force);
            if (!__RenderPointClassInitialized || force)
            {

                if (__decayDict != null)
                    __decayDict.ClearAndDispose();

                __decayDict = new Dictionary<int, UnmanagedBuffer>();

                __RenderPointClassInitialized = true;
            }
        }


        static RenderPoint()
        {
            RenderObjectBase.__eventBaseModifiedClass += StaticInitializeClass;
        }

        public RenderPoint(int x1, int y1, int x2, int y2,
                    ColorStyle color = ColorStyle.Blue, CombineStyle combine = CombineStyle.OR,
                    AnimationStyle animation = AnimationStyle.PulseWave, AnimationDirection direction = AnimationDirection.Forward,
                    DecayPattern pattern = DecayPattern.Linear, float decayAmount = 0, float alpha = 0, bool enabled = true)
            : base(color, combine, animation, direction, pattern, decayAmount, alpha, enabled, x1, y1, x2, y2, 0, 0, 0)
        {

        }


        protected override void Init()
        {

            StaticInitializeClass();

            base.Init();

        }

        protected override void BaseModified()
        {
            SetCoords1(_workingSettings.X1, _workingSettings.Y1);
            // The old frame is disposed so a frame built for the previous settings isn't reused.
            DisposeObject(_frame);
            _frame = null;
        }

        protected override UnmanagedBuffer DrawLinearDecay_Template(float amt)
        {
            // Amt should be in the range: 0.0 <= amt <= 0.99

            int key = (int)(amt * 100f);

            // The key is the amount times 100, truncated, so 0.255 becomes 25 and every amount
            // from 0.25 up to just under 0.26 shares one template.
            if (__decayDict.ContainsKey(key))
                return __decayDict[key];

            UnmanagedBuffer ubo = GetNewBuffer(2);

            byte[] byteValueTable = GetLinearDecay(amt);

            DrawByLookupTable16VS(ubo, __distances, byteValueTable);

            // The buffer stays in the shared dictionary, and the same instance is returned to
            // every point with this key.
            __decayDict.Add(key, ubo);

            return ubo;
        }

        protected override void DrawDecayMask()
        {
            // Other decay patterns and a zero amount leave _decayMask untouched. Otherwise the
            // mask is allocated on first use and overwritten with the template placed at point 1.
            if (_workingSettings.Decay == DecayPattern.Linear && _workingSettings.DecayAmount != 0)
            {
                UnmanagedBuffer temp = DrawLinearDecay_Template(_workingSettings.DecayAmount);
                if (_decayMask == null)
                    _decayMask = GetNewBuffer();
                UnmanagedBuffer.CopyRectFromDualHR(temp, _decayMask, _workingSettings.X1, _workingSettings.Y1);
            }
        }
    }
}
