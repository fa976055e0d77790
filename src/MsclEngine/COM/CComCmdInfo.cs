using System.Collections.Generic;
using IMPluginLib;

namespace MsclEngine.COM
{
    /// <summary>
    /// What the host knows of a command: name, menu location and parameters.
    /// </summary>
    public class CComCmdInfo
    {
        private readonly CComCmdParamEnum _params = new CComCmdParamEnum();
        private readonly List<string> _deprecatedNames = new List<string>();
        private string _menuLocation = "";

        public CComCmdInfo(string name, string desc)
        {
            Name = name;
            Description = desc;
        }

        /// <summary>The name macros call the command by, e.g. "SYBETRO GUID NEW_GUID".</summary>
        public string Name { get; set; }

        public string Description { get; }

        /// <summary>The menu path, "" for no menu entry. Never null.</summary>
        public string MenuLocation
        {
            get => _menuLocation;
            set => _menuLocation = value ?? "";
        }

        /// <summary>The help file of the command; null for none.</summary>
        public string DocuFileName { get; set; }

        /// <summary>The command is a step of a measurement sequence.</summary>
        public bool IsSequence { get; set; }

        /// <summary>Former names of the command (from <see cref="DeprecatedNameAdd"/>).</summary>
        public IReadOnlyList<string> DeprecatedNames => _deprecatedNames;

        /// <summary>The parameters; the same list as <see cref="ParamEnumGet"/>.</summary>
        public CComCmdParamEnum ParameterEnum => _params;

        public CComCmdParamEnum ParamEnumGet() => _params;

        public void MenuLocationSet(string menuLocation) => MenuLocation = menuLocation;

        public void DeprecatedNameAdd(string name) => _deprecatedNames.Add(name);

        /// <summary>Adds a parameter and returns its info, so defaults can be set on it afterwards.</summary>
        public CComCmdParamInfo CreateParam(string description, EParameterDirection argDir, EParameterType argType)
        {
            var info = new CComCmdParamInfo(description, argDir, argType);
            _params.CmdParamAdd(info);
            return info;
        }
    }

    /// <summary>
    /// The parameters of a command, in argument order.
    /// </summary>
    public class CComCmdParamEnum : IIMCommandParameterEnum
    {
        private readonly List<CComCmdParam> _params = new List<CComCmdParam>();

        public void CmdParamAdd(CComCmdParam param) => _params.Add(param);

        public void CmdParamAdd(CComCmdParamInfo info) => _params.Add(new CComCmdParam(info));

        public int ParamsGetNb() => _params.Count;

        /// <summary>Parameter <paramref name="index"/>; null when out of range.</summary>
        public void ParamGet(int index, out IIMCommandParameter param)
        {
            param = index >= 0 && index < _params.Count ? _params[index] : null;
        }
    }
}
