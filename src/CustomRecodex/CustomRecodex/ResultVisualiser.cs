/*
 * Lays out test results on a panel as coloured text labels stacked in columns. RenderResults
 * clears the panel and the test counter, builds one label per result (green-ish with "Succeed" or
 * red with diagnostics), then places each label below the previous one. nextTop, nextLeft and
 * maxWidth carry layout state from one label to the next, so labels must be placed in result
 * order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AppRunner;
using static System.Environment;
using static System.String;

namespace CustomRecodex
{
    class ResultVisualiser
    {
        private Panel canvas;
        private Label prototype;
        private int nextTop;
        private int nextLeft;
        private int padding;
        private int maxWidth;
        /// <summary>
        /// Counter shown in each label; it restarts at 0 on every render and increments once per
        /// created label.
        /// </summary>
        private int testNumber;

        public Color failedTestColor { get; set; } = Color.FromArgb(192, 0, 0);
        public Color succesffulTestColor { get; set; } = Color.FromArgb(128, 255, 128);

        public ResultVisualiser(Panel canvas, Label prototype)
        {
            this.canvas = canvas;
            this.prototype = prototype;
        }

        public void RenderResults(List<TestResult> results)
        {
            RestartCanvas();

            foreach (var result in results)
            {
                var resultLabel = GetLabebFrom(result);
                SetPositionToLable(resultLabel);
            }

            canvas.Refresh();
        }

        private void SetPositionToLable(Label label)
        {
            label.Top = nextTop;
            label.Left = nextLeft;

            // Wrapping is checked after placement, so a label that would end past the canvas
            // bottom is moved; one ending exactly at the canvas height stays.
            nextTop += label.Height + padding;
            if (maxWidth < label.Width)
            {
                maxWidth = label.Width;
            }

            // The Top > 0 guard stops endless recursion when a label is taller than the canvas:
            // once moved to the top of a new column it stays. Example: canvas height 100, label
            // height 40, padding 0, labels go at 0, 40, 80; the third gives nextTop 120, so it
            // moves to Top 0 of the next column and nextTop becomes 40.
            if (nextTop > canvas.Height && label.Top > 0)
            {
                nextLeft += maxWidth + padding;
                maxWidth = 0;
                nextTop = 0;

                SetPositionToLable(label);
            }
        }

        private void RestartCanvas()
        {
            nextLeft = 0;
            nextTop = 0;
            canvas.Controls.Clear();
            testNumber = 0;
        }

        private Label GetLabebFrom(TestResult result)
        {
            if (result.succeed)
            {
                return CreateSuccesfulResultLabel(result);
            }

           return CreateFailedResultLabel(result);
        }

        private Label CreateSuccesfulResultLabel(TestResult result)
        {
            Label lbl = CreateBaseLabel();

            lbl.ForeColor = succesffulTestColor;
            lbl.Text =
                $"Test number {testNumber++}"
                + NewLine
                + $@"Input File: ...\{GetLastPartOfPath(result.inputFileName)}" +
                 NewLine +
                "Succeed" +
                NewLine +
                "--------------------------";

            return lbl;
        }

        private Label CreateFailedResultLabel(TestResult result)
        {
            var lbl = CreateBaseLabel();
            lbl.ForeColor = failedTestColor;
            lbl.Text =
             $"Test number {testNumber++}"
            + NewLine
               + $@"Input File: ...\{GetLastPartOfPath(result.inputFileName)}" +
               NewLine +
               "Output error: " + NewLine +
               result.diagnostics + NewLine +
               "--------------------------";

            return lbl;
        }

        private Label CreateBaseLabel()
        {
            // Setting Parent adds the label to canvas.Controls, which is what RestartCanvas
            // clears.
            return new Label() { Parent = canvas, AutoSize = true, Font = prototype.Font };
        }

        public string GetLastPartOfPath(string path)
        {
           // Starting at Length - 2 ignores a trailing separator, so "C:\tests\dir\" yields "dir\"
           // while "C:\tests\in.txt" yields "in.txt". A path with no separator, or an empty one,
           // is returned unchanged.
           for(int i = path.Length - 2; i >= 0; i--)
           {
                if (path[i] == Path.DirectorySeparatorChar)
                {
                    return path.Substring(i + 1);
                }
           }

            return path;
        }
    }
}
