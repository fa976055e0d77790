using SYBETRO;
using SYBETRO.Properties;
using SyvoZo;
using SYBETRO.Tools;
using SYBETRO.Tools.LoggingSystem;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Script command that writes one configuration value by name; an unknown key or a text that does
	/// not fit the key's type fails the command and changes nothing.
	/// </summary>
	public class CmdSYBETROConfigSetValue : SYBETROCmd
	{
		protected override void InitInternal()
		{ 
			CommandInfo = new CComCmdInfo("SYBETRO CONFIG SET_VALUE", Res.plgConfigSetValue);
			var paramName = CommandInfo.CreateParam(Res.plgConfigItemName, EParameterDirection.IN, EParameterType.Str);
			var paramValue = CommandInfo.CreateParam(Res.plgConfigItemValue, EParameterDirection.IN, EParameterType.Str);
		}

		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
		{
			MString strName = ComIO.In<MString>(iIMComArgEnum, 0);
			MString strValue = ComIO.In<MString>(iIMComArgEnum, 1);

			SYBETROConfig.Default.SetPropertyValue((string)strName, (string)strValue);

			return ECommandReturnCodes.crPositive;
		}
	}

	/// <summary>
	/// Script command that returns one configuration value by name as a string in output parameter
	/// 1.
	/// </summary>
	public class CmdSYBETROConfigGetValue : SYBETROCmd
	{
		protected override void InitInternal()
		{
			CommandInfo = new CComCmdInfo("SYBETRO CONFIG GET_VALUE", Res.plgConfigGetValue);
			var paramName = CommandInfo.CreateParam(Res.plgConfigItemName, EParameterDirection.IN, EParameterType.Str);
			var paramValue = CommandInfo.CreateParam(Res.plgConfigItemValue, EParameterDirection.OUT, EParameterType.Str);
		}

		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
		{
			MString strName = ComIO.In<MString>(iIMComArgEnum, 0);
			ComIO.OutStr(iIMComArgEnum, 1, SYBETROConfig.Default.GetPropertyValue((string)strName).ToString());

			return ECommandReturnCodes.crPositive;
		}
	}

	/// <summary>
	/// Script command that returns the logged error state as an integer; it derives from the plain
	/// base command, not the SYBETRO command base.
	/// </summary>
	public class CmdSYBETROErrStatusGet : CComCmd
	{
		protected override void InitInternal()
		{
			CommandInfo = new CComCmdInfo("SYBETRO ERR_STATE GET_VALUE", Res.plgErrStateGet);
			var paramName = CommandInfo.CreateParam(Res.plgErrStateValue, EParameterDirection.OUT, EParameterType.Int);
		}

		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
		{
			var state = (int)DLog.ErrStatusTarget.GetErrorState();
			ComIO.OutInt(iIMComArgEnum, 0, state);

			return ECommandReturnCodes.crPositive;
		}
	}
}
