/*
 * Opens the configuration update dialog for one named configuration set chosen by the caller. When
 * the sets are available, the constructor offers their names as possible values. ShouldLoad defers
 * to ConfigurationSet.IsAllowed, and OnExecute validates the name before showing the dialog
 * modally.
 */
using System;
using SYBETRO.PWConfig;
using SYBETRO.Tools;
using SYBETRO.Tools.LoggingSystem.DLog;
using IMPluginLib;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROLoadConfig : SYBETROCmdV2
    {
        /// <summary>Logger for this class</summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private StringParam ConfigNameToLoad = new StringParam("Name of configuration file to load", EParameterDirection.eParameterDirection_in);


        public CmdSYBETROLoadConfig() : base("SYBETRO PW_CONFIG LOAD", "Shows load config dialog to select PolyWorks options to update")
        {
            AddParameters(ConfigNameToLoad);
            if (ConfigurationSet.AllConfigurationSets!=null)
            {
                ConfigNameToLoad.PossibleValues = SYBETROTools.ToPossibleValuesString(ConfigurationSet.AllConfigurationSets.Keys);
            }

        }

        public override bool ShouldLoad
        {
            get { return ConfigurationSet.IsAllowed(); }
        }


        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            //First check input and return if something is missing
            if (String.IsNullOrEmpty(ConfigNameToLoad))
            {
                // An empty or missing name is rejected before any lookup.
                return ECommandReturnCodes.eCommandReturnCodes_invalidInput;
            }

            if (ConfigurationSet.AllConfigurationSets != null)
            {
                // The name is lowercased for both this check and the lookup below, so the two use
                // the same key. An unknown name returns invalidParameter.
                if (!ConfigurationSet.AllConfigurationSets.ContainsKey(((string)ConfigNameToLoad).ToLower()))
                {
                    return ECommandReturnCodes.eCommandReturnCodes_invalidParameter;
                }

                //Open dialog
                var updateConfig = new UpdateConfigWindow(ConfigurationSet.AllConfigurationSets[((string)ConfigNameToLoad).ToLower()]);
                updateConfig.ShowDialog();
                return ECommandReturnCodes.eCommandReturnCodes_success;
            }
            
            // This is reached only when no configuration sets are loaded, and it is reported as an
            // application error rather than as bad input.
            return ECommandReturnCodes.eCommandReturnCodes_applicationError;
        }
    }
}
