/*
 * Unit tests for the pieces behind the window: Diff's comparison messages, AppTester's handling of
 * unreadable files, AppRunner's piping of input, arguments and output, and FileFinder's pairing by
 * suffix. Each test works in its own temporary folder from FolderTest.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppRunner;
using Xunit;

namespace CustomRecodex.Tests
{
    public class PartsTests : FolderTest
    {
        static string Compare(string expected, string actual, bool identical)
        {
            string diagnostics;
            Assert.Equal(identical, new Diff().AreFilesIdentical(new StringReader(expected), new StringReader(actual), out diagnostics));
            return diagnostics;
        }

        [Fact]
        public void DiffGivesEachOutcome()
        {
            Assert.Equal("OK", Compare("a\nb\n", "a\nb\n", true));
            string different = Compare("a\nb\n", "a\nc\n", false);
            Assert.StartsWith("Different line was found - line number: 2", different);
            Assert.Contains("\"b\"", different);
            Assert.Contains("\"c\"", different);
            // These assertions match each message prefix exactly as Diff produces it, spelling
            // included.
            Assert.StartsWith("Ouput contains unexpected lines", Compare("a\n", "a\nb\n", false));
            Assert.StartsWith("More lines was expected", Compare("a\nb\n", "a\n", false));
        }

        [Fact]
        public void TestAppReportsFilesThatCannotBeOpened()
        {
            string missing = Path.Combine(folder, "missing");
            string existing = Write("1.out", "a\n");
            // TestFiles takes the expected output first and the input second, so the first row
            // lacks its expected output and the second lacks its input. Both are reported even
            // though the program path does not exist.
            List<TestResult> results = new AppTester().TestApp(Path.Combine(folder, "no-program"), new List<TestFiles>
            {
                new TestFiles(missing, existing),
                new TestFiles(existing, missing)
            });

            Assert.False(results[0].succeed);
            Assert.StartsWith("Unable to open expected output", results[0].diagnostics);
            Assert.False(results[1].succeed);
            Assert.StartsWith("Unable to open input file", results[1].diagnostics);
        }

        [Fact]
        public void AppRunnerSendsTheInputAndArgumentsAndHandsBackTheOutput()
        {
            IAppRunner runner = new AppRunner.AppRunner("/bin/cat");
            StreamReader output;

            // cat -n numbers each line, which shows that both the redirected input and the
            // argument reach the program.
            Assert.True(runner.RunAppWithArguments(Write("1.in", "first\nsecond\n"), "-n", out output));
            Assert.Equal("     1\tfirst\n     2\tsecond\n", output.ReadToEnd());
            Assert.False(runner.RunApp(Path.Combine(folder, "missing.in"), out output));

            // 50,000 numbered lines far exceed a pipe buffer, so a runner that waits for exit
            // before reading output would block. The 10-second wait turns such a hang into a
            // failure.
            string manyLines = string.Concat(Enumerable.Repeat("x\n", 50000));
            Task<string> longRun = Task.Run(() => runner.RunAppWithArguments(Write("2.in", manyLines), "-n", out output) ? output.ReadToEnd() : null);
            Assert.True(longRun.Wait(10000), "the run hangs on an output larger than the pipe holds");
            Assert.EndsWith(" 50000\tx\n", longRun.Result);

            // SetAppName swaps the program on the same runner. /bin/true prints nothing, which
            // gives an empty stream rather than a failure.
            runner.SetAppName("/bin/true");
            Assert.True(runner.RunApp(Path.Combine(folder, "2.in"), out output));
            Assert.Equal("", output.ReadToEnd());
        }

        [Fact]
        public void FileFinderPairsOnlyInputsWithTheirExpectedOutputs()
        {
            // Only a has both files: b lacks an output, c lacks an input, and notes.txt matches
            // neither suffix.
            foreach (string name in new[] { "a.in", "a.out", "b.in", "c.out", "notes.txt" })
            {
                Write(name, "");
            }

            TestFiles pair = Assert.Single(new FileFinder(".out", ".in").GetExampleFiles(folder));
            Assert.Equal(Path.Combine(folder, "a.out"), pair.expectedOutput);
            Assert.Equal(Path.Combine(folder, "a.in"), pair.exampleInput);
        }
    }
}
