/*
 * Keeps settings in one JSON object that subclasses read through GetValue and persist with
 * LoadFromFile and SaveToFile, using the path their GetFileName override returns. A load replaces
 * the whole object only when the file exists and is not empty. Read, parse and write errors are
 * shown in a message box instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PxyTester.Base
{
    public class Config_Base
    {
        /// <summary>
        /// Starts empty, so GetValue returns defaults until a load succeeds.
        /// </summary>
        protected JObject m_ConfigObject = new JObject();

        public Config_Base()
        {
        }

        public virtual void LoadFromFile()
        {
            var fn = this.GetFileName();

            if (File.Exists(fn))
            {
                try
                {
                    var json = File.ReadAllText(fn, Encoding.UTF8);
                    if (json != string.Empty)
                    {
                        m_ConfigObject = JsonConvert.DeserializeObject(json) as JObject;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("加载配置文件出错:" + fn + " " + ex.Message);
                }
            }
        }

        public virtual void SaveToFile()
        {
            var fn = GetFileName();

            try
            {
                var json = m_ConfigObject.ToString();

                File.WriteAllText(fn, json, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存配置文件出错:" + fn + " " + ex.Message);
            }
        }

        /// <summary>
        /// The base version throws, and both LoadFromFile and SaveToFile call it before their try
        /// blocks, so subclasses must override it.
        /// </summary>
        protected virtual string GetFileName()
        {
            throw new Exception();
        }

        /// <summary>
        /// A missing key yields defValue; a present one is converted to T by Json.NET, e.g. a
        /// stored 8080 read as int gives 8080.
        /// </summary>
        protected T GetValue<T>(string name, T defValue)
        {
            if (m_ConfigObject.Property(name) == null)
            {
                return defValue;
            }
            return m_ConfigObject[name].Value<T>();
        }
    }
}
