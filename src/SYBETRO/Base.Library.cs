using System;
using System.Collections.Generic;
using SyvoZo.COM_SDK;

namespace SYBETRO
{
    public static partial class Base
    {
        /// <summary>The build-time and runtime macro commands, as the manager has them when called (the library window lists them); null until set.</summary>
        public static Func<List<IntegratedCommand>> GetBuildAndRunTimeCommands { get; set; }
    }
}
