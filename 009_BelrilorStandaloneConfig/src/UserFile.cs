/*
 * Holds the description of one file that features refer to: its name, path, content type, four
 * script texts, the features that reference it and the variables passed to it. Every string setter
 * replaces null with an empty string and then calls OnPropertyChanged with the property name.
 * Changes to either list are forwarded as property notifications through the ListChanged handlers
 * wired up in the constructor. Enabled is derived from the referencing features, Equals compares
 * every stored value and both lists position by position, and Clone copies all values and fills
 * the new lists with clones of each item.
 */
using System;
using System.ComponentModel;
using System.IO;


namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// Hilfsklasse, stellt eine generische Features-Datei da. Kann eine normale, in der Configuration angegebene Datei, ein Skript-File 
    /// oder ein Interpreter sein.
    /// </summary>
    public class UserFile : DataObject, ICloneable
    {
        /// <summary>
        /// None is the value FileType keeps after construction, because the constructor does not
        /// set it.
        /// </summary>
        public enum ContentType
        {
            None,
            Normal,
            UserApplication,
            UserScript,
            KernelModule
        }

        /// <summary>
        /// The constructor sets every string field to empty and the setters turn null into empty,
        /// so string comparisons in Equals can call Equals on these values without a null check.
        /// </summary>
        string _LongName;
        string _Path;
        string _OriginalFilename;
        ContentType _FileType;
        string _StartingScript;
        string _StartScript;
        string _StoppingScript;
        string _StopScript;

        /// <summary>
        /// Both lists are created once in the constructor and only exposed through read-only
        /// properties, so the ListChanged handlers stay attached for the object's lifetime.
        /// </summary>
        BindingList<Feature> _ReferencingFeatures;
        BindingList<Variable> _Variables;


        /// <summary>
        /// Name des Files
        /// </summary>
        public string LongName { 
            get { return _LongName; } 
            set { _LongName = value ?? String.Empty; OnPropertyChanged("LongName"); }
        }


        /// <summary>
        /// Pfad der Datei
        /// </summary>
        public string Path { 
            get { return _Path; } 
            set { _Path = value ?? String.Empty; OnPropertyChanged("Path"); }
        }


        /// <summary>
        /// Original Filename, abgeleitet vom Pfad
        /// </summary>
        public string OriginalFilename
        {
            get
            {
                // An explicitly set name takes priority; otherwise the name is derived from Path,
                // e.g. Path "C:\data\run.sh" yields "run.sh", and an empty Path yields an empty
                // string.
                if( !String.IsNullOrEmpty(_OriginalFilename) )
                    return _OriginalFilename;
                if( String.IsNullOrEmpty(this.Path) )
                    return String.Empty;
                return System.IO.Path.GetFileName(this.Path);
            }
            set { _OriginalFilename = value ?? String.Empty; OnPropertyChanged("OriginalFilename"); }
        }



        /// <summary>
        /// Art der Datei (normale Datei, Skript etc)
        /// </summary>
        public ContentType FileType { 
            get { return _FileType; } 
            set { _FileType = value; OnPropertyChanged("FileType"); }
        }


        /// <summary>
        /// Skript im User File
        /// </summary>
        public string StartingScript { 
            get { return _StartingScript; } 
            set { _StartingScript = value ?? String.Empty; OnPropertyChanged("StartingScript"); }
        }


        /// <summary>
        /// User-Datei-Start-Skript
        /// </summary>
        public string StartScript { 
            get { return _StartScript; } 
            set { _StartScript = value ?? String.Empty; OnPropertyChanged("StartScript"); }
        }


        /// <summary>
        /// User-Datei-Stop-Skript
        /// </summary>
        public string StoppingScript { 
            get { return _StoppingScript; } 
            set { _StoppingScript = value ?? String.Empty; OnPropertyChanged("StoppingScript"); }
        }


        /// <summary>
        /// User-Datei-Stop-Skript
        /// </summary>
        public string StopScript { 
            get { return _StopScript; } 
            set { _StopScript = value ?? String.Empty; OnPropertyChanged("StopScript"); }
        }


        /// <summary>
        /// Liste aller Features, in denen dieses File referenziert wird
        /// </summary>
        public BindingList<Feature> ReferencingFeatures
        {
            get { return _ReferencingFeatures; }
        }



        /// <summary>
        /// Liste der übergebenen Variablen an die ausführende Datei
        /// </summary>
        public BindingList<Variable> Variables
        {
            get { return _Variables; }
        }


        /// <summary>
        /// Enabled-Flag, entspricht dem Zustand, ob irgendeiner der Lader, der ein Link ist, 
        /// enabled ist (unabhängig ob der Lader selber enabled ist oder nicht).
        /// </summary>
        public bool Enabled
        {
            get 
            { 
                // With no referencing features the result starts true; otherwise it starts false
                // and becomes true if any feature is enabled, e.g. two disabled features give
                // false, and one enabled among them gives true.
                bool bIsEnabled = this.ReferencingFeatures.Count == 0; // wenn kein Ladern linkt, dann immer enabled

                foreach( Feature oFeature in this.ReferencingFeatures )
                    bIsEnabled = bIsEnabled || oFeature.Enabled;

                return bIsEnabled;
            }
        }




        public UserFile()
        {
            _LongName = String.Empty;
            _Path = String.Empty;
            _OriginalFilename = String.Empty;
            _StartingScript = String.Empty;
            _StartScript = String.Empty;
            _StoppingScript = String.Empty;
            _StopScript = String.Empty;

            _ReferencingFeatures = new BindingList<Feature>();
            _ReferencingFeatures.AllowEdit = true;
            _ReferencingFeatures.AllowNew = true;
            _ReferencingFeatures.AllowRemove = true;
            _ReferencingFeatures.RaiseListChangedEvents = true;
            // Adding, removing or changing a referencing feature also reports Enabled, because
            // Enabled is computed from this list.
            _ReferencingFeatures.ListChanged += new ListChangedEventHandler(this.ReferencingFeaturesListChanged);

            _Variables = new BindingList<Variable>();
            _Variables.AllowEdit = true;
            _Variables.AllowNew = true;
            _Variables.AllowRemove = true;
            _Variables.RaiseListChangedEvents = true;
            _Variables.ListChanged += new ListChangedEventHandler(this.VariablesListChanged);
        }



        public override bool Equals(object obj)
        {
            UserFile oOther = obj as UserFile;

            bool bEqual = oOther != null;
            if( !bEqual )
                return false;

            // non-transient properties
            bEqual &= this.LongName.Equals(oOther.LongName);
            // Path is the only value compared case-insensitively; the other strings use
            // case-sensitive ordinal Equals.
            bEqual &= String.Compare(this.Path, oOther.Path, true) == 0;
            // This compares the getter results, so a derived file name is compared just like an
            // explicitly set one.
            bEqual &= this.OriginalFilename.Equals(oOther.OriginalFilename);
            bEqual &= this.FileType.Equals(oOther.FileType);
            bEqual &= this.StartingScript.Equals(oOther.StartingScript);
            bEqual &= this.StartScript.Equals(oOther.StartScript);
            bEqual &= this.StoppingScript.Equals(oOther.StoppingScript);
            bEqual &= this.StopScript.Equals(oOther.StopScript);

            // If the counts differ bEqual becomes false and the following loop does not run, which
            // keeps the index access within both lists.
            bEqual &= this.ReferencingFeatures.Count.Equals(oOther.ReferencingFeatures.Count);

            // Items are compared at the same index from the last one down, so the same features in
            // a different order make the objects unequal; the loop stops at the first mismatch.
            for( int nCount = this.ReferencingFeatures.Count - 1; bEqual && 0 <= nCount; nCount-- )
                bEqual = this.ReferencingFeatures[nCount].Equals(oOther.ReferencingFeatures[nCount]);

            bEqual &= this.Variables.Count.Equals(oOther.Variables.Count);

            for( int nCount = this.Variables.Count - 1; bEqual && 0 <= nCount; nCount-- )
                bEqual = this.Variables[nCount].Equals(oOther.Variables[nCount]);

            return bEqual;
        }


        public override int GetHashCode()
        {
            // Only LongName is hashed; since equal objects must have equal LongName, this stays
            // consistent with Equals.
            return this.LongName.GetHashCode();
        }


        public override string ToString()
        {
            // Produces e.g. "run.sh : Main loader" for Path "C:\data\run.sh" and LongName "Main
            // loader".
            return String.Format("{0} : {1}", System.IO.Path.GetFileName(this.Path), LongName);
        }


        private void ReferencingFeaturesListChanged(object sender, ListChangedEventArgs args)
        {
            OnPropertyChanged("ReferencingFeatures");
            OnPropertyChanged("Enabled");
        }


        private void VariablesListChanged(object sender, ListChangedEventArgs args)
        {
            OnPropertyChanged("Variables");
        }




        #region ICloneable Members

        public virtual object Clone()
        {
            // The new object's constructor attaches its own ListChanged handlers, so the Add calls
            // below report changes on the copy, not on this object.
            UserFile oDest = new UserFile();

            // non-transient properties
            oDest.LongName = this.LongName;
            oDest.Path = this.Path;
            // The getter value is copied and stored as an explicit name, so a name that was
            // derived from Path here becomes fixed on the copy and no longer follows later changes
            // to its Path.
            oDest.OriginalFilename = this.OriginalFilename;
            oDest.FileType = this.FileType;
            oDest.StartingScript = this.StartingScript;
            oDest.StartScript = this.StartScript;
            oDest.StoppingScript = this.StoppingScript;
            oDest.StopScript = this.StopScript;

            foreach( Feature oFeature in this.ReferencingFeatures )
                oDest.ReferencingFeatures.Add((Feature)oFeature.Clone());

            foreach( Variable oVariable in this.Variables )
                oDest.Variables.Add((Variable)oVariable.Clone());

            return oDest;
        }

        #endregion

    }


}
