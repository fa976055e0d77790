using System.Collections.Generic;
using IMPluginLib;
using MsclEngine.COM;
using SyvoZo.COM_SDK;

namespace SyvoZo.Sequence
{
    /// <summary>The dispatchers of the sequence commands; the commands manager fills the list.</summary>
    public static class SequenceManager
    {
        public static List<SequenceDispatcher> SequenceCommands { get; } = new List<SequenceDispatcher>();
    }

    /// <summary>
    /// Wraps a loaded integrated command whose info says IsSequence. <see cref="HostCommmand"/> is what
    /// the host gets: the dispatcher itself, under the command's name, menu and parameters, handing
    /// each call on to the command.
    /// </summary>
    public class SequenceDispatcher : CComCmd
    {
        public SequenceDispatcher(IntegratedCommand command) : base(command.CommandInfo)
        {
            Command = command;
        }

        public IntegratedCommand Command { get; }

        public CComCmd HostCommmand => this;

        /// <summary>The command info is the wrapped command's, given to the constructor.</summary>
        protected override void InitInternal()
        {
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum) => Command.Execute(argEnum);
    }
}
