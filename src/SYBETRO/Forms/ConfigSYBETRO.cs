using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SYBETRO.Forms
{
    /// <summary>
    /// Edits a copy of the configuration (SYBETROConfig.Default), one page per section; OK takes the
    /// copy's values into the configuration and saves it, Cancel drops them.
    /// </summary>
    public class ConfigSYBETRO : Form
    {
        private static readonly PropertyInfo[] Sections = typeof(SYBETROConfig).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        private readonly SYBETROConfig _copy;

        public ConfigSYBETRO()
        {
            Text = "SYBETRO++ Configuration";
            ClientSize = new System.Drawing.Size(600, 500);
            var serializer = new XmlSerializer(typeof(SYBETROConfig));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, SYBETROConfig.Default);
                stream.Position = 0;
                _copy = (SYBETROConfig)serializer.Deserialize(stream);
            }

            var pages = new TabControl { Dock = DockStyle.Fill };
            foreach (PropertyInfo section in Sections)
            {
                var page = new TabPage(section.Name);
                page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = section.GetValue(_copy) });
                pages.TabPages.Add(page);
            }

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            ok.Click += (s, e) => Apply();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { pages, ok, cancel });
            CancelButton = cancel;
        }

        /// <summary>Sets each key of the configuration's sections (their events fire) and saves.</summary>
        private void Apply()
        {
            foreach (PropertyInfo section in Sections)
            {
                object target = section.GetValue(SYBETROConfig.Default), edited = section.GetValue(_copy);
                foreach (PropertyInfo key in section.PropertyType.GetProperties().Where(k => k.CanWrite && k.GetIndexParameters().Length == 0))
                {
                    key.SetValue(target, key.GetValue(edited));
                }
            }

            SYBETROConfig.Default.Save();
        }
    }
}
