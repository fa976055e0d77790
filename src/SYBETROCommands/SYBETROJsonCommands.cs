/*
 * Exposes JSON parsing and querying as commands that hand out integer ids instead of token
 * objects. A parse stores the parsed token in a static registry shared by every JSON command and
 * returns its id. The select commands look up a token by id, run a JPath query on it and register
 * each result under a fresh id; the string and type commands only read a registered token. Ids
 * count up from 1, so 0 can mean "no token". CLOSE_ALL empties the registry and restarts the
 * count, which invalidates every id handed out before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IMPluginLib;
using SyvoZo.COM_SDK;
using MsclEngine.COM;
using SYBETRO.PW;
using System.Windows.Forms;
using SYBETRO.Tools;
using MsclEngine;
using SYBETRO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYBETRO.Tools.LoggingSystem;
using static SyvoZo.COM_SDK.SYBETROCmdV2;

namespace SyvoZo.SYBETROCommands
{
    public static class SYBETROJsonCommands
    {
        /// <summary>
        /// Adds one instance of each JSON command to the list the caller registers.
        /// </summary>
        public static void InitCommands(List<CComCmd> commands)
        {
            commands.Add(new SYBETROJsonParse());
            commands.Add(new SYBETROJsonTokenSelectFirstCommand());
            commands.Add(new SYBETROJsonTokenSelectAllCommand());
            commands.Add(new SYBETROJsonTokenToStringCommand());
            commands.Add(new SYBETROJsonTokenGetTypeCommand());
            commands.Add(new SYBETROJsonCloseAll());
        }
    }

    public abstract class SYBETROJsonCommandBase : SYBETROCmdV2
    {
        /// <summary>
        /// Last id handed out; because it is static, every subclass shares it, and it is only
        /// incremented or reset to 0.
        /// </summary>
        private static int _lastId;

        public static readonly Dictionary<Int32, JToken> Tokens = new Dictionary<Int32, JToken>();

        protected SYBETROJsonCommandBase(string name, string desc, string menu = null) : base(name, desc, menu)
        {
        }

        /// <summary>
        /// Pre-increments, so the first id after startup or a reset is 1 and 0 is never returned.
        /// </summary>
        protected static Int32 GetUniqueId()
        {
            _lastId++;
            return _lastId;
        }

        protected static void ResetUniqueId()
        {
            _lastId = 0;
        }

        public static Int32 ParseJsonStringAndAddToTokens(string jsonString)
        {
            // The id is taken before parsing, so if JToken.Parse throws on malformed text, that id
            // is used up and nothing is stored under it.
            var index = GetUniqueId();
            var t = JToken.Parse(jsonString);
            Tokens.Add(index, t);
            return index;
        }
    }

    public abstract class SYBETROJsonTokenCommand : SYBETROJsonCommandBase
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        protected readonly IntParam UniqueTokenId = new IntParam("Unique id to identify the JToken");
        protected readonly OffOnParam ErrorWhenNoMatch = new OffOnParam("Error when JPath has no match", EParameterDirection.PARAM_DIRECTION_IN, OffOnEnum.On);

        protected SYBETROJsonTokenCommand(string name, string desc, string menu = null) : base(name, desc, menu)
        {
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            var id = UniqueTokenId.Value;

            // The lookup sits outside the try below, so an unknown id reaches the caller as an
            // exception rather than as COMMAND_RESULT_FAILED.
            if (!Tokens.TryGetValue(id, out var token))
            {
                throw new Exception($"Unable to find JToken with ID {id}");
            }

            try
            {
                // Any failure inside the typed operation is logged with the id and turned into
                // COMMAND_RESULT_FAILED. This includes a JPath that matches nothing while
                // ErrorWhenNoMatch is on.
                return OnExecute(token);
            }
            catch (Exception ex)
            {
                Log.Error($"JSON operation failed! Id: '{id}' Error: {ex.Message}", ex, nameof(OnExecute));
                return ECommandReturnCodes.COMMAND_RESULT_FAILED;
            }
        }

        protected abstract ECommandReturnCodes OnExecute(JToken node);
    }

    /// <summary>
    /// Json Parsing Command
    /// </summary>
    public class SYBETROJsonParse : SYBETROJsonCommandBase
    {
        protected StringParam JsonString = new StringParam("JSON string");
        protected IntParam OutTokenId = new IntParam("Returns the token id of the JSON string", EParameterDirection.PARAM_DIRECTION_OUT);

        public SYBETROJsonParse() : base("SYBETRO JSON PARSE", "Parse a JSON string and return the token id")
        {
            AddParameters(JsonString, OutTokenId);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // The returned id identifies the root token of the parsed text, for use by the token
            // commands.
            OutTokenId.Variable.Value = ParseJsonStringAndAddToTokens(JsonString.Value);

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    /// <summary>
    /// Selects a single token based on a JPath expression, if it returns multiple tokens the first of them is returned.
    /// </summary>
    public class SYBETROJsonTokenSelectFirstCommand : SYBETROJsonTokenCommand
    {
        protected StringParam JPath = new StringParam("JPath expression");
        protected IntParam OutTokenId = new IntParam("Returns the token id of the JToken", EParameterDirection.PARAM_DIRECTION_OUT);

        public SYBETROJsonTokenSelectFirstCommand() : base("SYBETRO JSON TOKEN SELECT_FIRST", "Returns the first token that matches the JPath expression. (Returns 0 if no token was found)")
        {
            AddParameters(UniqueTokenId, JPath, OutTokenId, ErrorWhenNoMatch);
        }

        protected override ECommandReturnCodes OnExecute(JToken token)
        {
            // With ErrorWhenNoMatch on, Json.NET throws when nothing matches; with it off, an
            // empty sequence comes back. ToArray evaluates the query once for both the Any check
            // and First.
            var currentNodeArray = token.SelectTokens(JPath.Value, ErrorWhenNoMatch.ValueBool).ToArray();

            if (!currentNodeArray.Any())
            {
                // 0 works as a no-match marker because GetUniqueId never returns it.
                OutTokenId.Variable.Value = 0;
                return ECommandReturnCodes.COMMAND_RESULT_OK;
            }

            var index = GetUniqueId();
            // Each call registers the match under a new id, even when the same token was
            // registered before.
            Tokens.Add(index, currentNodeArray.First());
            OutTokenId.Variable.Value = index;

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    /// <summary>
    /// Selects a list of tokens based on a JPath expression
    /// </summary>
    public class SYBETROJsonTokenSelectAllCommand : SYBETROJsonTokenCommand
    {
        protected StringParam JPath = new StringParam("JPath expression");
        protected IntArrayParam outTokenIds = new IntArrayParam("Returns all token ids", EParameterDirection.PARAM_DIRECTION_OUT);

        public SYBETROJsonTokenSelectAllCommand() : base("SYBETRO JSON TOKEN SELECT_ALL", "Returns a list of token ids matching the JPath expression (Returns 0 if no Node was found)")
        {
            AddParameters(UniqueTokenId, JPath, outTokenIds, ErrorWhenNoMatch);
        }

        protected override ECommandReturnCodes OnExecute(JToken token)
        {
            var nodes = token.SelectTokens(JPath.Value, ErrorWhenNoMatch.ValueBool);

            var ids = new List<int>();

            // Every match gets its own id, in the order SelectTokens yields them; with no match
            // and ErrorWhenNoMatch off, the list stays empty.
            foreach (var node in nodes)
            {
                var id = GetUniqueId();
                Tokens.Add(id, node);
                ids.Add(id);
            }

            outTokenIds.Variable.Value = ids;

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    /// <summary>
    /// Returns the current string value of a token
    /// </summary>
    public class SYBETROJsonTokenToStringCommand : SYBETROJsonTokenCommand
    {
        protected StringParam JPath = new StringParam("Optional: Leave empty to select the current token. JPath expression to select a single token (Error when the JPath matches more than one token)", EParameterDirection.PARAM_DIRECTION_IN, "");
        protected StringParam OutValue = new StringParam("Returns the string or value of the JToken", EParameterDirection.PARAM_DIRECTION_OUT);

        public SYBETROJsonTokenToStringCommand() : base("SYBETRO JSON TOKEN TO_STRING", "Returns the JToken value or the whole JSON content")
        {
            AddParameters(UniqueTokenId, JPath, OutValue, ErrorWhenNoMatch);
        }

        protected override ECommandReturnCodes OnExecute(JToken token)
        {
            // An empty or null path returns the whole token's text rather than running a query.
            if (string.IsNullOrEmpty(JPath.Value))
            {
                OutValue.Variable.Value = token.ToString();
            }
            else
            {
                // SelectToken throws when the path matches more than one token. With no match and
                // ErrorWhenNoMatch off, it returns null, which becomes a null output.
                var t = token.SelectToken(JPath.Value, ErrorWhenNoMatch.ValueBool);
                OutValue.Variable.Value = t?.ToString();
            }

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    /// <summary>
    /// Returns the type name of token
    /// </summary>
    public class SYBETROJsonTokenGetTypeCommand : SYBETROJsonTokenCommand
    {
        protected StringParam OutTypeName = new StringParam("Returns the JToken Type Name", EParameterDirection.PARAM_DIRECTION_OUT);

        public SYBETROJsonTokenGetTypeCommand() : base("SYBETRO JSON TOKEN TYPE_GET", "Returns the JToken Type Name")
        {
            AddParameters(UniqueTokenId, OutTypeName);
        }

        protected override ECommandReturnCodes OnExecute(JToken token)
        {
            // Writes the JTokenType name, such as Object, Array or String.
            OutTypeName.Variable.Value = token.Type.ToString();

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    /// <summary>
    /// Close all tokens
    /// </summary>
    public class SYBETROJsonCloseAll : SYBETROJsonCommandBase
    {
        public SYBETROJsonCloseAll()
            : base("SYBETRO JSON CLOSE_ALL", "Close all tokens to free up memory")
        {
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // Clearing and resetting together means the next parse gets id 1 again, so an id kept
            // from before this call may later point at a different token.
            Tokens.Clear();
            ResetUniqueId();
            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }
}
