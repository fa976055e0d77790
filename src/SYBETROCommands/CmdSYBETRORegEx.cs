/*
 * Abstract base shared by the regex commands below: it holds the Input and Pattern string
 * parameters, which each derived command registers itself through its own AddParameters call.
 */
using SyvoZo.COM_SDK;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public abstract class CmdSYBETRORegEx : SYBETROCmdV2
    {
        protected StringParam Input =     new StringParam("Input: The string to search for a match.");
        protected StringParam Pattern = new StringParam("Pattern: The regular expression pattern to match.");

        protected CmdSYBETRORegEx(string name, string desc, string menu = null) : base(name, desc, menu)
        {

        }
    }
}
