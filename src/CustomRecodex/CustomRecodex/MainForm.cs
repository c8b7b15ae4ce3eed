/*
 * Window for checking a console program against sample files. Its text fields give the program
 * path, the inputs folder, the expected outputs folder and the two file suffixes. Test pairs
 * inputs with expected outputs through FileFinder, runs the pairs with AppTester and shows the
 * results in the scrolling results panel via ResultVisualiser. Make outputs has OutputMaker save
 * the program's output for every input into the expected outputs folder. The fields are read at
 * each click, so edits apply to the next run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AppRunner;

namespace CustomRecodex
{
    class MainForm : Form
    {
        /// <summary>
        /// A height of 195 fits five field rows 30 pixels apart starting at 10, plus the button row
        /// at 160.
        /// </summary>
        private Panel fieldsPanel = new Panel { Dock = DockStyle.Top, Height = 195 };
        private TextBox programTextBox;
        private TextBox inputsTextBox;
        private TextBox expectedTextBox;
        private TextBox inputSuffixTextBox;
        private TextBox outputSuffixTextBox;
        private ResultVisualiser visualiser;

        public MainForm()
        {
            Text = "CustomRecodex";
            ClientSize = new Size(800, 600);

            var resultsPanel = new Panel { Name = "resultsPanel", Dock = DockStyle.Fill, AutoScroll = true };
            // The fill panel is added before the top-docked panel because Windows Forms docks the
            // last-added control first, which keeps the results below the fields rather than under
            // them.
            Controls.Add(resultsPanel);
            Controls.Add(fieldsPanel);
            visualiser = new ResultVisualiser(resultsPanel, new Label { Font = new Font(FontFamily.GenericMonospace, 9) });

            // The window tests look these control names up with Controls.Find, so renaming them
            // breaks those tests.
            programTextBox = AddField("programTextBox", "Program", "");
            inputsTextBox = AddField("inputsTextBox", "Inputs folder", "");
            expectedTextBox = AddField("expectedTextBox", "Expected outputs folder", "");
            inputSuffixTextBox = AddField("inputSuffixTextBox", "Input suffix", ".in");
            outputSuffixTextBox = AddField("outputSuffixTextBox", "Output suffix", ".out");
            AddButton("testButton", "Test", 10, TestClick);
            AddButton("makeOutputsButton", "Make outputs", 110, MakeOutputsClick);
        }

        private TextBox AddField(string name, string caption, string text)
        {
            // Each earlier field added a label and a text box, so halving the control count gives
            // the row. The third field sees 4 controls and sits at 10 + 30 * 2 = 70. Buttons are
            // added only after all fields, which keeps this count exact.
            int top = 10 + 30 * (fieldsPanel.Controls.Count / 2);
            fieldsPanel.Controls.Add(new Label { Text = caption, Left = 10, Top = top + 3, AutoSize = true });
            var textBox = new TextBox { Name = name, Text = text, Left = 170, Top = top, Width = fieldsPanel.Width - 180, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            fieldsPanel.Controls.Add(textBox);
            return textBox;
        }

        private void AddButton(string name, string text, int left, EventHandler click)
        {
            var button = new Button { Name = name, Text = text, Left = left, Top = 160, Width = 90 };
            button.Click += click;
            fieldsPanel.Controls.Add(button);
        }

        private FileFinder CreateFinder()
        {
            return new FileFinder(outputSuffixTextBox.Text, inputSuffixTextBox.Text);
        }

        private void TestClick(object sender, EventArgs e)
        {
            var files = CreateFinder().GetExampleFiles(expectedTextBox.Text, inputsTextBox.Text);
            visualiser.RenderResults(new AppTester().TestApp(programTextBox.Text, files));
        }

        private void MakeOutputsClick(object sender, EventArgs e)
        {
            var inputs = CreateFinder().GetAllInputFiles(inputsTextBox.Text);
            new OutputMaker(outputSuffixTextBox.Text, inputSuffixTextBox.Text).RunAppAndSaveOut(programTextBox.Text, expectedTextBox.Text, inputs);
        }
    }
}
