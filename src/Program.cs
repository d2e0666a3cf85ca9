using System;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using System.Xml;

namespace JalraLix
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            LoadSettingsFile();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Takes the values of the settings file chosen in the settings dialog, which holds the
        /// &lt;setting name="..."&gt;&lt;value&gt;...&lt;/value&gt;&lt;/setting&gt; elements of a
        /// saved user.config. Names that are no setting here, and empty values, which a saved
        /// user.config holds for settings left at their defaults, are passed over.
        /// </summary>
        internal static void LoadSettingsFile()
        {
            Properties.Settings settings = Properties.Settings.Default;
            if (!settings.AutoLoadSettings || settings.AutoLoadSettingsFilePath == "")
                return;
            try
            {
                XmlDocument doc = new XmlDocument();
                // The source history is stored with '\0' separators, which user.config holds as
                // character references that strict XML refuses.
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.CheckCharacters = false;
                using (XmlReader reader = XmlReader.Create(settings.AutoLoadSettingsFilePath, readerSettings))
                    doc.Load(reader);
                foreach (XmlElement setting in doc.GetElementsByTagName("setting"))
                {
                    SettingsProperty property = settings.Properties[setting.GetAttribute("name")];
                    string value = setting["value"].InnerText;
                    if (property != null && value != "")
                        settings[property.Name] = TypeDescriptor.GetConverter(property.PropertyType)
                            .ConvertFromInvariantString(value);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("The settings file " + settings.AutoLoadSettingsFilePath +
                    " could not be loaded: " + e.Message, "Settings");
            }
        }
    }
}
