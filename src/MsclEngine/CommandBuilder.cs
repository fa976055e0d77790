using System.Collections.Generic;
using System.Text;
using SYBETRO.Tools.Math;

namespace MsclEngine
{
    /// <summary>
    /// Builds one MSCL command from a header and its arguments:
    /// <c>new CommandBuilder&lt;Command&gt;().Hdr("X GET( ").Arg(3, " , ").Arg&lt;MInt&gt;(out v, "").End().cmd</c>
    /// gives <c>X GET( 3 , mvar_1)</c> with <c>v</c> declared as an output variable.
    /// </summary>
    public class CommandBuilder<T> where T : Command, new()
    {
        private readonly StringBuilder _text = new StringBuilder();
        private string _header = "";

        /// <summary>The built command (complete after <see cref="End"/>).</summary>
        public T cmd { get; } = new T();

        /// <summary>Writes the header as it is; headers end with "( ".</summary>
        public CommandBuilder<T> Hdr(string header)
        {
            _header = header;
            _text.Append(header);
            return this;
        }

        public CommandBuilder<T> Arg(int? v, string sep) => Put(v, sep);

        public CommandBuilder<T> Arg(double? v, string sep) => Put(v, sep);

        /// <summary>A string argument; null leaves the slot empty.</summary>
        public CommandBuilder<T> Arg(string v, string sep) => Put(v, sep);

        public CommandBuilder<T> Arg(IEnumerable<string> v, string sep) => Put(v, sep);

        public CommandBuilder<T> Arg(IEnumerable<int> v, string sep) => Put(v, sep);

        public CommandBuilder<T> Arg(IEnumerable<double> v, string sep) => Put(v, sep);

        /// <summary>A point or direction: three argument slots <c>x, y, z</c>.</summary>
        public CommandBuilder<T> Arg(Vec3D v, string sep) => Put(v, sep);

        /// <summary>An output: creates <paramref name="v"/>, declares it and writes its name.</summary>
        public CommandBuilder<T> Arg<TM>(out TM v, string sep) where TM : MVar, new()
        {
            v = new TM();
            cmd.Declare(v);
            return Put(v, sep);
        }

        /// <summary>Closes the argument list with ")" and adds the command text to <see cref="cmd"/>.</summary>
        public CommandBuilder<T> End()
        {
            cmd.AddLine(_text.Append(")").ToString(), _header);
            return this;
        }

        private CommandBuilder<T> Put(object v, string sep)
        {
            _text.Append(MsclText.Literal(v)).Append(sep);
            return this;
        }
    }
}
