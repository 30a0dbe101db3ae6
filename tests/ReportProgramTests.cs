/*
 * Checks that DruckCollection moves the objects gathered for a page into its page collection only
 * when the next page is started.
 */
using System.Collections;
using System.Drawing;
using ReportProgram;
using Xunit;

namespace Lohn.Tests
{
    public class ReportProgramTests
    {
        [Fact]
        public void DruckCollection_StoresEachPageWhenTheNextStarts()
        {
            var drCol = new DruckCollection();
            drCol.Init();
            drCol.PageCollectionAddAndNewArrayList();
            drCol.AddTextObjekt(null, Brushes.Black, "Seite 1", 1, 1);
            drCol.AddLineObjekt(Brushes.Black, 1, 1, 2, 10, 2);
            drCol.PageCollectionAddAndNewArrayList();
            drCol.AddTextObjekt(null, Brushes.Black, "Seite 2", 1, 1);
            // Two start calls so far but one stored page, since page two's text stays pending
            // until the next call.
            Assert.Equal(1, drCol.PageColCount());
            drCol.PageCollectionAddAndNewArrayList();
            Assert.Equal(2, drCol.PageColCount());
            // Page one holds its text and its line, while page two holds only its text.
            Assert.Equal(2, ((ArrayList)drCol.PageCol()[0]).Count);
            Assert.Single((ArrayList)drCol.PageCol()[1]);
        }
    }
}
