using System;
using System.Collections.Generic;
using SyvoZo.Sequence;

namespace SYBETRO
{
    public static partial class Base
    {
        /// <summary>The sequence dispatchers as the commands manager holds them (set by the manager).</summary>
        public static Func<List<SequenceDispatcher>> GetSequenceCommands { get; set; }
    }
}
