using System;
using System.IO;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class UiStartTests
    {
        /// <summary>The program started once (for every test that needs it running), as `dotnet run` starts it: its exit code and what it wrote.</summary>
        internal static readonly Lazy<(int Code, string Output)> Started = new Lazy<(int, string)>(() =>
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Tuple elements are evaluated left to right, so Main finishes before its output
                // is read.
                return (Module1.Main(), output.ToString());
            }
            finally
            {
                // Restores the saved writer even if Main throws, so later tests write to the real
                // console.
                Console.SetOut(console);
            }
        });

        [Fact]
        public void StartBringsUpTheAppDocumentFrameViewAndWarningsPage()
        {
            Assert.Equal(0, Started.Value.Code);
            // Dropping carriage returns makes the expected text match with either CRLF or LF line
            // endings.
            Assert.Equal("CFrameWnd \"Untitled - Finglow2000\"\nCEngModView \"\"\nCWarnPage \"Warnings\"\n", Started.Value.Output.Replace("\r", ""));
            Assert.Equal((nint)Module1.theApp, (nint)Module1.AfxGetApp());
            AfxDocTemplate t = Module1.afxDocTemplates[0];
            Assert.Equal("CFinglow2000Doc", Module1.AfxClassOf(t.Document).Name);
            Assert.Equal("CEngModView", Module1.AfxClassOf(t.View).Name);
            Assert.Equal((nint)t.Frame, (nint)Module1.afxMainWnd);
            Assert.NotEqual(0, Module1.IsWindowVisible(Module1.AfxHandle(t.View)));
            Assert.NotEqual(0, Module1.IsWindowVisible(Module1.AfxHandle((CWnd*)Module1.nWarnPage)));
        }
    }
}
