/*
 * Checks four lower-level rules of the program with xUnit: how CacheManager folds indices and
 * follows references, how UnmanagedBuffer operations react to buffers of different byte counts,
 * how FrameRateTrackerClass measures a rate, and which types MainForm's nested ProjectBinder lets
 * through. Most objects are built directly. The binder and its allowed settings type are
 * non-public nested types, so they are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using Norvetix.Models;
using Norvetix.Render;
using Xunit;

namespace Norvetix.Tests
{
    public class RuleTests
    {
        [Fact]
        public void CacheFoldsIndexIntoCycleAndFollowsReferences()
        {
            // With a cycle of 10, indices are folded modulo 10: 23 and 13 both land on slot 3.
            var cache = new CacheManager<string>(10);
            cache[23] = "a";
            Assert.True(cache.ContainsKey(3));
            Assert.Equal("a", cache[13]);
            Assert.False(cache.ContainsKey(4));
            // A missing slot reads as null rather than throwing.
            Assert.Null(cache[4]);

            // Slot 5 refers to index 23, which is slot 3, so reading through 15 (folding to 5)
            // returns slot 3's value.
            cache.CacheRef(5, 23);
            Assert.Equal("a", cache[15]);
            // The reference is resolved at read time: replacing slot 3 after CacheRef changes what
            // slot 5 returns.
            cache[3] = "b";
            Assert.Equal("b", cache[5]);
            // A reference that folds onto its own index holds nothing.
            cache.CacheRef(7, 17);
            // 17 folds to 7, so slot 7 refers to itself, and the key still counts as present.
            Assert.True(cache.ContainsKey(7));
            Assert.Null(cache[7]);

            // Built without a cycle, no folding happens, so 23 stays distinct from 3.
            var unfolded = new CacheManager<string>();
            unfolded[23] = "c";
            Assert.False(unfolded.ContainsKey(3));
            Assert.Equal("c", unfolded[23]);

            var buffers = new CacheManager<UnmanagedBuffer>(4);
            var buffer = new UnmanagedBuffer(8);
            buffers[1] = buffer;
            buffers.CacheRef(2, 1);
            buffers.CacheRef(3, 0);
            // Clear must zero the stored buffer's pointer and leave the cache empty, even with
            // slot 2 referring to that buffer and slot 3 referring to index 0, which was never
            // set.
            buffers.Clear();
            Assert.Equal(IntPtr.Zero, buffer.ptr);
            Assert.Equal(0, buffers.Count);
        }

        [Fact]
        public void BuffersRefuseMismatchedByteCounts()
        {
            var plane = new PixelBuffer(4, 4);
            var colour = new PixelBuffer(4, 4, 4);
            var operations = new List<Action<UnmanagedBuffer, UnmanagedBuffer>>
            {
                (a, b) => a.Copy(b), (a, b) => a.XOR(b), (a, b) => a.AND(b), (a, b) => a.OR(b),
                (a, b) => a.Add(b), (a, b) => a.Sub(b), (a, b) => a.Avg(b), (a, b) => a.Max(b),
                (a, b) => a.Min(b), (a, b) => a.EQ(b), (a, b) => a.GT(b), (a, b) => a.GTE(b),
                (a, b) => a.LT(b), (a, b) => a.LTE(b),
            };
            // Assert.Throws matches the exact type, so each operation must throw plain Exception,
            // not a subclass, when the 16-byte plane meets the 64-byte colour buffer.
            foreach (var operation in operations)
                Assert.Throws<Exception>(() => operation(plane, colour));

            // Equal byte counts are enough: the copy takes the source's shape.
            var line = new UnmanagedBuffer(16, 1);
            line.Copy(plane);
            Assert.Equal(new[] { 4, 4, 1 }, new[] { line.Width, line.Height, line.Depth });

            // Both rectangle copies must refuse buffers whose depths differ: 2 against 1, then 4
            // against 1.
            Assert.Throws<Exception>(() => UnmanagedBuffer.CopyRect(new PixelBuffer(4, 4, 2), plane, 0, 0));
            Assert.Throws<Exception>(() => UnmanagedBuffer.CopyRectHR(colour, plane, 0, 0));
        }

        [Fact]
        public void FrameRateSpansRingBeforeAndAfterItWraps()
        {
            var tracker = new FrameRateTrackerClass(4);
            // One frame gives no interval to measure, so the rate is 0.
            tracker.AddFrame();
            Assert.Equal(0f, tracker.GetRate());
            for (int i = 0; i < 2; i++)
            {
                Thread.Sleep(40);
                tracker.AddFrame();
            }
            // Frames 40 ms apart, or a little more: at most 25 a second.
            Assert.InRange(tracker.GetRate(), 10f, 25.5f);
            // Three more frames make six in all, more than the 4 the tracker was built with.
            for (int i = 0; i < 3; i++)
            {
                Thread.Sleep(40);
                tracker.AddFrame();
            }
            // The lower bound of 10 leaves room for sleeps that overrun under load.
            Assert.InRange(tracker.GetRate(), 10f, 25.5f);
        }

        [Fact]
        public void ProjectBinderAllowsProgramDrawingAndPlainDataOnly()
        {
            // ProjectBinder is private to MainForm, so it is found by name and created through its
            // non-public constructor.
            var binder = (SerializationBinder)Activator.CreateInstance(
                typeof(MainForm).GetNestedType("ProjectBinder", System.Reflection.BindingFlags.NonPublic), true);
            // Asks the binder for a type by assembly full name and type full name, as a formatter
            // would.
            Func<Type, Type> bind = type => binder.BindToType(type.Assembly.FullName, type.FullName);

            var allowed = new[]
            {
                typeof(MainForm).GetNestedType("GlobalSettings", System.Reflection.BindingFlags.NonPublic),
                typeof(List<RenderObjectBase>), typeof(PulsePoint), typeof(ColorStyle), typeof(Color),
                typeof(decimal), typeof(string), typeof(DateTime), typeof(int[]),
            };
            // Allowed types must come back as the identical Type object.
            foreach (Type type in allowed)
                Assert.Same(type, bind(type));

            var refused = new[]
            {
                typeof(FileInfo), typeof(Uri), typeof(List<FileInfo>), typeof(FileInfo[]),
                typeof(PlateForm.TrackingMouseCoordsHandler), typeof(Assert),
            };
            // File, URI, delegate and test-library types, and collections of them, must raise
            // SerializationException, as must a name that resolves to no type in the program's
            // assembly.
            foreach (Type type in refused)
                Assert.Throws<SerializationException>(() => bind(type));
            Assert.Throws<SerializationException>(() => binder.BindToType(typeof(MainForm).Assembly.FullName, "Norvetix.Missing"));
        }
    }
}
