using System;
using System.IO;
using System.Xml.Serialization;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO
{
    /// <summary>
    /// Reads and writes the user's XML files (configuration, settings) with the XmlSerializer.
    /// </summary>
    internal static class XmlFile
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>The object in the file; a missing or unreadable file (logged) gives a new one, i.e. the defaults.</summary>
        internal static T Read<T>(string path) where T : new()
        {
            if (!File.Exists(path))
            {
                return new T();
            }

            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Log.Error($"{path} could not be read; the defaults are used.", ex);
                return new T();
            }
        }

        internal static void Write<T>(string path, T value)
        {
            // Serialised in memory first, so a failure does not leave a truncated file.
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, stream.ToArray());
            }
        }
    }
}
