/*
 * Sends one report through each Logger entry point and polls the files they land in until each
 * file holds its text. Both error overloads, with and without a sender, write to one raw error
 * file.
 */
using System;
using VeldaRex;
using Xunit;

namespace Tests
{
    public class LoggerTests
    {
        [Fact]
        public void EachReportIsWrittenToItsFile()
        {
            Logger.OnError(new object(), new InvalidOperationException("first fault"), "from the sender's report");
            Logger.OnError(new FormatException("second fault"), "from the plain report");
            Logger.OnHistoryWrite("Los Andinos - Cielo de Cusco Aired at : now");
            Logger.OnHistoryLogDone("a raw line");
            Window.Until(() => Window.Holding(Window.Logged("rawFolderPath", "rawErrorPath"), "System.InvalidOperationException", "first fault", "from the sender's report", "System.FormatException", "second fault", "from the plain report"));
            // The history path is relative, so the test folder goes in front; each raw path is the
            // two fields joined.
            Window.Until(() => Window.Holding(Window.Folder + Window.Logged("historyLogPath"), "Los Andinos - Cielo de Cusco Aired at : now"));
            Window.Until(() => Window.Holding(Window.Logged("rawFolderPath", "rawLogPath"), "a raw line"));
        }
    }
}
