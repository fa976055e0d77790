/*
 * Holds an empty placeholder class and a template command built on SYBETROCmdV2. The template
 * declares its parameters as fields, registers them in the constructor with AddParameters, and
 * computes its output in OnExecute.
 */
using SyvoZo.COM_SDK;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    class SYBETROCommandTemplates
    {
        public SYBETROCommandTemplates()
        {
        }
    }

    #region SimpleCommandWithouthMenuTemplate

    /// <summary>
    /// Template for creating a simple COM Command based on the SYBETROCmdV2 base class
    /// </summary>
    public class SimpleCommandWithoutMenuTemplate : SYBETROCmdV2
    {
        private StringParam InputParameter = new StringParam("Parameterdescription in english", EParameterDirection.PARAM_DIRECTION_IN, "optional Default value");
        private IntParam OutputParameter = new IntParam("Parameterdescription", EParameterDirection.PARAM_DIRECTION_OUT);

        public SimpleCommandWithoutMenuTemplate()
            : base("SYBETRO TEST TEMPLATE", "English description")
        {
            AddParameters(InputParameter, OutputParameter);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // The output is the input string's length: an input of "abc" sets the output variable
            // to 3.
            int length = InputParameter.Value.Length;
            OutputParameter.Variable.Value = length;

            return ECommandReturnCodes.ECRC_OK;
        }
    }

    #endregion SimpleCommandWithouthMenuTemplate
}
