namespace MsclEngine.COM
{
    /// <summary>
    /// The same base as <see cref="SyvoZo.COM_SDK.BuildtimeCommand"/>, under the engine's namespace,
    /// so commands may derive from either name.
    /// </summary>
    public abstract class BuildtimeCommand : SyvoZo.COM_SDK.BuildtimeCommand
    {
    }
}
