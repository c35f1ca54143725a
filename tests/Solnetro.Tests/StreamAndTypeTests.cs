/*
 * Tests the stream helpers for structs, the generic Singleton base, Ticks conversion and
 * TypeUtilities. The stream test writes two packed records into a MemoryStream, rewinds it, reads
 * them back and checks that reads past the end give default values. The singleton test follows
 * creation and disposal through static counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Solnetro;
using Xunit;

namespace Solnetro.Tests
{
    public class StreamAndTypeTests
    {
        /// <summary>
        /// Pack = 1 leaves no padding, so a record is 4 + 8 + 1 = 13 bytes and two records take 26.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct Record
        {
            public int Id;
            public double Value;
            public byte Flag;
        }

        [Fact]
        public void Structs_RoundTripThroughStream()
        {
            using var stream = new MemoryStream();
            stream.WriteStruct(new Record { Id = 7, Value = 2.5, Flag = 1 });
            stream.WriteStruct(new Record { Id = -3, Value = -1e10, Flag = 255 });
            Assert.Equal(26, stream.Length);

            // Rewind returns 26 here, and Remain counts the bytes from Position to the end: 13
            // after one record.
            Assert.Equal(26, stream.Rewind());
            Assert.Equal(26, stream.Remain());
            var first = stream.ReadStruct<Record>();
            Assert.Equal(13, stream.Remain());
            var second = stream.ReadStruct<Record>();
            Assert.Equal((7, 2.5, (byte)1), (first.Id, first.Value, first.Flag));
            Assert.Equal((-3, -1e10, (byte)255), (second.Id, second.Value, second.Flag));
            // A read at the end, or over too few bytes, gives default(Record) and does not throw;
            // the 20-byte copy holds one full record and only 7 bytes of the next.
            Assert.Equal(default(Record), stream.ReadStruct<Record>());
            using var cut = new MemoryStream(stream.ToArray(), 0, 20);
            cut.ReadStruct<Record>();
            Assert.Equal(default(Record), cut.ReadStruct<Record>());

            // Reset empties the stream: Length and Position both drop to 0.
            stream.Reset();
            Assert.Equal(0, stream.Length);
            Assert.Equal(0, stream.Position);
        }

        /// <summary>
        /// Created and Disposed are static, so they count across the whole test; Initialize is
        /// expected to run when Instance first creates the object.
        /// </summary>
        private sealed class Counted : Singleton<Counted>, ISingletonBase, IDisposable
        {
            public static int Created;
            public static int Disposed;
            public bool Initialized;

            public Counted() { Created++; }
            public void Initialize() { Initialized = true; }
            public void Dispose() { Disposed++; }

            public static Counted Get() => Instance;
            public static bool Exists() => CheckInstance();
        }

        [Fact]
        public void Singleton_CreatesLazilyAndDestroys()
        {
            // No instance exists until the first Get, which constructs one, initializes it and
            // then keeps returning it.
            Assert.False(Counted.Exists());
            var a = Counted.Get();
            Assert.True(a.Initialized);
            Assert.Same(a, Counted.Get());
            Assert.Equal(1, Counted.Created);

            // Destroy disposes the instance and clears it, so the next Get builds a second one;
            // the final Destroy leaves none behind.
            Counted.Destroy();
            Assert.Equal(1, Counted.Disposed);
            Assert.False(Counted.Exists());
            Assert.NotSame(a, Counted.Get());
            Assert.Equal(2, Counted.Created);
            Counted.Destroy();
        }

        [Fact]
        public void Ticks_ConvertMilliseconds()
        {
            // One millisecond is 10,000 ticks, so 300,000 ms is 3e9 and needs a long; 15000 ticks
            // truncates to 1 ms.
            Assert.Equal(50000, Ticks.FromMilliseconds(5));
            Assert.Equal(3_000_000_000L, Ticks.FromMilliseconds(300_000));
            Assert.Equal(1, Ticks.ToMilliseconds(15000));
        }

        private class Animal { }
        private class Dog : Animal { }
        private class Cat : Animal { }

        [Fact]
        public void TypeUtilities_FindsCommonBaseAndBuildsTypedList()
        {
            // Dog and Cat share Animal as their base; an empty input gives object.
            Assert.Equal(typeof(Animal), TypeUtilities.GetCommonBaseClass(new object[] { new Dog(), new Cat() }));
            Assert.Equal(typeof(Animal), TypeUtilities.GetCommonBaseClass(new[] { typeof(Dog), typeof(Animal) }));
            Assert.Equal(typeof(object), TypeUtilities.GetCommonBaseClass(Array.Empty<Type>()));

            // The list type comes from the common base of the items, so it is a List<Animal> that
            // holds both items.
            var list = TypeUtilities.CreateDynamicallyTypedList(new object[] { new Dog(), new Cat() });
            Assert.IsType<List<Animal>>(list);
            Assert.Equal(2, ((List<Animal>)list).Count);
        }
    }
}
