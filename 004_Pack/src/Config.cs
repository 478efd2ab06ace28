/*
 * Keeps key/value settings in an XML file named Config.xml, inside a folder named after the entry
 * assembly under the user's local application data folder. The constructor builds that path, seeds
 * the file through IniReset when it is missing, and then loads it into Config. WriteConfig reloads
 * the file, updates or appends an add element under the appSettings root, and saves at once.
 * ReadConfig and IsKeyExist search only the in-memory Config. IniReset copies defaults from the
 * program's own .config appSettings and stamps the Version and Product keys, which IsUpdate later
 * compares against the running assembly.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Pack
{
    public class xmlConfig
    {
        /// <summary>
        /// Full path of the settings file; every load and save in this class uses it.
        /// </summary>
        public string strFileName;
        /// <summary>
        /// WriteConfig replaces this with a fresh load on each call; ReadConfig and IsKeyExist read
        /// it without reloading.
        /// </summary>
        public XmlFiles Config;
        public xmlConfig()
        {
            string strCurrentDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string exeName = System.IO.Path.GetFileName(Assembly.GetEntryAssembly().GetName().Name);
            // Example: an entry assembly named Demo gives LocalApplicationData\Demo\Config.xml.
            strFileName = strCurrentDir + @"\" + exeName + @"\" + "Config.xml";
            // IniReset runs before Config is assigned. With the file missing, it takes the branch
            // that never reads Config.
            if (!IsExist())
            {
                IniReset();
            }
            // Loads after seeding, so Config holds the seeded keys. Load throws if the file could
            // not be written.
            Config = new XmlFiles(strFileName);

        }

        /// <summary>
        /// 写入参数配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void WriteConfig(string key, string value)
        {
            bool hasFound = false;
            // Edits apply to the saved contents on disk, not to an older in-memory copy.
            Config = new XmlFiles(strFileName);
            XmlNodeList xmlNodeList = Config.SelectSingleNode("appSettings").ChildNodes;
            foreach (XmlNode o in xmlNodeList)
            {
                XmlElement xmlElement = (XmlElement)o;
                string keyName = xmlElement.GetAttribute("key");
                // The comparison is ordinal and case-sensitive, and only the first matching
                // element is updated.
                if (keyName == key)
                {
                    xmlElement.SetAttribute("value", value);
                    hasFound = true;
                    break;
                }
            }
            if (!hasFound)
            {
                CreateNode(Config, Config.SelectSingleNode("appSettings"), key, value);
            }
            // Each call writes the whole document back to disk.
            Config.Save(strFileName);
        }
        /// <summary>
        /// 读取参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string ReadConfig(string key)
        {
            string value;
            XmlNodeList xmlNodeList = Config.SelectSingleNode("appSettings").ChildNodes;
            foreach (XmlNode o in xmlNodeList)
            {
                XmlElement xmlElement = (XmlElement)o;
                string keyName = xmlElement.GetAttribute("key");
                if (keyName == key)
                {
                    value = xmlElement.GetAttribute("value");
                    return value;
                }
            }
            // A missing key and a key with an empty value both return "", so use IsKeyExist to
            // tell them apart.
            return "";
        }
        /// <summary>
        /// 判断配置文件是否存在
        /// </summary>
        /// <returns></returns>
        public bool IsExist()
        {
            if (!System.IO.File.Exists(strFileName))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 创建Xml配置文件
        /// </summary>
        public void CreateXmlFile()
        {
            //创建XML文档
            XmlDocument myxmldoc = new XmlDocument();
            //加入XML的声明段落
            XmlNode xmldecl = myxmldoc.CreateXmlDeclaration("1.0", "utf-8", "");
            myxmldoc.AppendChild(xmldecl);
            //加入一个根元素
            XmlNode root = myxmldoc.CreateElement("appSettings");
            myxmldoc.AppendChild(root);
            //保存创建好的XML文档

            try
            {
                myxmldoc.Save(strFileName);
            }
            catch (Exception e)
            {
                // A failed save is only printed and not rethrown, so the next load of the file
                // throws.
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// 创建一个XML节点，并赋值，加到父节点中
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="parentNode">父节点</param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string key, string value)
        {
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, "add", null);
            XmlElement xmlElement = (XmlElement)node;
            xmlElement.SetAttribute("key", key);
            xmlElement.SetAttribute("value", value);
            // Only the in-memory document changes here; the caller must save.
            parentNode.AppendChild(node);
        }
        /// <summary>
        /// 判断指定关键词是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsKeyExist(string key)
        {
            // Searches the loaded Config, so it needs Config to be loaded first.
            XmlNodeList xmlNodeList = Config.SelectSingleNode("appSettings").ChildNodes;
            foreach (XmlNode o in xmlNodeList)
            {
                XmlElement xmlElement = (XmlElement)o;
                string keyName = xmlElement.GetAttribute("key");
                if (keyName == key)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 检查配置文件是否存在，存在则加入key，不存在则创建
        /// </summary>
        public void IniReset()
        {

            string strCurrentDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string exeName = System.IO.Path.GetFileName(Assembly.GetEntryAssembly().GetName().Name);
            string path = strCurrentDir + @"\" + exeName;
            // XmlDocument.Save does not create folders, so the folder must exist before
            // CreateXmlFile saves into it.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            if (!IsExist()) //假如不存在
            {
                CreateXmlFile();
                //写入默认参数
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                string[] keys = configuration.AppSettings.Settings.AllKeys;
                foreach (string key in keys)
                {
                    // Every WriteConfig loads and saves the file, so k keys cost k + 2 load/save
                    // cycles in this branch.
                    WriteConfig(key, configuration.AppSettings.Settings[key].Value);
                }
                //添加程序集版本信息,存在旧的重新赋值
                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string product = Assembly.GetExecutingAssembly().GetName().Name.ToString();
                // Version and Product are overwritten on each run of IniReset, whichever branch it
                // takes.
                WriteConfig("Version", version);
                WriteConfig("Product", product);


            }//假如存在
            else
            {
                //遍历已知存在的keys。
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                string[] keys = configuration.AppSettings.Settings.AllKeys;
                foreach (string key in keys)
                {
                    bool ret = IsKeyExist(key);
                    if (!ret)//不存在则增加
                    {
                        // Only keys missing from the file are added, so values already in the file
                        // win over the .config defaults.
                        WriteConfig(key, configuration.AppSettings.Settings[key].Value);
                    }
                }
                //添加程序集版本信息,存在旧的重新赋值
                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string product = Assembly.GetExecutingAssembly().GetName().Name.ToString();
                WriteConfig("Version", version);
                WriteConfig("Product", product);
            }
            Config.Save(strFileName);

        }

        /// <summary>
        /// 检查更新
        /// </summary>
        public bool IsUpdate()
        {
            // A new instance loads the file from disk, so this reads the saved Version rather than
            // this instance's Config.
            xmlConfig x = new xmlConfig();
            string oldVersion = x.ReadConfig("Version");
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Version old;
            // If the stored text is not a version, such as "" for a missing key, a plain string
            // comparison decides the result; any non-empty version compares greater than "", which
            // yields true.
            if (!Version.TryParse(oldVersion, out old))
                return version.CompareTo(oldVersion) > 0;
            return Assembly.GetExecutingAssembly().GetName().Version.CompareTo(old) > 0;
        }

    }
    /// <summary>
    /// An XmlDocument that loads the given file when it is constructed and adds XPath helpers.
    /// </summary>
    public class XmlFiles : XmlDocument
    {
        private string _xmlFileName;
        public string XmlFileName
        {
            get
            {
                return _xmlFileName;
            }
            set
            {
                _xmlFileName = value;
            }
        }
        public XmlFiles(string xmlFile)
        {
            XmlFileName = xmlFile;
            // With no resolver, external resources such as DTDs referenced by the file are not
            // fetched while loading.
            this.XmlResolver = null;
            this.Load(xmlFile);
        }
        /// <summary>
        /// 根据XML路径获取指定节点
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public XmlNode FindNode(string xPath)
        {
            // Returns null when the XPath matches nothing.
            XmlNode node = this.SelectSingleNode(xPath);
            return node;
        }
        /// <summary>
        /// 根据XML路径获取指定节点值
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public string GetNodeValue(string xPath)
        {
            XmlNode node = this.SelectSingleNode(xPath);
            // The XPath must match a node, because the result is dereferenced directly.
            return node.InnerText;
        }
        /// <summary>
        /// 根据XML路径获取指定子节点所有Node
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public XmlNodeList GetNodeList(string xPath)
        {
            // Returns the first match's direct children only; the XPath must match a node.
            XmlNodeList node = this.SelectSingleNode(xPath).ChildNodes;
            return node;
        }
    }
}
