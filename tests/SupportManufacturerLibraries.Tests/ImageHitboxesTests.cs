/*
 * Adds two rectangles to an ImageHitboxes and checks the results for two points. A point inside
 * the second rectangle gives its value, 2.5. A point in the gap between the rectangles is out of
 * range and gives 0.
 */
using System.Windows;
using LORRAVIA.Manufacturer.SupportLibraries;
using Xunit;

namespace SupportManufacturerLibraries.Tests
{
    public class ImageHitboxesTests
    {
        [Fact]
        public void PointInsideARectangleGivesItsValueAndOneOutsideGivesNone()
        {
            ImageHitboxes hitboxes = new ImageHitboxes(null);
            hitboxes.AddHitbox(10, 10, 20, 20, 1.5);
            hitboxes.AddHitbox(30, 10, 40, 20, 2.5);

            Assert.True(hitboxes.WithinRange(new Point(35, 15)));
            Assert.Equal(2.5, hitboxes.GetValue(new Point(35, 15)));
            Assert.False(hitboxes.WithinRange(new Point(25, 15)));
            Assert.Equal(0, hitboxes.GetValue(new Point(25, 15)));
        }
    }
}
