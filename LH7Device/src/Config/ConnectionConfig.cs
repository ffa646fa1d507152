/*
 * Holds the connection settings, which here are a single EngineerCommConfig, and keeps them in an
 * XML file with a fixed name. Edit tracking lives in the child object: IsModify asks it, Revert
 * restores through it, and Commit clears its tracking and then raises ConfigChanged. Create builds
 * an ICommunication only for CommunicateType.Engineering and returns null for any other type.
 * Load(string) swallows read failures by tracing them and returning a default instance, while Save
 * wraps write failures in InvalidOperationException.
 */
using System;
using System.Diagnostics;
using System.IO;
using RalveTor;
using RalveTor.Communicator;
using RalveTor.IO;
using LH7Device.Properties;

namespace LH7Device.Config
{
    public class ConnectionConfig
    {
        #region Contructors

        public ConnectionConfig()
        {
            Engineering = new EngineerCommConfig();
        }

        #endregion

        #region Properties

        public const string FileName = "LH7ConnectConfig.xml";

        public EngineerCommConfig Engineering { get; set; }

        #endregion

        #region Event

        public event EventHandler ConfigChanged;

        public void OnConfigChanged() =>
            ConfigChanged?.Invoke(this, EventArgs.Empty);

        #endregion

        #region Methods

        public bool IsModify()
        {
            //check modify
            if (Engineering.IsModify()) return true;
            return false;
        }

        public void Commit()
        {
            Engineering.Commit();
            OnConfigChanged();
        }

        public void Revert()
        {
            Engineering.Revert();
        }

        public ICommunication Create(CommunicateType type)
        {
            if (type == CommunicateType.Engineering)
            {
                return this.Engineering.Create();
            }
            return null;
        }

        public ICommunication Create(CommunicateType type, int portNo)
        {
            // A portNo of 3 gives "COM3"; no range check is made here, unlike the PortNo setter,
            // which passes its value through RoundingRange.
            var portName = $"COM{portNo}";

            if (type == CommunicateType.Engineering)
            {
                return this.Engineering.Create(portName);
            }
            return null;
        }

        /// <summary>
        /// Returns 1000 whatever type is passed.
        /// </summary>
        public int GetMinimumCycle(CommunicateType type) => 1000;

        public void Save(DirectoryInfo directory)
        {
            var path = Path.Combine(directory.FullName, FileName);
            this.Save(path);
        }

        public void Save(string path)
        {
            try
            {
                XmlFileSerializer.Serialize(path, this);
            }
            catch(Exception ex)
            {
                // The serializer's exception is kept as the inner exception so the cause is not
                // lost behind the localized message.
                throw new InvalidOperationException(Resources.Exception_FileWriteError, ex);
            }
        }

        public static ConnectionConfig Load(DirectoryInfo directory)
        {
            return Load(Path.Combine(directory.FullName, FileName));
        }

        public static ConnectionConfig Load(string path)
        {
            ConnectionConfig config = null;
            try
            {
                config = XmlFileSerializer.Deserialize<ConnectionConfig>(path);
                // The XML serializer assigns values through the property setters, which record old
                // values as if they were user edits; Commit clears them so a freshly loaded config
                // does not report IsModify. The ConfigChanged event it raises has no handlers yet
                // on this new instance.
                config.Commit();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(new InvalidOperationException(Resources.Exception_FileReadError, ex));
            }

            // Reached with null when deserialization throws, for example when the file is missing,
            // giving defaults of port 1, 3 retries and a timeout of 500.
            if (config == null)
            {
                config = new ConnectionConfig();
            }
            return config;
        }
        #endregion
    }

}
