/*
 * Puts the Mahr gauge commands into the host's command list and gives them a common base class.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MsclEngine.COM;
using SyvoZo.COM_SDK;

namespace SyvoZo.SYBETROCommands
{
    /// <summary>
    /// The commands of the Mahr gauges (SYBETRO.MAHR.MahrManager).
    /// </summary>
    public static class MahrCommands
    {
        /// <summary>
        /// Adds one new instance of each of the five commands; calling it twice adds them twice.
        /// </summary>
        public static void InitCommands(List<CComCmd> commands)
        {
            commands.Add(new CmdSYBETROMahrMeasureNowAll());
            commands.Add(new CmdSYBETROMahrLastValueReset());
            commands.Add(new CmdSYBETROMahrLastValueAvailable());
            commands.Add(new CmdSYBETROMahrLastValueGet());
            commands.Add(new CmdSYBETROMahrChannelSet());
        }
    }

    public abstract class MahrCommand : SYBETROSlimCmd
    {
        /// <summary>
        /// Passes the name and description straight to SYBETROSlimCmd; Localizable marks the
        /// description as text to translate.
        /// </summary>
        protected MahrCommand(string name, [Localizable(true)] string desc) : base(name, desc)
        {
        }
    }
}
