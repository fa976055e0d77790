using System;
using IMPluginLib;

namespace MsclEngine.COM
{
    /// <summary>
    /// Base of every plug-in command. Initialization: <see cref="Init"/> runs
    /// <see cref="InitInternal"/> (which creates <see cref="CommandInfo"/>) and <see cref="PostInit"/>.
    /// Execution by the host: <see cref="OnPreExecute"/> → <see cref="ExecuteInternal"/> →
    /// <see cref="PostprocessArguments"/> → <see cref="OnPostExecute"/>.
    /// </summary>
    public abstract class CComCmd : IIMCommand
    {
        private bool _initialized;

        protected CComCmd()
        {
        }

        protected CComCmd(CComCmdInfo info)
        {
            CommandInfo = info;
        }

        /// <summary>Name, menu and parameters; null until the command creates it.</summary>
        public CComCmdInfo CommandInfo { get; protected set; }

        /// <summary>False: the command is not offered to the host (e.g. not available in this configuration).</summary>
        public virtual bool ShouldLoad { get; protected set; } = true;

        /// <summary>False hides the menu entry; the command stays registered.</summary>
        protected virtual bool ShowMenu => true;

        /// <summary>Initialized successfully and <see cref="ShouldLoad"/>.</summary>
        public bool Loaded => _initialized && ShouldLoad;

        /// <summary>Runs <see cref="InitInternal"/> and <see cref="PostInit"/>; false when one throws or no <see cref="CommandInfo"/> results.</summary>
        public bool Init()
        {
            try
            {
                InitInternal();
                PostInit();
                _initialized = CommandInfo != null;
                if (!_initialized)
                    Mscl.Logger?.Error($"Command {GetType().Name} has no command info after initialization.");
            }
            catch (Exception ex)
            {
                _initialized = false;
                Mscl.Logger?.Error($"Initialization of command {GetType().Name} failed: {ex}");
            }
            return _initialized;
        }

        protected abstract void InitInternal();

        /// <summary>Called right after <see cref="InitInternal"/>.</summary>
        protected virtual void PostInit()
        {
        }

        /// <summary>False stops the command before <see cref="ExecuteInternal"/>.</summary>
        protected virtual bool OnPreExecute(IIMCommandArgumentEnum argEnum) => true;

        protected abstract ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum);

        /// <summary>Called after <see cref="ExecuteInternal"/> returned, whatever it returned.</summary>
        protected virtual void PostprocessArguments(IIMCommandArgumentEnum argEnum)
        {
        }

        /// <summary>
        /// Always called last with the command's result, also when <see cref="OnPreExecute"/>
        /// refused or something threw, so that whatever OnPreExecute set up can be undone.
        /// </summary>
        protected virtual void OnPostExecute(ECommandReturnCodes ret)
        {
        }

        public string CmdNameGet() => CommandInfo?.Name ?? "";

        public string MenuLocationGet() => ShowMenu ? CommandInfo?.MenuLocation ?? "" : "";

        public IIMCommandParameterEnum ParamEnumGet() => CommandInfo?.ParamEnumGet();

        /// <summary>
        /// Runs the command for the host. A refusal of <see cref="OnPreExecute"/> and any exception
        /// give <see cref="ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR"/>.
        /// </summary>
        public ECommandReturnCodes Execute(IIMCommandArgumentEnum argEnum)
        {
            var ret = ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;
            try
            {
                if (OnPreExecute(argEnum))
                {
                    ret = ExecuteInternal(argEnum);
                    PostprocessArguments(argEnum);
                }
            }
            catch (Exception ex)
            {
                ret = ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;
                Mscl.Logger?.Error($"Command \"{CmdNameGet()}\" failed: {ex}");
            }

            try
            {
                OnPostExecute(ret);
            }
            catch (Exception ex)
            {
                ret = ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;
                Mscl.Logger?.Error($"Command \"{CmdNameGet()}\" failed after execution: {ex}");
            }
            return ret;
        }
    }
}
