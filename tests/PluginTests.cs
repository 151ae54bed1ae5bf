/*
 * Loads the Inventor plugin's assembly into the tracker and expects exactly one InventorRetriever
 * to be registered; that retriever must return null for an unrelated process, while an Inventor
 * process goes on to the document lookup.
 */
using System;

using ManicTime;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using Plugins.AutoDeskInventor;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void TrackerLoadsOneInventorRetriever()
        {
            Tracker tracker = new Tracker();
            tracker.Load(typeof(PluginRegistrator).Assembly);

            // Assert.Single fails on zero or several retrievers, then hands back the only one for
            // the type check.
            Assert.IsType<InventorRetriever>(Assert.Single(tracker.Retrievers));
        }

        [Fact]
        public void OnlyInventorsProcessGoesOnToTheLookup()
        {
            IDocumentRetreiver retriever = new InventorRetriever();

            Assert.Null(retriever.GetDocument(new ApplicationInfo { ProcessName = "notepad.exe" }));
            // The NotImplementedException shows that the call got past the process check into the
            // lookup.
            Assert.Throws<NotImplementedException>(
                () => retriever.GetDocument(new ApplicationInfo { ProcessName = "INVENTOR.exe" }));
        }
    }
}
