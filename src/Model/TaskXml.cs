using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using MdtEnvironmentAutomation.Common;
using _Logger;

namespace MdtEnvironmentAutomation.Model
{
    [XmlRoot(ElementName = "sequence", IsNullable = true)]
    public class Sequence
    {
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Each task is followed by CRLF, and the whole list sits inside "Sequence tasks:{" and
            // "}".
            var sb = new StringBuilder("Sequence tasks:{");
            foreach( var task in Tasks)
            {
                sb.Append(string.Format("{0}\r\n",task));
            }
            return sb.Append("}").ToString();
        }

        [XmlElement(ElementName = "task")]
        public List<Task> Tasks = new List<Task>();
    }

    [XmlRoot(ElementName = "task")]
    public class Task
    {
        /// <summary>
        /// Gets or sets the node identifier.
        /// </summary>
        /// <value>
        /// The node identifier.
        /// </value>
        [XmlAttribute(AttributeName = "nodeId")]
        public string NodeId { get; set; }

        private string _name;
        /// <summary>
        /// Gets or sets the name.
        /// 读取多语言
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute(AttributeName = "name")]
        public string Name
        {
            // Localized text looked up by NodeId wins over the XML name attribute, which shows
            // only when the lookup returns null. Serializing writes the localized text, not the
            // stored attribute.
            get => LocalizationTool.GetText(NodeId) ?? _name;
            set => _name = value;
        }
       

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [XmlAttribute(AttributeName = "type")]
        public TaskType TaskType { get; set; }
        [XmlAttribute(AttributeName = "skip")]
        public bool Skip { get; set; }
        [XmlElement(ElementName ="action", IsNullable = true)]
        public Action Action { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return $"{{name: '{Name}', type: '{TaskType}', skip: {Skip}, action: {Action} }}";
        }
    }

    [XmlRoot(ElementName = "action")]
    public class Action
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [XmlAttribute(AttributeName = "type")]
        public TaskActionType Type { get; set; }
        [XmlAttribute(AttributeName = "enable64Bit")]
        public bool Enable64Bit { get; set; }
        /// <summary>
        /// Gets or sets the name of the script.
        /// </summary>
        /// <value>
        /// The name of the script.
        /// </value>
        [XmlElement(ElementName = "scriptName", IsNullable = true)]
        public string ScriptName { get; set; }
        [XmlElement(ElementName = "className", IsNullable = true)]
        public string ClassName { get; set; }
        [XmlElement(ElementName = "methodName", IsNullable = true)]
        public string MethodName { get; set; }
        /// <summary>
        /// Gets or sets the param dictionary.
        /// </summary>
        /// <value>
        /// The param dictionary.
        /// </value>
        [XmlIgnoreAttribute]
        public Dictionary<string, string> ParamDictionary { get; set; }

        public override string ToString()
        {
            // Logging here is a side effect of ToString. It runs only when the dictionary exists
            // and has no AdminPassword key, so that value never reaches this log line.
            if (this.ParamDictionary != null && !this.ParamDictionary.ContainsKey("AdminPassword"))
                Logger.Write(LogLevel.Information,$"action paramDictionary: {string.Join(",", ParamDictionary)}");
            return $"{{type: '{Type}', enable64Bit: {Enable64Bit}, scriptName: '{ScriptName}', className: '{ClassName}', methodName: '{MethodName}'}}";
        }
    }
}
