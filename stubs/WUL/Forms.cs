// Stand-in for the maker's WUL library (not available here): paint context (WUL.Forms, WUL.GDI,
// WUL.Engine) over System.Drawing.Graphics, window transition settings, and the namespaces the
// program imports without using anything from them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WUL.Forms
{
    /// <summary>
    /// WUL's paint context. HDC is a token for the Graphics it wraps, so a SkinPaintEventArgs built
    /// from the HDC of another one paints on the same surface.
    /// </summary>
    public class SkinPaintEventArgs : EventArgs, IDisposable
    {
        private static readonly Dictionary<IntPtr, Graphics> surfaces = new Dictionary<IntPtr, Graphics>();
        private static int lastToken;
        private readonly Graphics graphics;
        private readonly Rectangle clipRectangle;
        private readonly IntPtr hdc;
        private bool ownsToken;
        private WUL.GDI.DeviceContext dc;

        public SkinPaintEventArgs(IntPtr hdc, Rectangle clipRect)
        {
            lock (surfaces)
            {
                surfaces.TryGetValue(hdc, out graphics);
            }
            this.hdc = hdc;
            clipRectangle = clipRect;
        }

        internal SkinPaintEventArgs(Graphics graphics, Rectangle clipRect)
        {
            lock (surfaces)
            {
                hdc = new IntPtr(++lastToken);
                surfaces[hdc] = graphics;
            }
            ownsToken = true;
            this.graphics = graphics;
            clipRectangle = clipRect;
        }

        public Graphics Graphics
        {
            get { return graphics; }
        }

        public Rectangle ClipRectangle
        {
            get { return clipRectangle; }
        }

        public WUL.GDI.DeviceContext DC
        {
            get { return dc ?? (dc = new WUL.GDI.DeviceContext(graphics)); }
        }

        public IntPtr HDC
        {
            get { return hdc; }
        }

        /// <summary>Layered-window alpha repair is a Windows matter; GDI+ keeps alpha here.</summary>
        public bool NeedFixAlpha
        {
            get { return false; }
        }

        public void FixAlphaChannel(Rectangle r)
        {
        }

        public void Dispose()
        {
            if (ownsToken)
            {
                lock (surfaces)
                {
                    surfaces.Remove(hdc);
                }
                ownsToken = false;
            }
        }
    }

    public enum WindowAnimateType
    {
        None,
        Fade,
        Blend,
        AlphaBlend,
        Slide,
        Expand,
        WipeDown
    }

    public enum WindowStateChangeAnimateType
    {
        None,
        Default
    }

    /// <summary>Show or close animation of a GHostForm (kept as a setting; windows appear at once).</summary>
    public class WindowTransition
    {
        public WindowAnimateType AnimateType { get; set; }
        public int Duration { get; set; }
    }

    public class WindowStateTransition
    {
        public WindowStateChangeAnimateType AnimateType { get; set; }
    }
}

namespace WUL.GDI
{
    /// <summary>Clip and transform state of a paint surface, saved and restored like an HDC.</summary>
    public class DeviceContext
    {
        private readonly Stack<GraphicsState> states = new Stack<GraphicsState>();

        internal DeviceContext(Graphics graphics)
        {
            Graphics = graphics;
        }

        internal Graphics Graphics { get; private set; }

        public void SaveHdc()
        {
            if (Graphics != null)
            {
                states.Push(Graphics.Save());
            }
        }

        public void RestoreHdc()
        {
            if (Graphics != null && states.Count > 0)
            {
                Graphics.Restore(states.Pop());
            }
        }

        public void IntersectClip(Rectangle r)
        {
            if (Graphics != null)
            {
                Graphics.IntersectClip(r);
            }
        }

        public void TranslateTransform(int dx, int dy)
        {
            if (Graphics != null)
            {
                Graphics.TranslateTransform(dx, dy);
            }
        }
    }
}

namespace WUL.Engine
{
    public enum ControlState
    {
        Normal,
        Hot,
        Pressed,
        Disabled,
        Selected
    }

    /// <summary>One state image of a skin part.</summary>
    public class SkinItemState
    {
        private readonly Image image;

        internal SkinItemState(Image image)
        {
            this.image = image;
        }

        /// <summary>Draws the state image stretched into rect.</summary>
        public void Draw(WUL.GDI.DeviceContext dc, Rectangle rect)
        {
            if (dc != null && dc.Graphics != null)
            {
                dc.Graphics.DrawImage(image, rect);
            }
        }
    }
}

namespace WUL.Design
{
    /// <summary>Design-time editor of skin names; nothing to edit at run time.</summary>
    public class SkinNameAndPartTypeEditor : System.Drawing.Design.UITypeEditor
    {
    }
}

// Namespaces that the program imports but uses nothing from; each needs one type to exist.
namespace WUL.Animation.Components { public static class WulNamespace { } }
namespace WUL.Grid { public static class WulNamespace { } }
namespace WUL.Skins { public static class WulNamespace { } }
namespace WUL.Core { public static class WulNamespace { } }
namespace WUL.Core.Net { public static class WulNamespace { } }
namespace WUL.Support { public static class WulNamespace { } }
namespace WUL.Windows { public static class WulNamespace { } }
