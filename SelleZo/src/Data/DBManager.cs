/*
 * Persists devices in a SQLite file using three tables: DeviceTable holds one row per device
 * address, ParameterTable holds binary parameter records keyed by reference code and address, and
 * NodeTable holds key/value blobs for serializable nodes, tagged by the node's type name. Saving
 * opens the file, then drops, recreates and fills all three tables inside one transaction, so a
 * save either replaces the earlier contents or rolls back. Loading reads DeviceTable rows and, for
 * each device, pulls its ParameterTable rows by address and feeds matching NodeTable rows back
 * into the device and its children. Address is the only link between the tables, so it has to be
 * set on a device before its records or nodes are read.
 */
namespace SelleZo.Data
{
    using Common.Device;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;

    public static class DBManager
    {
        #region Read/Write Device

        /// <summary>
        /// Writes a single device into the file, replacing any tables it held, in the same way
        /// SaveTo writes each device of a workspace.
        /// </summary>
        public static void SaveDevice(string filepath, IDevice device)
        {
            DBManager.ExistFile(filepath);
            // With the default connection settings, opening the connection creates the file if it
            // does not exist yet.
            using (var conn = new SQLiteConnection(string.Format("Data Source={0};Verson=3;", filepath)))
            {
                conn.Open();
                // The drops, creates and inserts all run in this transaction, and SQLite rolls
                // back table drops too, so a failure part way leaves the file's earlier tables in
                // place.
                var transaction = conn.BeginTransaction();

                try
                {
                    // CREATE TABLE below has no IF NOT EXISTS, so tables left from an earlier save
                    // have to be dropped first or creating them would fail.
                    if (ExistFile(filepath))
                    {
                        DBManager.DropTable(conn, "NodeTable");
                        DBManager.DropTable(conn, "ParameterTable");
                        DBManager.DropTable(conn, "DeviceTable");
                    }
                    DBManager.CreateDeviceTable(conn);
                    DBManager.CreateParameterTable(conn);
                    DBManager.CreateNodeTable(conn);

                    // The device row goes in first; its Address becomes the DeviceNo of every
                    // parameter and node row written after it.
                    DBManager.Insert(conn, device);
                    // The device and each child are cast to ISerializeNode; any that do not
                    // implement it become null and InsertNodes skips them.
                    DBManager.InsertNodes(conn, device, device as ISerializeNode);
                    foreach (var item in device.Children)
                    {
                        DBManager.InsertNodes(conn, device, item as ISerializeNode);
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Saves every device of the workspace in one transaction. Address is DeviceTable's primary
        /// key, so two devices sharing an address make the second insert throw and the whole save
        /// roll back.
        /// </summary>
        public static void SaveTo(string filepath, WorkSpace ws)
        {
            DBManager.ExistFile(filepath);
            using (var conn = new SQLiteConnection(string.Format("Data Source={0};Verson=3;", filepath)))
            {
                conn.Open();
                var transaction = conn.BeginTransaction();

                try
                {
                    if (ExistFile(filepath))
                    {
                        DBManager.DropTable(conn, "NodeTable");
                        DBManager.DropTable(conn, "ParameterTable");
                        DBManager.DropTable(conn, "DeviceTable");
                    }
                    DBManager.CreateDeviceTable(conn);
                    DBManager.CreateParameterTable(conn);
                    DBManager.CreateNodeTable(conn);

                    foreach (var dev in ws.Devices)
                    {
                        #region save to file

                        DBManager.Insert(conn, dev);
                        DBManager.InsertNodes(conn, dev, dev as ISerializeNode);
                        foreach (var item in dev.Children)
                        {
                            DBManager.InsertNodes(conn, dev, item as ISerializeNode);
                        }

                        #endregion
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Fills an existing device from the first DeviceTable row only; devInfo only has to be
        /// non-null. A missing file or an empty table leaves the device unchanged.
        /// </summary>
        public static void LoadDevice(string filepath, IDevice device, IDeviceInfo devInfo)
        {
            if (DBManager.ExistFile(filepath) && devInfo != null)
            {
                using (var conn = new SQLiteConnection(string.Format("Data Source={0};Verson=3;", filepath)))
                {
                    conn.Open();
                    foreach (var reader in DBManager.SelectDevices(conn))
                    {
                        var address = Convert.ToInt32(reader["Address"]);
                        var nodename = reader["NodeName"] as string;
                        var model = reader["Model"] as string;
                        // Address is set before SelectRecords and SelectNodes run, because both
                        // filter their rows by device.Address.
                        device.Address = address;
                        device.NodeName = nodename;
                        device.Model = model;
                        foreach (var recordReader in DBManager.SelectRecords(conn, device))
                        {
                            var referenceCode = Convert.ToInt32(recordReader["ReferenceCode"]);
                            var data = recordReader["Data"] as byte[];
                            // Records whose reference code the device's collection does not
                            // contain are skipped without error.
                            if (device.Collection.ContainsKey(referenceCode))
                            {
                                device.Collection[referenceCode].LoadData(data);
                            }
                        }

                        DBManager.SelectNodes(conn, device, device as ISerializeNode);
                        foreach (var item in device.Children)
                        {
                            DBManager.SelectNodes(conn, device, item as ISerializeNode);
                        }

                        // Leaving the loop disposes the iterator, which closes the reader and
                        // command that SelectDevices opened.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new workspace with one device per DeviceTable row. A missing file or no
        /// registered device info gives an empty workspace rather than an error.
        /// </summary>
        public static WorkSpace LoadFrom(string filepath)
        {
            var result = new WorkSpace();
            if (DBManager.ExistFile(filepath))
            {
                // Path.GetExtension keeps the dot, e.g. "dev.xyz" gives ".xyz", so a registered
                // Extension must include the dot to match; otherwise the first registered device
                // info is used.
                var ext = Path.GetExtension(filepath);
                var dinfo = DeviceManager.Devices.FirstOrDefault(r => r.Extension == ext);
                if (dinfo == null) dinfo = DeviceManager.Devices.FirstOrDefault();
                if (dinfo != null)
                {
                    using (var conn = new SQLiteConnection(string.Format("Data Source={0};Verson=3;", filepath)))
                    {
                        conn.Open();
                        foreach (var reader in DBManager.SelectDevices(conn))
                        {
                            #region load from file

                            var d = dinfo.CreateDevice(
                                Convert.ToInt32(reader["Address"]),
                                reader["NodeName"] as string,
                                reader["Model"] as string);
                            result.Devices.Add(d);

                            // Records are applied only after InitializeCollection, and only to
                            // reference codes already present in the collection.
                            d.InitializeCollection();
                            foreach (var recordReader in DBManager.SelectRecords(conn, d))
                            {
                                var referenceCode = Convert.ToInt32(recordReader["ReferenceCode"]);
                                var data = recordReader["Data"] as byte[];
                                if (d.Collection.ContainsKey(referenceCode))
                                {
                                    // Unlike LoadDevice, which calls LoadData, this assigns the
                                    // stored bytes straight to Data.
                                    d.Collection[referenceCode].Data = data;
                                }
                            }

                            DBManager.SelectNodes(conn, d, d as ISerializeNode);
                            foreach (var item in d.Children)
                            {
                                DBManager.SelectNodes(conn, d, item as ISerializeNode);
                            }
                            #endregion
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reapplies only node values to devices already in the workspace, matching rows by each
        /// device's current Address and each node's type name; device and parameter rows are not
        /// read.
        /// </summary>
        public static void LoadNodes(string filepath, WorkSpace ws)
        {
            // The file must exist and at least one device info must be registered.
            if (DBManager.ExistFile(filepath) && DeviceManager.Devices.FirstOrDefault() != null)
            {
                using (var conn = new SQLiteConnection(string.Format("Data Source={0};Verson=3;", filepath)))
                {
                    conn.Open();
                    foreach (var d in ws.Devices)
                    {
                        #region load from file

                        DBManager.SelectNodes(conn, d, d as ISerializeNode);
                        foreach (var item in d.Children)
                        {
                            DBManager.SelectNodes(conn, d, item as ISerializeNode);
                        }

                        #endregion
                    }
                }
            }
        }

        #endregion

        #region Common Method

        /// <summary>
        /// FileInfo.Exists is true only for an existing file, so a directory path also gives false.
        /// </summary>
        public static bool ExistFile(string filepath)
        {
            return new FileInfo(filepath).Exists;
        }

        public static void DropTable(SQLiteConnection conn, string tableName)
        {
            using (var command = conn.CreateCommand())
            {
                // The table name is formatted into the SQL text because SQLite parameters cannot
                // stand for identifiers; IF EXISTS keeps a missing table from raising an error.
                command.CommandText = string.Format("DROP TABLE IF EXISTS {0};", tableName);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every row but keeps the table and its schema, unlike DropTable.
        /// </summary>
        public static void AllDelete(SQLiteConnection conn, string tableName)
        {
            using (var command = conn.CreateCommand())
            {
                command.CommandText = string.Format("DELETE FROM {0};", tableName);
                command.ExecuteNonQuery();
            }
        }

        #endregion

        #region DeviceTable

        /// <summary>
        /// Writes the device row, then one ParameterTable row per record, each tagged with the
        /// device's Address.
        /// </summary>
        public static void Insert(SQLiteConnection conn, IDevice device)
        {
            using (var command = conn.CreateCommand())
            {
                // Address is formatted into the SQL as an integer, while Model and NodeName are
                // bound; null becomes an empty string because NodeName is NOT NULL.
                command.CommandText = string.Format(
                    "INSERT INTO DeviceTable (Address, Model, NodeName) VALUES ({0},@model,@nodeName);",
                    device.Address);
                command.Parameters.AddWithValue("model", device.Model ?? string.Empty);
                command.Parameters.AddWithValue("nodeName", device.NodeName ?? string.Empty);
                command.ExecuteNonQuery();
                foreach (var pr in device.Collection.Collection)
                {
                    // Clearing removes @model and @nodeName, left from the device insert, before
                    // @data is added for this record.
                    command.Parameters.Clear();
                    command.CommandText = string.Format("INSERT INTO ParameterTable (ReferenceCode, Data, DeviceNo) VALUES ({0},@data,{1});",
                        pr.ReferenceCode, device.Address);
                    // Binding as DbType.Binary stores the byte array as a BLOB.
                    command.Parameters.Add("data", System.Data.DbType.Binary);
                    command.Parameters["data"].Value = pr.Data;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Address is the primary key, so each device address can appear only once in a file.
        /// </summary>
        public static void CreateDeviceTable(SQLiteConnection conn)
        {
            using (var command = conn.CreateCommand())
            {
                var str = "CREATE TABLE DeviceTable (";
                str += "  Address INTEGER NOT NULL,";
                str += "  Model TEXT,";
                str += "  NodeName TEXT NOT NULL,";
                str += "  PRIMARY KEY(Address)";
                str += ")";
                command.CommandText = str;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts only the device row, without parameter records or node values.
        /// </summary>
        public static void InsertDevice(SQLiteConnection conn, IDevice device)
        {
            using (var command = conn.CreateCommand())
            {
                command.CommandText = string.Format("INSERT INTO DeviceTable (Address, Model, NodeName) VALUES ({0},@model,@nodeName);",
                    device.Address);
                command.Parameters.AddWithValue("model", device.Model ?? string.Empty);
                command.Parameters.AddWithValue("nodeName", device.NodeName ?? string.Empty);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Batch form on one reused command; a duplicate Address throws at that device, after the
        /// earlier rows were already inserted.
        /// </summary>
        public static void InsertDevice(SQLiteConnection conn, IEnumerable<IDevice> devices)
        {
            using (var command = conn.CreateCommand())
            {
                foreach (var device in devices)
                {
                    command.Parameters.Clear();
                    command.CommandText = string.Format("INSERT INTO DeviceTable (Address, Model, NodeName) VALUES ({0},@model,@nodeName);",
                        device.Address);
                    command.Parameters.AddWithValue("model", device.Model ?? string.Empty);
                    command.Parameters.AddWithValue("nodeName", device.NodeName ?? string.Empty);
                    command.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Device DataTable

        /// <summary>
        /// Yields the same reader object once per row, lazily; a yielded reader is valid only until
        /// the next row is requested, so callers read its columns inside the loop. The command and
        /// reader stay open until enumeration ends or the enumerator is disposed.
        /// </summary>
        public static IEnumerable<SQLiteDataReader> SelectDevices(SQLiteConnection conn)
        {
            using (var command = conn.CreateCommand())
            {
                command.CommandText = "SELECT Address, Model, NodeName FROM DeviceTable";
                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            yield return reader;
                        }
                    }
                }
            }
        }

        #endregion

        #region ParameterTable

        /// <summary>
        /// The composite key allows one record per reference code per device address; writing the
        /// same code twice for one address fails.
        /// </summary>
        public static void CreateParameterTable(SQLiteConnection conn)
        {
            using (var command = conn.CreateCommand())
            {
                var str = "CREATE TABLE ParameterTable (";
                str += "  ReferenceCode INTEGER NOT NULL,";
                str += "  Data BLOB NOT NULL,";
                str += "  DeviceNo INTEGER NOT NULL,";
                str += "  PRIMARY KEY(ReferenceCode, DeviceNo)";
                str += ")";
                command.CommandText = str;
                command.ExecuteNonQuery();
            }
        }

        public static void InsertRecords(SQLiteConnection conn, IDevice dev, IEnumerable<ParameterRecord> records)
        {
            using (var command = conn.CreateCommand())
            {
                foreach (var pr in records)
                {
                    // The command is reused, so the previous record's parameter is cleared first.
                    command.Parameters.Clear();
                    command.CommandText = string.Format("INSERT INTO ParameterTable (ReferenceCode, Data, DeviceNo) VALUES ({0},@data,{1});",
                        pr.ReferenceCode, dev.Address);
                    command.Parameters.Add("data", System.Data.DbType.Binary);
                    command.Parameters["data"].Value = pr.Data;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Yields the reused reader for each record of the device's address, in the same way
        /// SelectDevices does.
        /// </summary>
        public static IEnumerable<SQLiteDataReader> SelectRecords(SQLiteConnection conn, IDevice device)
        {
            using (var command = conn.CreateCommand())
            {
                command.CommandText = string.Format("SELECT ReferenceCode, Data FROM ParameterTable WHERE DeviceNo = {0}", device.Address);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            yield return reader;
                        }
                    }
                }
            }
        }

        #endregion

        #region NodeTable

        /// <summary>
        /// NodeTable has no key, so rows with the same device, node and key can coexist, and each
        /// one is passed to SetValues on load.
        /// </summary>
        public static void CreateNodeTable(SQLiteConnection conn)
        {
            using (var command = conn.CreateCommand())
            {
                var str = "CREATE TABLE NodeTable (";
                str += "  DeviceNo INTEGER NOT NULL,";
                str += "  Node TEXT NOT NULL,";
                str += "  Key TEXT NOT NULL,";
                str += "  Value BLOB NOT NULL";
                str += ")";
                command.CommandText = str;
                command.ExecuteNonQuery();
            }
        }

        public static void InsertNodes(SQLiteConnection conn, IDevice device, ISerializeNode node)
        {
            // A null node, as from a failed as cast, is ignored.
            if (node == null) return;
            // Rows are tagged with the runtime type name without its namespace, so only a node
            // whose type has the same name reads them back, and two nodes of one type on the same
            // device share their rows.
            var nodeName = node.GetType().Name;
            using (var command = conn.CreateCommand())
            {
                foreach (var item in node.GetValues())
                {
                    command.Parameters.Clear();
                    command.CommandText = string.Format("INSERT INTO NodeTable (DeviceNo, Node, Key, Value) VALUES ({0},@node,@key,@data);",
                        device.Address);
                    command.Parameters.AddWithValue("node", nodeName);
                    // Key is NOT NULL, so a null key is stored as an empty string.
                    command.Parameters.AddWithValue("key", item.Item1 ?? string.Empty);
                    command.Parameters.Add("data", System.Data.DbType.Binary);
                    command.Parameters["data"].Value = item.Item2;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the rows InsertNodes wrote for this device address and node type name and hands
        /// each key and value to SetValues, in no guaranteed order since the query has no ORDER BY.
        /// </summary>
        private static void SelectNodes(SQLiteConnection conn, IDevice device, ISerializeNode node)
        {
            if (node == null) return;
            var nodeName = node.GetType().Name;
            using (var command = conn.CreateCommand())
            {
                command.CommandText = string.Format("SELECT Key, Value FROM NodeTable WHERE DeviceNo = {0} AND Node = @node",
                    device.Address);
                command.Parameters.AddWithValue("node", nodeName);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            node.SetValues(reader["Key"] as string, reader["Value"] as byte[]);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
