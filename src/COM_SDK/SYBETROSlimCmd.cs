using System.ComponentModel;

using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;


namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Base class for a new way of creating D3D plug-in commands for PolyWorks.
	/// </summary>
	public abstract class SYBETROSlimCmd : CComCmd
    {
        string _name;
        string _desc;

        protected SYBETROSlimCmd(string name, [Localizable(true)] string desc) : base()
        {
            _name = name;
            _desc = desc;
        }

        /// <summary>
        /// The command info is built from the constructor values before the overload lets derived
        /// commands add parameters.
        /// </summary>
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo(_name, _desc);
            InitInternal(CommandInfo);
        }

        protected virtual void InitInternal(CComCmdInfo cmdInfo)
        {
        }
	}
}
