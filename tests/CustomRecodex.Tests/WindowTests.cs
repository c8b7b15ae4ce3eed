using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppRunner;
using Xunit;

namespace CustomRecodex.Tests
{
    public class WindowTests : FolderTest
    {
        [Fact]
        public void ResultVisualiserLabelsEachResultByItsFileName()
        {
            Panel canvas = new Panel { Height = 30 };
            ResultVisualiser visualiser = new ResultVisualiser(canvas, new Label());
            visualiser.RenderResults(new List<TestResult>
            {
                new TestResult(true, "OK", Path.Combine(folder, "1.in")),
                new TestResult(false, "More lines was expected (1)", Path.Combine(folder, "2.in"))
            });

            Label[] labels = canvas.Controls.OfType<Label>().ToArray();
            Assert.Equal(2, labels.Length);
            Assert.Contains("Succeed", labels[0].Text);
            Assert.Equal(visualiser.succesffulTestColor, labels[0].ForeColor);
            Assert.Contains("More lines was expected (1)", labels[1].Text);
            Assert.Equal(visualiser.failedTestColor, labels[1].ForeColor);
            Assert.Contains("1.in", labels[0].Text);
            Assert.All(labels, label => Assert.DoesNotContain(folder, label.Text));
            Assert.True(labels[1].Left > 0);
        }
    }
}
