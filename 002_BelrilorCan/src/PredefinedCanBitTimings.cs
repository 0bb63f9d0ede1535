using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Belrilor.Can.Contract;
using System.Text;

namespace Belrilor.Can
{
    /// <summary>
    /// Defines the predefined CAN bit timings.
    /// </summary>
    public class PredefinedCanBitTimings : IPredefinedCanBitTimings
    {
        #region Private Fields

        /// <summary>
        /// Defines a method for creating a stream for reading a file.
        /// </summary>
        private readonly Func<string, Stream> _getReadStream;
        /// <summary>
        /// Defines a method for creating a stream for writing a file.
        /// </summary>
        private readonly Func<string, Stream> _getWriteStream;
        /// <summary>
        /// Defines a method which returns True if a file with the specified path exists.
        /// </summary>
        private readonly Func<string, bool> _fileExists;

        /// <summary>
        /// A readonly set of the pre defined bit timing objects sorted by the bit rates.
        /// </summary>
        private ReadOnlyCollection<ICanBitTiming> _predefinedCanTimings;
        /// <summary>
        /// A readonly set of the pre defined fd bit timing objects sorted by the bit rates.
        /// </summary>
        private ReadOnlyCollection<ICanBitTiming> _predefinedCanFdTimings;
        /// <summary>
        /// List of the current user predefines for CAN Bit Timing objects.
        /// </summary>
        private IList<ICanBitTimingGeneric> _userPredefinedCanBitTimings;
        /// <summary>
        /// List of the current user predefines for CAN Fd Bit Timing objects.
        /// </summary>
        private IList<ICanBitTimingGeneric> _userPredefinedCanFdBitTimings;
        /// <summary>
        /// List of the current default predefines for CAN Bit Timing objects.
        /// </summary>
        private IList<ICanBitTimingGeneric> _preinstalledCanBitTimings;
        /// <summary>
        /// List of the current default predefines for CAN Fd Bit Timing objects.
        /// </summary>
        private IList<ICanBitTimingGeneric> _preinstalledCanFdBitTimings;

        /// <summary>
        /// Instance of the singleton object, working on the file system.
        /// </summary>
        private static PredefinedCanBitTimings _instance =
            new PredefinedCanBitTimings(path => File.OpenRead(path),
                                        path => File.Open(path, FileMode.Create),
                                        path => File.Exists(path));

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the instance of the singleton object.
        /// </summary>
        public static PredefinedCanBitTimings Instance
        {
            get { return _instance; }
            // Replacing the instance affects every later caller of Instance. Code that has already
            // read the old instance keeps using it.
            set { _instance = value; }
        }
        #endregion

        #region Private Constant
        /// <summary>
        /// Defines the version number of the current file format.
        /// </summary>
        private int _version = 1;
        #endregion

        #region Predefined Bitrates

        /// <summary>
        /// Gets the CAN bit timing for the bit rate 5kbit/s.
        /// </summary>
        private readonly ICanBitTiming _can5KBit =
            new CanBitTimingGeneric(5000,
                                    (ushort)(CanBitrate.Can5KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Can5KBit.TimeSegment2,
                                    (ushort)CanBitrate.Can5KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Can5KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 10 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia10KBit =
            new CanBitTimingGeneric(10000,
                                    (ushort)(CanBitrate.Cia10KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia10KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia10KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia10KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 20 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia20KBit =
            new CanBitTimingGeneric(20000,
                                    (ushort)(CanBitrate.Cia20KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia20KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia20KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia20KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 50 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia50KBit =
            new CanBitTimingGeneric(50000,
                                    (ushort)(CanBitrate.Cia50KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia50KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia50KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia50KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 100 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _can100KBit =
            new CanBitTimingGeneric(100000,
                                    (ushort)(CanBitrate.Can100KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Can100KBit.TimeSegment2,
                                    (ushort)CanBitrate.Can100KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Can100KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 125 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia125KBit =
            new CanBitTimingGeneric(125000,
                                    (ushort)(CanBitrate.Cia125KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia125KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia125KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia125KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 250 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia250KBit =
            new CanBitTimingGeneric(250000,
                                    (ushort)(CanBitrate.Cia250KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia250KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia250KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia250KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 500 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia500KBit =
            new CanBitTimingGeneric(500000,
                                    (ushort)(CanBitrate.Cia500KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia500KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia500KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia500KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 800 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia800KBit =
            new CanBitTimingGeneric(800000,
                                    (ushort)(CanBitrate.Cia800KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia800KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia800KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia800KBit.Name);
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 1000 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _cia1000KBit =
            new CanBitTimingGeneric(1000000,
                                    (ushort)(CanBitrate.Cia1000KBit.TimeSegment1 + 1),
                                    (ushort)CanBitrate.Cia1000KBit.TimeSegment2,
                                    (ushort)CanBitrate.Cia1000KBit.SynchronizationJumpWidth,
                                    true,
                                    false,
                                    CanBitrate.Cia1000KBit.Name);
        /// <summary>
        /// Gets the CAN FD nominal bit timing for the bit rate 250 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFDNominal250KBit =
            new CanBitTimingGeneric(250000,
                                    256,
                                    64,
                                    64,
                                    true,
                                    true,
                                    "250 kbit/s (CAN-FD)");
        /// <summary>
        /// Gets the CAN FD nominal bit timing for the bit rate 500 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFDNominal500KBit =
            new CanBitTimingGeneric(500000,
                                    128,
                                    32,
                                    32,
                                    true,
                                    true,
                                    "500 kbit/s (CAN-FD)");
        /// <summary>
        /// Gets the CAN FD nominal bit timing for the bit rate 800 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFDNominal800KBit =
            new CanBitTimingGeneric(800000,
                                    80,
                                    20,
                                    20,
                                    true,
                                    true,
                                    "800 kbit/s (CAN-FD)");
        /// <summary>
        /// Gets the CAN FD nominal bit timing for the bit rate 1000 kBit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFDNominal1000KBit =
            new CanBitTimingGeneric(1000000,
                                    64,
                                    16,
                                    16,
                                    true,
                                    true,
                                    "1000 kbit/s (CAN-FD)");
        #endregion

        #region Predefined CAN-FD Data Bitrates

        /// <summary>
        /// Gets the CAN bit timing for the bit rate 1000kbit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFd1000KBit =
            new CanBitTimingGeneric(1000000,
                                    64,
                                    16,
                                    16,
                                    true,
                                    true,
                                    "1000 kbit/s");
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 2000kbit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFd2000KBit =
            new CanBitTimingGeneric(2000000,
                                    30,
                                    10,
                                    10,
                                    true,
                                    true,
                                    "2000 kbit/s");
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 4000kbit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFd4000KBit =
            new CanBitTimingGeneric(4000000,
                                    14,
                                    6,
                                    6,
                                    true,
                                    true,
                                    "4000 kbit/s");
        /// <summary>
        /// Gets the CAN bit timing for the bit rate 5000kbit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFd5000KBit =
            new CanBitTimingGeneric(5000000,
                                    10,
                                    6,
                                    6,
                                    true,
                                    true,
                                    "5000 kbit/s");


        /// <summary>
        /// Gets the CAN bit timing for the bit rate 8000kbit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFd8000KBit =
            new CanBitTimingGeneric(8000000,
                                    6,
                                    4,
                                    4,
                                    true,
                                    true,
                                    "8000 kbit/s");

        /// <summary>
        /// Gets the CAN bit timing for the bit rate 10000kbit/s.
        /// </summary>
        private readonly ICanBitTiming _ciaFd10000KBit =
            new CanBitTimingGeneric(10000000,
                                    5,
                                    3,
                                    3,
                                    true,
                                    true,
                                    "10000 kbit/s");

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCanBitTimings"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PredefinedCanBitTimings(Func<string, Stream> getReadStream, Func<string, Stream> getWriteStream, Func<string, bool> fileExists)
        {
            // The three delegates are the only way this class reaches storage. The singleton
            // passes File-based ones, and the internal constructor lets other code inside the
            // assembly pass its own.
            _getReadStream = getReadStream;
            _getWriteStream = getWriteStream;
            _fileExists = fileExists;

            // The user lists start empty and mutable, and the preinstalled lists start empty and
            // read-only. That way no getter returns null before a load method runs.
            UserPredefinedCanBitTimings = new List<ICanBitTimingGeneric>();
            UserPredefinedCanFdBitTimings = new List<ICanBitTimingGeneric>();
            // The preinstalled lists are read-only from the start, which matches the type they are
            // given after a load.
            PreinstalledCanBitTimings = new ReadOnlyCollection<ICanBitTimingGeneric>(new List<ICanBitTimingGeneric>());
            PreinstalledCanFdBitTimings = new ReadOnlyCollection<ICanBitTimingGeneric>(new List<ICanBitTimingGeneric>());
        }

        #endregion

        #region IPrefinedCanBitTimings Members

        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 5kbit/s.
        /// </summary>
        public ICanBitTiming Can5KBit
        {
            get { return _can5KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 10kbit/s.
        /// </summary>
        public ICanBitTiming Cia10KBit
        {
            get { return _cia10KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 20kbit/s.
        /// </summary>
        public ICanBitTiming Cia20KBit
        {
            get { return _cia20KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 50kbit/s.
        /// </summary>
        public ICanBitTiming Cia50KBit
        {
            get { return _cia50KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 100kbit/s.
        /// </summary>
        public ICanBitTiming Can100KBit
        {
            get { return _can100KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 125kbit/s.
        /// </summary>
        public ICanBitTiming Cia125KBit
        {
            get { return _cia125KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 250kbit/s.
        /// </summary>
        public ICanBitTiming Cia250KBit
        {
            get { return _cia250KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 500kbit/s.
        /// </summary>
        public ICanBitTiming Cia500KBit
        {
            get { return _cia500KBit; }
        }        
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 800kbit/s.
        /// </summary>
        public ICanBitTiming Cia800KBit
        {
            get { return _cia800KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 1000kbit/s.
        /// </summary>
        public ICanBitTiming Cia1000KBit
        {
            get { return _cia1000KBit; }
        }

        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 250kbit/s.
        /// </summary>
        public ICanBitTiming CiaFdNominal250KBit
        {
            get { return _ciaFDNominal250KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 500kbit/s.
        /// </summary>
        public ICanBitTiming CiaFdNominal500KBit
        {
            get { return _ciaFDNominal500KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 800kbit/s.
        /// </summary>
        public ICanBitTiming CiaFdNominal800KBit
        {
            get { return _ciaFDNominal800KBit; }
        }
        /// <summary>
        /// Gets the pre defined bit timing object for the bit rate 1000kbit/s.
        /// </summary>
        public ICanBitTiming CiaFdNominal1000KBit
        {
            get { return _ciaFDNominal1000KBit; }
        }
        /// <summary>
        /// Gets the set of the pre defined bit timing objects sorted by the bit rates.
        /// </summary>
        public IList<ICanBitTiming> PredefinedCanTimings
        {
            get
            {
                // The list is built on first access and then cached. The presets are readonly
                // fields, so later accesses return the same contents.
                if (_predefinedCanTimings == null)
                {
                    // The ten classic presets come first, followed by the four CAN-FD nominal
                    // presets. Each group is in ascending bit rate, so rates from 250 kbit/s to
                    // 1000 kbit/s appear twice, once in each group.
                    var timings = new[] { Can5KBit, Cia10KBit, Cia20KBit, Cia50KBit, Can100KBit, Cia125KBit, Cia250KBit, Cia500KBit, Cia800KBit, Cia1000KBit, CiaFdNominal250KBit, CiaFdNominal500KBit, CiaFdNominal800KBit, CiaFdNominal1000KBit };
                    // The ReadOnlyCollection wraps the array. Callers receive an IList whose Add,
                    // Remove and indexer setter throw NotSupportedException.
                    _predefinedCanTimings = new ReadOnlyCollection<ICanBitTiming>(timings);
                }

                return _predefinedCanTimings;
            }
        }
        /// <summary>
        /// Gets the pre defined CAN-FD bit timing object for the bit rate 1000kbit/s.
        /// </summary>
        public ICanBitTiming CiaFd1000KBit
        {
            get { return _ciaFd1000KBit; }
        }
        /// <summary>
        /// Gets the pre defined CAN-FD bit timing object for the bit rate 2000kbit/s.
        /// </summary>
        public ICanBitTiming CiaFd2000KBit
        {
            get { return _ciaFd2000KBit; }
        }
        /// <summary>
        /// Gets the pre defined CAN-FD bit timing object for the bit rate 4000kbit/s.
        /// </summary>
        public ICanBitTiming CiaFd4000KBit
        {
            get { return _ciaFd4000KBit; }
        }
        /// <summary>
        /// Gets the pre defined CAN-FD bit timing object for the bit rate 5000kbit/s.
        /// </summary>
        public ICanBitTiming CiaFd5000KBit
        {
            get { return _ciaFd5000KBit; }
        }
        /// <summary>
        /// Gets the pre defined CAN-FD bit timing object for the bit rate 8000kbit/s.
        /// </summary>
        public ICanBitTiming CiaFd8000KBit
        {
            get { return _ciaFd8000KBit; }
        }

        /// <summary>
        /// Gets the pre defined CAN-FD bit timing object for the bit rate 10000kbit/s.
        /// </summary>
        public ICanBitTiming CiaFd10000KBit
        {
            get { return _ciaFd10000KBit; }
        }
        /// <summary>
        /// Gets the set of the pre defined bit timing objects sorted by the bit rates.
        /// </summary>
        public IList<ICanBitTiming> PredefinedCanFdTimings
        {
            get
            {
                if (_predefinedCanFdTimings == null)
                {
                    // These are the data-phase presets, in ascending bit rate from 1000 kbit/s to
                    // 10000 kbit/s.
                    var timings = new[] { CiaFd1000KBit, CiaFd2000KBit, CiaFd4000KBit, CiaFd5000KBit, CiaFd8000KBit, CiaFd10000KBit };
                    _predefinedCanFdTimings = new ReadOnlyCollection<ICanBitTiming>(timings);
                }

                return _predefinedCanFdTimings;
            }
        }
        
        /// <summary>
        /// Gets the current user predefines for CAN Bit Timing objects.
        /// </summary>
        public virtual IList<ICanBitTimingGeneric> UserPredefinedCanBitTimings
        {
            get { return _userPredefinedCanBitTimings; }
            // The setter is protected, so only this class and its subclasses replace the list.
            // Callers still change its contents through the getter.
            protected set { _userPredefinedCanBitTimings = value; }
        }
        /// <summary>
        /// Gets the current user predefines for CAN-FD Bit Timing objects.
        /// </summary>
        public virtual IList<ICanBitTimingGeneric> UserPredefinedCanFdBitTimings
        {
            get { return _userPredefinedCanFdBitTimings; }
            protected set { _userPredefinedCanFdBitTimings = value; }
        }
        /// <summary>
        /// Gets the current default predefines for CAN Bit Timing objects.
        /// </summary>
        public virtual IList<ICanBitTimingGeneric> PreinstalledCanBitTimings
        {
            get { return _preinstalledCanBitTimings; }
            // Derived classes may store any IList here. The load methods in this class always
            // store a ReadOnlyCollection.
            protected set { _preinstalledCanBitTimings = value; }
        }
        /// <summary>
        /// Gets the current default predefines for CAN-FD Bit Timing objects.
        /// </summary>
        public virtual IList<ICanBitTimingGeneric> PreinstalledCanFdBitTimings
        {
            get { return _preinstalledCanFdBitTimings; }
            protected set { _preinstalledCanFdBitTimings = value; }
        }
        
        /// <summary>
        /// Loads the preinstalled bit timing parameters.
        /// </summary>
        /// <param name="predefinesFile">The path to the preinstalled XML file.</param>
        /// <param name="mandatory">Determines if the file is mandatory, in which case
        /// a FileNotFoundException is thrown if the file does not exist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void LoadPreinstalledBitTimings(string predefinesFile, bool mandatory)
        {
            // The existence check goes through the injected delegate, so a test instance can
            // simulate missing files without touching the disk.
            if (!_fileExists(predefinesFile))
            {
                // A file that is not mandatory and is missing is not an error. The lists are reset
                // to empty instead.
                if (mandatory)
                    throw new FileNotFoundException(predefinesFile);
                
                // Any preinstalled timings loaded earlier are dropped when the file is not found.
                // The lists stay read-only and empty, never null.
                PreinstalledCanBitTimings = new ReadOnlyCollection<ICanBitTimingGeneric>(new List<ICanBitTimingGeneric>());
                PreinstalledCanFdBitTimings = new ReadOnlyCollection<ICanBitTimingGeneric>(new List<ICanBitTimingGeneric>());
            }
            else
            {
                IList<ICanBitTimingGeneric> canFdTimings;
                IList<ICanBitTimingGeneric> canTimings;
                // Preinstalled files are loaded with the limits flag set to true. A parse or
                // format error leaves the previous lists in place, because they are only replaced
                // after loading succeeds.
                LoadPredefinedCanBitTimingsFromFile(predefinesFile, true, out canTimings, out canFdTimings);
                // Preinstalled timings are exposed as read-only wrappers. Callers cannot add to
                // them or remove from them.
                PreinstalledCanBitTimings = new ReadOnlyCollection<ICanBitTimingGeneric>(canTimings);
                PreinstalledCanFdBitTimings = new ReadOnlyCollection<ICanBitTimingGeneric>(canFdTimings);
            }
        }

        /// <summary>
        /// Loads the user predefined bit timing parameters.
        /// </summary>
        /// <param name="predefinesFile">The path to the user XML file.</param>
        /// <param name="mandatory">Determines if the file is mandatory, in which case
        /// a FileNotFoundException is thrown if the file does not exist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void LoadUserPredefinedBitTimings(string predefinesFile, bool mandatory)
        {
            if (!_fileExists(predefinesFile))
            {
                if (mandatory)
                    throw new FileNotFoundException(predefinesFile);
                
                // A missing optional user file clears the user lists. Mutable empty lists are
                // used, so callers can add presets and save them later.
                UserPredefinedCanBitTimings = new List<ICanBitTimingGeneric>();
                UserPredefinedCanFdBitTimings = new List<ICanBitTimingGeneric>();
            }
            else
            {
                IList<ICanBitTimingGeneric> canFdTimings;
                IList<ICanBitTimingGeneric> canTimings;
                // User files are loaded with the limits flag set to false. The lists are replaced
                // only after the whole file has parsed, so a failure keeps the earlier user
                // presets.
                LoadPredefinedCanBitTimingsFromFile(predefinesFile, false, out canTimings, out canFdTimings);
                // The loaded lists are stored directly and stay mutable.
                // SaveUserPredefinedBitTimings writes whatever they contain at that time.
                UserPredefinedCanBitTimings = canTimings;
                UserPredefinedCanFdBitTimings = canFdTimings;
            }
        }

        /// <summary>
        /// Saves the user predefined bit timing parameters.
        /// </summary>
        /// <param name="userPredefineFile">The path to the user XML file.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SaveUserPredefinedBitTimings(string userPredefineFile)
        {
            // The file is always rebuilt from the user lists alone. Preinstalled timings are never
            // written here.
            var doc = new XmlDocument();
            XmlElement predefinedBitTimingsNode = doc.CreateElement("PredefinedTimings");

            var attrVersion = (XmlAttribute)doc.CreateAttribute("Version");
            // The root carries the format version. LoadPredefinedCanBitTimingsFromFile rejects any
            // file whose version differs from this value.
            attrVersion.Value = XmlConvert.ToString(_version);
            predefinedBitTimingsNode.Attributes.Append(attrVersion);

            XmlElement bitTimingNode = doc.CreateElement("CanBitTimings");

            // The classic section is filled before it is attached to the root, while the CAN-FD
            // section is attached first and filled afterwards. Both orders give the same XML. The
            // loader finds each section by its XPath, so the order of the sections in the file
            // does not matter when it is read back.
            FillGenericBitTimingData(UserPredefinedCanBitTimings, doc, bitTimingNode);

            predefinedBitTimingsNode.AppendChild(bitTimingNode);

            XmlElement fdBitTimingNode = doc.CreateElement("CanFdBitTimings");
            predefinedBitTimingsNode.AppendChild(fdBitTimingNode);

            FillGenericBitTimingData(UserPredefinedCanFdBitTimings, doc, fdBitTimingNode);

            // The root element is added to the document last. The XmlDocument only receives it
            // after both sections are complete.
            doc.AppendChild(predefinedBitTimingsNode);

            // Encoding.Unicode writes UTF-16 with a byte order mark. CloseOutput makes the writer
            // close the stream when it is disposed. The outer using then disposes the stream a
            // second time, which Stream allows.
            var settings = new XmlWriterSettings { CloseOutput = true, Indent = true, Encoding = Encoding.Unicode };

            // The stream is opened only after the whole document has been built. If an entry is
            // null, FillGenericBitTimingData throws before the file is opened, and an existing
            // file is left untouched. With the default factory, opening uses FileMode.Create,
            // which truncates an existing file.
            using (var stream = _getWriteStream(userPredefineFile))
            {
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    doc.Save(writer);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the passed bit timings as child elements of the given node.
        /// </summary>
        /// <param name="predefines">The bit timings to write.</param>
        /// <param name="doc">The document creating the elements.</param>
        /// <param name="node">The node receiving the elements.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillGenericBitTimingData(IList<ICanBitTimingGeneric> predefines, XmlDocument doc, XmlNode node)
        {
            // The entries are written in list order, and an empty list produces an empty section
            // element. The loader still accepts that empty element.
            foreach (var timing in predefines)
            {
                // A null entry stops the whole save. The document built so far is discarded,
                // because nothing has been written to the file yet.
                if (timing == null)
                    throw new ArgumentNullException(@"timing");

                XmlElement canBitTiming = doc.CreateElement("GenericTiming");
                node.AppendChild(canBitTiming);

                var attrBitRate = (XmlAttribute)doc.CreateAttribute("Name");
                // The name is escaped the same way as the numeric attributes. Spaces and slashes
                // become _xHHHH_ sequences, and XmlConvert.DecodeName restores them when the file
                // is read.
                attrBitRate.Value = XmlConvert.EncodeLocalName(timing.Name);
                canBitTiming.Attributes.Append(attrBitRate);
                attrBitRate = (XmlAttribute)doc.CreateAttribute("BitsPerSecond");
                // Numbers go through EncodeLocalName too, so a bit rate of 500000 is stored as
                // "_x0035_00000", not "500000". GetMandantoryValueType decodes this on load. Files
                // written by hand with plain digits still load, because DecodeName leaves text
                // without escapes unchanged.
                attrBitRate.Value = XmlConvert.EncodeLocalName(XmlConvert.ToString(timing.BitsPerSecond));
                canBitTiming.Attributes.Append(attrBitRate);
                attrBitRate = (XmlAttribute)doc.CreateAttribute("TimeSegment1");
                attrBitRate.Value = XmlConvert.EncodeLocalName(XmlConvert.ToString(timing.TimeSegment1));
                canBitTiming.Attributes.Append(attrBitRate);
                attrBitRate = (XmlAttribute)doc.CreateAttribute("TimeSegment2");
                attrBitRate.Value = XmlConvert.EncodeLocalName(XmlConvert.ToString(timing.TimeSegment2));
                canBitTiming.Attributes.Append(attrBitRate);
                attrBitRate = (XmlAttribute)doc.CreateAttribute("SyncJumpWidth");
                attrBitRate.Value = XmlConvert.EncodeLocalName(XmlConvert.ToString(timing.SynchronizationJumpWidth));
                canBitTiming.Attributes.Append(attrBitRate);
                attrBitRate = (XmlAttribute)doc.CreateAttribute("IsCanFdCompatible");
                // XmlConvert.ToString writes a bool as lowercase "true" or "false". The reader
                // accepts these through XmlConvert.ToBoolean.
                attrBitRate.Value = XmlConvert.EncodeLocalName(XmlConvert.ToString(timing.IsCanFdCompatible));
                canBitTiming.Attributes.Append(attrBitRate);
            }
        }
        /// <summary>
        /// Loads the predefined Can Bit timings from a given given file.
        /// </summary>
        /// <param name="predefinesFile">The path to the preinstalled or user defined settings file.</param>
        /// <param name="hardLimits">Defines if the predefined CAN Iso limits must be respected. E.g True: CAN-Data Baudrate <= 5000kbit, TRUE: CAN-Data Baudrate >= 10000kbit.</param>
        /// <param name="canTimings">The list of CAN Bit timings defined in the passed file.</param>
        /// <param name="canFdTimings">The list of CAN-FD Bit timings defined in the passed file.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPredefinedCanBitTimingsFromFile(string predefinesFile, bool hardLimits, out IList<ICanBitTimingGeneric> canTimings, out IList<ICanBitTimingGeneric> canFdTimings)
        {
            XmlDocument doc = new XmlDocument();

            using (var stream = _getReadStream(predefinesFile))
            using (var xmlTextReader = new XmlTextReader(stream) { XmlResolver = null })
                doc.Load(xmlTextReader);

            // This builds the XPath "/PredefinedTimings/@Version". It selects the attribute node,
            // whose Value is the version text.
            XmlNode versionNode = doc.SelectSingleNode(string.Format("/{0}/@{1}",
                                                                   "PredefinedTimings",
                                                                   "Version"));

            // A file without a Version attribute on its PredefinedTimings root is rejected before
            // any timing is read. A document with a different root element fails here too.
            if (versionNode == null)
                throw new FormatException("File format version is missing.");

            // XmlConvert.ToUInt32 throws a FormatException for text that is not a number, and an
            // OverflowException for a negative value or one above uint.MaxValue. The comparison
            // with the int _version is done after both are widened to long.
            var version = XmlConvert.ToUInt32(versionNode.Value);
            // Only the exact format version written by SaveUserPredefinedBitTimings is accepted.
            // Any other number, higher or lower, rejects the whole file.
            if (version != _version)
            {
                throw new FormatException(string.Format(@"File format version {0} is not supported.", version));
            }

            // SelectNodes returns an empty list when the section is missing. A file without a
            // CanBitTimings element therefore gives an empty list, not an error. The same holds
            // for the CAN-FD section below.
            XmlNodeList paramNodeList = doc.SelectNodes("/PredefinedTimings/CanBitTimings/GenericTiming");
            canTimings = ExtractCanBitTimings(paramNodeList, hardLimits);

            // The CAN-FD section is read with the same limits flag as the classic section. Its
            // entries are kept in a separate list, in document order.
            paramNodeList = doc.SelectNodes("/PredefinedTimings/CanFdBitTimings/GenericTiming");
            canFdTimings = ExtractCanBitTimings(paramNodeList, hardLimits);
        }
        /// <summary>
        /// Extracts the Can Bit timings from a given node.
        /// </summary>
        /// <param name="paramElementList">List of nodes containing the settings.</param>
        /// <param name="hardLimits">Defines if the predefined CAN Iso limits must be respected. E.g True: CAN-Data Baudrate <= 5000kbit, TRUE: CAN-Data Baudrate >= 10000kbit.</param>
        /// <returns>A list of CAN Bit timings defined in the passed node.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ICanBitTimingGeneric> ExtractCanBitTimings(XmlNodeList paramElementList, bool hardLimits)
        {
            var retTimings = new List<ICanBitTimingGeneric>();
            // The timings keep the order of the elements in the file. Nothing is sorted or checked
            // for duplicates, so two entries with the same name or bit rate both appear in the
            // result.
            foreach (XmlNode bitTimingNode in paramElementList)
            {
                // The limits flag is passed straight to the CanBitTimingGeneric constructor.
                // Preinstalled files pass true and user files pass false. Every built-in field
                // preset also passes true. A missing or malformed attribute on any entry throws,
                // and nothing from the file is kept.
                CanBitTimingGeneric timing = new CanBitTimingGeneric((uint)GetMandantoryValueType<uint>(bitTimingNode, "BitsPerSecond"),
                    (ushort)GetMandantoryValueType<ushort>(bitTimingNode, "TimeSegment1"),
                    (ushort)GetMandantoryValueType<ushort>(bitTimingNode, "TimeSegment2"),
                    (ushort)GetMandantoryValueType<ushort>(bitTimingNode, "SyncJumpWidth"),
                    hardLimits,
                    (bool)GetMandantoryValueType<bool>(bitTimingNode, "IsCanFdCompatible"),
                    (string)GetMandantoryValueType<string>(bitTimingNode, "Name"));

                retTimings.Add(timing);
            }

            // The returned list is a mutable List. The preinstalled caller wraps it as read-only,
            // while the user caller keeps it mutable.
            return retTimings as IList<ICanBitTimingGeneric>;
        }
        /// <summary>
        /// Converts a XML parameter value to a given type.
        /// </summary>
        /// <typeparam name="T">The type of to return.</typeparam>
        /// <param name="node">The node containing the supplied XML values.</param>
        /// <param name="paramName">The name of the node to extract.</param>
        /// <returns>The nodes value converted to the passed type.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private T GetMandantoryValueType<T>(XmlNode node, string paramName)
        {
            // A missing attribute is reported with its name and the element's name. An attribute
            // that is present but empty goes on to the type conversion and fails there for the
            // number and bool types.
            var paramNode = node.Attributes[paramName];

            if (paramNode == null)
                throw new FormatException(String.Format("Mandatory attribute {0} missing for node {1}.", paramName, node.Name));

            // Every attribute was written through XmlConvert.EncodeLocalName, so it must be
            // decoded before parsing. EncodeLocalName escapes a leading digit and any character
            // not allowed in a name. For example, "500" is stored as "_x0035_00" and "500 kbit/s"
            // as "_x0035_00_x0020_kbit_x002F_s". Parsing the raw value would make
            // XmlConvert.ToUInt32 throw a FormatException.
            string content = XmlConvert.DecodeName(paramNode.Value);

            if (typeof(T) == typeof(uint))
            {
                // XmlConvert.ToUInt32 and ToUInt16 throw an OverflowException for values outside
                // the target range. For example, a TimeSegment1 of "70000" fails, because ushort
                // ends at 65535.
                return (T)(object)XmlConvert.ToUInt32(content);
            }

            if (typeof(T) == typeof(ushort))
            {
                return (T)(object)XmlConvert.ToUInt16(content);
            }

            if (typeof(T) == typeof(bool))
            {
                // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" and rejects other
                // text, such as "True" or "yes".
                return (T)(object)XmlConvert.ToBoolean(content);
            }

            if (typeof(T) == typeof(string))
            {
                // The string case returns the decoded text unchanged, so an empty Name attribute
                // gives an empty name.
                return (T)(object)content;
            }

            // Only uint, ushort, bool and string are handled. Any other type argument throws, even
            // if the attribute is present.
            throw new NotSupportedException(string.Format("Type {0} is not supported.", typeof(T)));
        }

        #endregion
    }
}
