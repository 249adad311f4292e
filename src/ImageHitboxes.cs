using System;
using System.Collections.Generic;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    /// <summary>
    /// Rectangles on a chart image, each standing for a factor value, for the reduction factor
    /// window that shows the image.
    /// </summary>
    public class ImageHitboxes
    {
        private struct Hitbox
        {
            public Rect Area;
            public double Value;
        }

        private readonly List<Hitbox> _hitboxes = new List<Hitbox>();

        public DependencyObject Window { get; }

        public ImageHitboxes(DependencyObject window)
        {
            Window = window;
        }

        /// <summary>
        /// Records the rectangle between the corners (x1, y1) and (x2, y2), edges included.
        /// </summary>
        public void AddHitbox(int x1, int y1, int x2, int y2, double value)
        {
            _hitboxes.Add(new Hitbox { Area = new Rect(new Point(x1, y1), new Point(x2, y2)), Value = value });
        }

        public bool WithinRange(Point point)
        {
            return _hitboxes.Exists(h => h.Area.Contains(point));
        }

        /// <summary>
        /// The value of the first rectangle that holds the point, 0 when none does.
        /// </summary>
        public double GetValue(Point point)
        {
            foreach (Hitbox hitbox in _hitboxes)
            {
                if (hitbox.Area.Contains(point))
                {
                    return hitbox.Value;
                }
            }
            return 0;
        }
    }
}
