/*
 * Starts the host, expects load result 1 and the GUID command among the registered ones, then runs
 * that command twice in one macro text and expects a parsable GUID in g1 and a different one in
 * g2.
 */
using System;
using System.Linq;
using PolyWorks;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The plug-in's start on the stand-in host, and a command run from a macro line.</summary>
    public class PluginStartTests
    {
        [Fact]
        public void GuidNewRunsThroughTheHost()
        {
            var host = Host.Start();
            Assert.Equal(1, host.LoadResult);
            Assert.Contains(host.Commands, c => c.CmdNameGet() == "SYBETRO GUID NEW_GUID");

            string printed = host.Run("SYBETRO GUID NEW_GUID ( g1 )\nSYBETRO GUID NEW_GUID ( g2 )");

            Assert.Contains("SYBETRO GUID NEW_GUID -> ECRC_OK (0)", printed);
            Assert.True(Guid.TryParse(host.Variable("g1").Single(), out _));
            Assert.NotEqual(host.Variable("g1")[0], host.Variable("g2")[0]);
        }
    }
}
