using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// A user code run at an event of the download: a built assembly, or a source file compiled with
    /// the given assembly references.
    /// </summary>
    public class Hook : DataObject, ICloneable
    {
        /// <summary>
        /// The events of the download at which a hook runs.
        /// </summary>
        public enum DownloadEvent
        {
            /// <summary>Before the configuration is downloaded.</summary>
            BeforeDownload,
            /// <summary>After the configuration was downloaded.</summary>
            AfterDownload,
        }

        private DownloadEvent m_Event;
        private string m_AssemblyPath;
        private string m_SourcePath;
        private string m_SourceCode;
        private readonly List<string> m_References;

        /// <summary>
        /// Initializes a new instance of the <see cref="Hook"/> class.
        /// </summary>
        public Hook()
        {
            m_AssemblyPath = String.Empty;
            m_SourcePath = String.Empty;
            m_SourceCode = String.Empty;
            m_References = new List<string>();
        }

        /// <summary>
        /// Gets or sets the event at which the hook runs.
        /// </summary>
        public DownloadEvent Event
        {
            get { return m_Event; }
            set { m_Event = value; OnPropertyChanged("Event"); }
        }

        /// <summary>
        /// Gets or sets the path of the hook's assembly; when set, the source is not used.
        /// </summary>
        public string AssemblyPath
        {
            get { return m_AssemblyPath; }
            set { m_AssemblyPath = value ?? String.Empty; OnPropertyChanged("AssemblyPath"); }
        }

        /// <summary>
        /// Gets or sets the path of the hook's source file.
        /// </summary>
        public string SourcePath
        {
            get { return m_SourcePath; }
            set { m_SourcePath = value ?? String.Empty; OnPropertyChanged("SourcePath"); }
        }

        /// <summary>
        /// Gets or sets the source code given in the configuration file itself.
        /// </summary>
        public string SourceCode
        {
            get { return m_SourceCode; }
            set { m_SourceCode = value ?? String.Empty; OnPropertyChanged("SourceCode"); }
        }

        /// <summary>
        /// Gets the assemblies the source refers to.
        /// </summary>
        public IList<string> References
        {
            get { return m_References; }
        }

        /// <summary>
        /// Tests if this hook is equal to another.
        /// </summary>
        public override bool Equals(object obj)
        {
            Hook other = obj as Hook;
            return other != null && Event == other.Event && AssemblyPath.Equals(other.AssemblyPath)
                && SourcePath.Equals(other.SourcePath) && References.SequenceEqual(other.References);
        }

        /// <summary>
        /// Gets the hash code of the hook.
        /// </summary>
        public override int GetHashCode()
        {
            return AssemblyPath.GetHashCode();
        }

        /// <summary>
        /// Creates a copy of the hook.
        /// </summary>
        public virtual object Clone()
        {
            Hook clone = new Hook();
            clone.Event = Event;
            clone.AssemblyPath = AssemblyPath;
            clone.SourcePath = SourcePath;
            clone.SourceCode = SourceCode;
            clone.m_References.AddRange(m_References);
            return clone;
        }
    }
}
