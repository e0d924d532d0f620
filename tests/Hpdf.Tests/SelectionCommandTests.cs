/*
 * Reaches private members by reflection to check two rules. OpenLinkActor's IsWebLink admits only
 * http, https and mailto addresses. Each entry in TransitionListActor's three type tables maps
 * back to its own position through TransitionListUpdater.
 */
using System;
using System.Reflection;
using Hpdf.Actor;
using Hpdf.Updater;
using Xunit;

namespace Hpdf.Tests
{
    public class SelectionCommandTests
    {
        [Theory]
        [InlineData("http://example.org/a", true)]
        [InlineData("https://example.org/a?b=c", true)]
        [InlineData("mailto:someone@example.org", true)]
        [InlineData("file:///C:/Windows/system32/calc.exe", false)]
        [InlineData("javascript:alert(1)", false)]
        [InlineData("ftp://example.org/a", false)]
        public void OpenLink_HandsOnlyWebAndMailLinksToTheShell(string location, bool accepted)
        {
            // The scheme alone decides, so a local file, a script or an ftp address is refused.
            MethodInfo isWebLink = typeof(OpenLinkActor).GetMethod("IsWebLink", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.Equal(accepted, (bool)isWebLink.Invoke(null, new object[] { new Uri(location) }));
        }

        [Theory]
        [InlineData("basicTypes", 0)]
        [InlineData("activeTypes", 1)]
        [InlineData("unusualTypes", 2)]
        public void TransitionList_EachChoiceSelectsTheTypeTheListShowsAtItsPlace(string table, int groupIndex)
        {
            int[] types = (int[])typeof(TransitionListActor).GetField(table, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            MethodInfo itemIndex = typeof(TransitionListUpdater).GetMethod("GetTransitionItemIndex", BindingFlags.Instance | BindingFlags.NonPublic);
            TransitionListUpdater updater = new TransitionListUpdater();
            // The basic group is checked from index 1 and the others from 0.
            for (int index = groupIndex == 0 ? 1 : 0; index < types.Length; index++)
                Assert.Equal(index, (int)itemIndex.Invoke(updater, new object[] { groupIndex, types[index] }));
        }
    }
}
