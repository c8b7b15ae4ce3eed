/*
 * Tests of the window: ResultVisualiser's labels, and the form's two buttons clicked end to end
 * with /bin/cat as the program. Because cat copies each input, each output matches its input.
 */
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
            // The short 30-pixel canvas goes with the last assertion, which requires the second
            // label to start right of the left edge.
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
            // Labels show only the file name, never the temporary folder path.
            Assert.All(labels, label => Assert.DoesNotContain(folder, label.Text));
            Assert.True(labels[1].Left > 0);
        }

        MainForm ShowFilledForm(string inputs, string expected)
        {
            MainForm form = new MainForm();
            // Show is needed because PerformClick raises Click only for a control that can be
            // selected, which requires it to be visible.
            form.Show();
            // Find must search child controls, since the text boxes live inside the fields panel.
            // The suffixes keep their .in and .out defaults.
            form.Controls.Find("programTextBox", true)[0].Text = "/bin/cat";
            form.Controls.Find("inputsTextBox", true)[0].Text = inputs;
            form.Controls.Find("expectedTextBox", true)[0].Text = expected;
            return form;
        }

        [Fact]
        public void TestButtonShowsEachResult()
        {
            Write("in/1.in", "a\nb\n");
            Write("in/2.in", "a\nb\n");
            Write("out/1.out", "a\nb\n");
            Write("out/2.out", "a\nc\n");

            using (MainForm form = ShowFilledForm(Path.Combine(folder, "in"), Path.Combine(folder, "out")))
            {
                ((Button)form.Controls.Find("testButton", true)[0]).PerformClick();

                Label[] labels = form.Controls.Find("resultsPanel", true)[0].Controls.OfType<Label>().ToArray();
                Assert.Equal(2, labels.Length);
                Assert.Contains("Succeed", labels[0].Text);
                Assert.Contains("Different line was found - line number: 2", labels[1].Text);
            }
        }

        [Fact]
        public void MakeOutputsButtonSavesTheOutputs()
        {
            Write("in/1.in", "a\n");
            Write("in/2.in", "b\nc\n");
            // The output folder is created beforehand. The files are read after the form is
            // disposed, because the click handler runs within PerformClick.
            string expected = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;

            using (MainForm form = ShowFilledForm(Path.Combine(folder, "in"), expected))
            {
                ((Button)form.Controls.Find("makeOutputsButton", true)[0]).PerformClick();
            }

            // Each output takes the input's name with the .out suffix in place of .in.
            Assert.Equal("a\n", File.ReadAllText(Path.Combine(expected, "1.out")));
            Assert.Equal("b\nc\n", File.ReadAllText(Path.Combine(expected, "2.out")));
        }
    }
}
