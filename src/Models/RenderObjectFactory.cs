/*
 * Builds a new render object of the requested type centred on the shared render area. Any type
 * without a case yields PulsePoint2.
 */
using System.Runtime.CompilerServices;

namespace Norvetix.Models
{
    public class RenderObjectFactory
    {

        public static RenderObjectBase CreateObject(RenderObjectType type)
        {
            // Integer division, so a width of 641 gives 320.
            int x = (int)RenderObjectBase.Width / 2;
            int y = (int)RenderObjectBase.Height / 2;

            RenderObjectBase rct;

            switch (type)
            {
                case RenderObjectType.PulsePoint:
                    rct = new PulsePoint2(x, y);
                    break;
                case RenderObjectType.RotatePoint:
                    rct = new RotatePoint(x, y);
                    break;
                default:
                    rct = new PulsePoint2(x, y);
                    break;
            }

            return rct;
        }
    }

}
