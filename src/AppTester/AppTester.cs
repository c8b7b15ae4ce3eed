/*
 * Checks a program against pairs of input and expected-output files. For each pair it runs the
 * program on the input, compares the captured output line by line with the expected file, and
 * records a result. A pair whose expected file or input file cannot be opened still gets a failed
 * result with a short message. The result list therefore has one entry per pair, in the same order
 * as the pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AppRunner
{
    /// <summary>
    /// Outcome of one test: whether it passed, the diff message, and which input file it used.
    /// </summary>
    struct TestResult
    {
        public bool succeed;
        public string diagnostics;
        public string inputFileName;
        public TestResult(bool success, string diagnostics, string inputFileName)
        {
            this.succeed = success;
            this.inputFileName = inputFileName;
            this.diagnostics = diagnostics;
        }
        public override string ToString()
        {
            return String.Format("InputFile:\n{0}\nSucceed: {1}\nDiff output:\n{2}", inputFileName, succeed, diagnostics);
        }
    }
    class AppTester
    {
        /// <summary>
        /// One comparer is reused for every pair; it keeps no state between calls.
        /// </summary>
        Diff diff = new Diff();

        public List<TestResult> TestApp(String appName, List<TestFiles> files)
        {
            AppRunner test = new AppRunner(appName);
            List<TestResult> results = new List<TestResult>();
            foreach (TestFiles file in files)
            {
                StreamReader expected;
                StreamReader output;
                // The expected file is opened first, and the program is not run at all when that
                // fails.
                if (!TryOpenFile(file.expectedOutput, out expected))
                {
                    results.Add(new TestResult(false, "Unable to open expected output" + Environment.NewLine, file.exampleInput));
                    continue;
                }

                // False here means only that the input file could not be opened; the program's own
                // exit status is not checked.
                bool succes = test.RunApp(file.exampleInput, out output);
                if (!succes)
                {
                    results.Add(new TestResult(false, "Unable to open input file" + Environment.NewLine, file.exampleInput));
                    continue;
                }

                String diagnostics;
                // Diagnostics is "OK" on a match, otherwise a description of the first mismatch.
                succes = diff.AreFilesIdentical(expected, output, out diagnostics);
                results.Add(new TestResult(succes, diagnostics, file.exampleInput));

                expected.Close();
                output.Close();
            }
            return results;
        }

        /// <summary>
        /// Only IOException, which includes file-not-found, turns into false; other exceptions from
        /// the constructor propagate to the caller.
        /// </summary>
        bool TryOpenFile(String fileName, out StreamReader openedReader)
        {
            StreamReader input;
            
            try
            {
                input = new StreamReader(fileName);
            }
            catch (IOException)
            {
                openedReader = null;
                return false;
            }

            openedReader = input;
            return true;
        }
    }
}
