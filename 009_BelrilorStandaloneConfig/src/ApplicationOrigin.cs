using System;
using System.Reflection;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// Where an application was saved: the tool, the user, the machine and the time.
    /// </summary>
    public class ApplicationOrigin
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationOrigin"/> class with the running
        /// tool, the current user and machine and the current time.
        /// </summary>
        public ApplicationOrigin()
        {
            AssemblyName tool = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            ToolName = tool.Name;
            ToolVersion = tool.Version;
            MachineName = Environment.MachineName;
            UserDomainName = Environment.UserDomainName;
            UserName = Environment.UserName;
            TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Gets or sets the name of the tool.
        /// </summary>
        public string ToolName { get; set; }

        /// <summary>
        /// Gets or sets the version of the tool.
        /// </summary>
        public Version ToolVersion { get; set; }

        /// <summary>
        /// Gets or sets the name of the machine.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets or sets the domain of the user.
        /// </summary>
        public string UserDomainName { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the time of the save.
        /// </summary>
        public DateTime TimeStamp { get; set; }
    }
}
