/*
 * Checks that the annotation commands' private value conversions round-trip between dialog values
 * and engine values. Each test invokes a non-public instance method by reflection and compares a
 * fixed table of inputs with the results. Conversions are checked in pairs: an actor turns a list
 * index or percent into an engine value, and the matching updater turns it back.
 */
using System;
using System.Reflection;
using Hpdf.Actor;
using Hpdf.Updater;
using Xunit;

namespace Hpdf.Tests
{
    public class AnnotationCommandTests
    {
        /// <summary>
        /// Looks up the method on the type that declares it, because GetMethod with NonPublic does
        /// not return private methods inherited from a base class. A misspelled name leaves info
        /// null, so the call fails with NullReferenceException.
        /// </summary>
        private static T Call<T>(object target, Type declaringType, string method, object argument)
        {
            MethodInfo info = declaringType.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            return (T)info.Invoke(target, new[] { argument });
        }

        /// <summary>
        /// The alpha is 255 times the opaque share, so 40 percent gives 255 × 0.6 = 153. A
        /// precision of 0 compares the percent read back after rounding to whole numbers.
        /// </summary>
        [Theory]
        [InlineData(0.0, 255)]
        [InlineData(40.0, 153)]
        [InlineData(100.0, 0)]
        public void ShapeTransparency_PercentBecomesAlphaAndReadsBack(double percent, int alpha)
        {
            Assert.Equal(alpha, Call<int>(new ShapeTransparencyActor(), typeof(ShapeTransparencyActor), "ConvertColorPercentToDecimal", percent));
            Assert.Equal(percent, Call<double>(new ShapeTransparencyUpdater(), typeof(ShapeTransparencyUpdater), "ConvertColorDecimalToPercent", alpha), 0);
        }

        [Fact]
        public void BorderStyle_DashIndexOfTheListAndOfTheEngineMapBothWays()
        {
            // Indices 0 to 6 each map to a dash value that the updater maps back to the same
            // index.
            for (int index = 0; index < 7; index++)
            {
                int dash = Call<int>(new BorderStyleActor(), typeof(BorderStyleActor), "MappingPropertyValue", index);
                Assert.Equal(index, Call<int>(new BorderStyleUpdater(), typeof(BorderStyleUpdater), "MappingPropertyValue", dash));
            }
            // The first index past the list yields -1.
            Assert.Equal(-1, Call<int>(new BorderStyleActor(), typeof(BorderStyleActor), "MappingPropertyValue", 7));
        }

        [Fact]
        public void LineEnding_ListIndexAndEngineEndingMapBothWays()
        {
            for (int index = 0; index < 3; index++)
            {
                // The start and end ending actors share LineEndingActor's mapping, so both are
                // resolved through that base type.
                int ending = Call<int>(new LineStartEndingActor(), typeof(LineEndingActor), "MappingPropertyValue", index);
                Assert.Equal(index, Call<int>(new LineStartEndingUpdater(), typeof(LineEndingBaseUpdater), "MappingPropertyValue", ending));
            }
            Assert.Equal(-1, Call<int>(new LineEndEndingActor(), typeof(LineEndingActor), "MappingPropertyValue", 3));
        }
    }
}
