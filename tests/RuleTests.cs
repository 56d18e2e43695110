/*
 * Checks the rules behind the jobs directly on model objects, without a form: which points lie on
 * a wire, how a wire's second point keeps one axis, splitting and endpoints, rounding to a grid of
 * nine, part-library lookups and parsing of drawable lines.
 */
using System;
using SLoS.ComponentContainer;
using SLoS.Drawing;
using SLoS.EComponents;
using Xunit;

namespace SLoS.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: wire geometry, grid snapping, the part library and drawables.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// primitivePoint snaps its coordinates, so P(13, 5) is really (9, 9).
        /// </summary>
        static primitivePoint P(int x, int y) => new primitivePoint(x, y);

        [Fact]
        public void IsOnWire_InteriorOnlyInEitherOrderAndDirection()
        {
            wire h = new wire(P(27, 9), P(9, 9));
            Assert.True(h.isOnWire(P(18, 9)));
            // Endpoints do not count as on the wire; only interior points do.
            Assert.False(h.isOnWire(P(9, 9)));
            Assert.False(h.isOnWire(P(18, 18)));
            wire v = new wire(P(9, 9), P(9, 45));
            Assert.True(v.isOnWire(P(9, 27)));
            Assert.False(v.isOnWire(P(9, 45)));
            Assert.False(v.isOnWire(P(18, 27)));
        }

        [Fact]
        public void Point2_KeepsTheLongerAxisOfTheMove()
        {
            wire w = new wire(P(9, 9));
            w.Point2 = P(40, 20);
            // dx 31 beats dy 11, so the x stays and rounds from 40 to 36, while y keeps the
            // start's 9.
            Assert.Equal(P(36, 9), w.Point2);
            w.Point2 = P(20, 40);
            Assert.Equal(P(9, 36), w.Point2);
            w.Point2 = P(27, 27);
            // On a tie the horizontal direction wins.
            Assert.Equal(P(27, 9), w.Point2);
        }

        [Fact]
        public void SplitWire_AtEndReturnsNullInsideSplitsOffTheWireThrows()
        {
            wire w = new wire(P(9, 9), P(45, 9));
            Assert.Null(w.splitWire(P(45, 9)));
            Assert.Throws<Exception>(() => w.splitWire(P(27, 18)));
            // A split inside shortens the original to end at the split point and returns the rest.
            wire rest = w.splitWire(P(27, 9));
            Assert.Equal(P(27, 9), w.Point2);
            Assert.Equal(P(27, 9), rest.Point1);
            Assert.Equal(P(45, 9), rest.Point2);
        }

        [Fact]
        public void Endpoints_OtherEndpointAndHalfBuiltWires()
        {
            wire w = new wire(P(9, 9), P(45, 9));
            Assert.Equal(P(45, 9), w.otherEndpoint(P(9, 9)));
            Assert.Equal(P(9, 9), w.otherEndpoint(P(45, 9)));
            Assert.Throws<Exception>(() => w.otherEndpoint(P(27, 9)));
            wire half = new wire(P(9, 9));
            // A wire with only its first point set has no endpoints yet.
            Assert.False(half.isEndPoint(P(9, 9)));
            Assert.Throws<Exception>(() => half.isHorizontal());
        }

        [Fact]
        public void GridSnapping_RoundsToNearestMultipleOfNine()
        {
            Assert.Equal(9, workspace.getNearestGridValue(13));
            // 14 / 9 is about 1.56, so it rounds up to 18, while 13 rounds down to 9.
            Assert.Equal(18, workspace.getNearestGridValue(14));
            // Negative values round to the nearest multiple as well: -7 goes to -9.
            Assert.Equal(-9, workspace.getNearestGridValue(-7));
            primitivePoint p = P(13, 5);
            Assert.Equal(9, p.X);
            Assert.Equal(9, p.Y);
            p.X = 22;
            // Assignment snaps too: 22 goes to 18.
            Assert.Equal(18, p.X);
        }

        [Fact]
        public void ComponentLibrary_KeepsFirstFactoryAndRefusesUnknownNames()
        {
            componentLibrary lib = new componentLibrary();
            basicComponentFactory first = new basicComponentFactory();
            lib.addComponent(first);
            // A second factory under the same name is ignored.
            lib.addComponent(new basicComponentFactory());
            Assert.Same(first, lib.getComponent("Basic Component"));
            Exception e = Assert.Throws<Exception>(() => lib.getComponent("Nope"));
            Assert.Equal("Nope is not a recognized part", e.Message);
        }

        [Fact]
        public void Line_TooFewTokensThrows()
        {
            // Three numbers are too few for a line.
            Assert.Throws<IndexOutOfRangeException>(() => new line("line 2 2 20"));
        }
    }
}
