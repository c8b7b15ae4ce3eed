using System;
using System.Collections.Generic;
using System.IO;
using AppRunner;
using Xunit;

namespace CustomRecodex.Tests
{
    public class PartsTests : IDisposable
    {
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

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
            Assert.StartsWith("Ouput contains unexpected lines", Compare("a\n", "a\nb\n", false));
            Assert.StartsWith("More lines was expected", Compare("a\nb\n", "a\n", false));
        }

        [Fact]
        public void TestAppReportsFilesThatCannotBeOpened()
        {
            string missing = Path.Combine(folder, "missing");
            string existing = Write("1.out", "a\n");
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
    }
}
