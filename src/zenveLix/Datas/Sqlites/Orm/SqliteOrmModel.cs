/*
 * Any row class can be read and written through reflection: a subclass names the database file and
 * a Generator, SelectAll and Update build SQL from the row class's public fields, and the class
 * name is used as the table. Each call opens its own connection through Open, and the version
 * check runs on this model's first open. Field and class names are put into the SQL as quoted
 * identifiers, so renaming either changes which table or column is addressed. Build is the only
 * step that changes the schema; reads and updates expect the tables to match the row classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using zenveLix.Datas.Sqlites.Orm.Attributes;

namespace zenveLix.Datas.Sqlites.Orm
{
    /// <summary>
    /// One table per row class, named after the class, with a column per public field. The database
    /// is persistentDataPath/GetDbName(). When it is missing, or its data version (user_version) is
    /// older than the generator's GetVersion(), it is built from the shipped script
    /// StreamingAssets/(db name).sql; rows already there keep every column but the key and the
    /// [Column(Upgrade = true)] ones, which take the shipped values.
    /// </summary>
    public abstract class SqliteOrmModel
    {
        /// <summary>
        /// Set after the first Open, so the version check and any rebuild happen once per model
        /// instance; if Build throws, the flag stays false and the next Open tries again.
        /// </summary>
        private bool checkedVersion;

        protected abstract string GetDbName();

        protected abstract Generator NewGenerator();

        /// <summary>
        /// Columns are selected in the same array order, so reader index i matches fields[i]. A
        /// NULL cell leaves the field as new T() set it. Other values go through
        /// Convert.ChangeType, so a SQLite INTEGER read as long fits an int field.
        /// </summary>
        public List<T> SelectAll<T>() where T : new()
        {
            var fields = Columns(typeof(T));
            var list = new List<T>();
            using (var connection = Open())
            using (var reader = Command(connection, "SELECT " + string.Join(",", fields.Select(f => Quote(f.Name))) + " FROM " + Quote(typeof(T).Name) + " ORDER BY rowid").ExecuteReader())
            {
                while (reader.Read())
                {
                    var item = new T();
                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (!reader.IsDBNull(i))
                            fields[i].SetValue(item, Convert.ChangeType(reader.GetValue(i), fields[i].FieldType));
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        public void Update<T>(T item)
        {
            var fields = Columns(typeof(T));
            // First throws when no field carries IsPrimaryKey.
            var key = fields.First(f => Column(f).IsPrimaryKey);
            using (var connection = Open())
            {
                // Every column, the key included, is written from item and matched on the key;
                // when no row has that key, nothing changes and nothing is inserted.
                var command = Command(connection, "UPDATE " + Quote(typeof(T).Name) + " SET " + string.Join(",", fields.Select(f => Quote(f.Name) + "=@" + f.Name)) + " WHERE " + Quote(key.Name) + "=@" + key.Name);
                foreach (var f in fields)
                    command.Parameters.AddWithValue("@" + f.Name, f.GetValue(item) ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        private SqliteConnection Open()
        {
            var path = Path.Combine(Application.persistentDataPath, GetDbName());
            // With pooling off, disposing the connection really closes the file rather than
            // keeping it in a pool.
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            connection.Open();
            if (!checkedVersion)
            {
                var generator = NewGenerator();
                // Generator declares no GetVersion, so it is looked up by reflection; without a
                // public GetVersion, GetMethod returns null and Invoke throws, and the result must
                // be an int.
                var version = (int)generator.GetType().GetMethod("GetVersion").Invoke(generator, null);
                // A new file reports user_version 0, so any generator version of 1 or more builds
                // it.
                if (Convert.ToInt32(Command(connection, "PRAGMA user_version").ExecuteScalar()) < version)
                    Build(connection, generator, version);
                checkedVersion = true;
            }
            return connection;
        }

        /// <summary>
        /// Renames the tables already there, runs the shipped script, copies the kept columns back
        /// by primary key, drops the old tables and stores the version, in one transaction.
        /// </summary>
        private void Build(SqliteConnection connection, Generator generator, int version)
        {
            // If anything throws before Commit, disposing the transaction rolls it back, leaving
            // the old tables and version in place.
            using (var transaction = connection.BeginTransaction())
            {
                var tables = new List<string>();
                // Names are read before renaming, so the list holds only the tables that existed
                // before the script, without SQLite's internal sqlite_ tables.
                using (var reader = Command(connection, "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'").ExecuteReader())
                {
                    while (reader.Read())
                        tables.Add(reader.GetString(0));
                }
                // Renaming frees the names so the script's CREATE TABLE statements do not collide.
                foreach (var table in tables)
                    Command(connection, "ALTER TABLE " + Quote(table) + " RENAME TO " + Quote("old_" + table)).ExecuteNonQuery();

                // The script runs as one command from StreamingAssets, with the database name's
                // extension swapped for .sql, so game.db reads game.sql.
                Command(connection, File.ReadAllText(Path.Combine(Application.streamingAssetsPath, Path.ChangeExtension(GetDbName(), ".sql")))).ExecuteNonQuery();

                foreach (var table in tables)
                {
                    // Each renamed table maps back to a row class of the same name in the
                    // generator's namespace and assembly; with no such class, its old rows are
                    // dropped without copying.
                    var type = generator.GetType().Assembly.GetType(generator.GetType().Namespace + "." + table);
                    if (type != null)
                    {
                        var fields = Columns(type);
                        var key = Quote(fields.First(f => Column(f).IsPrimaryKey).Name);
                        var old = Quote("old_" + table);
                        // Rows whose key existed before take the old value of each kept column;
                        // rows new in the script keep the shipped values, and old rows missing
                        // from the script are not restored. For example, an old key 3 with coins
                        // 50 and shipped coins 0 ends with 50 unless coins is marked Upgrade.
                        foreach (var f in fields.Where(f => !Column(f).IsPrimaryKey && !Column(f).Upgrade))
                            Command(connection, "UPDATE " + Quote(table) + " SET " + Quote(f.Name) + "=(SELECT " + Quote(f.Name) + " FROM " + old + " o WHERE o." + key + "=" + Quote(table) + "." + key + ") WHERE " + key + " IN (SELECT " + key + " FROM " + old + ")").ExecuteNonQuery();
                    }
                    // The old table is dropped whether or not its values were copied.
                    Command(connection, "DROP TABLE " + Quote("old_" + table)).ExecuteNonQuery();
                }
                Command(connection, "PRAGMA user_version=" + version).ExecuteNonQuery();
                transaction.Commit();
            }
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }

        private static FieldInfo[] Columns(Type type)
        {
            // Public instance fields in the order GetFields returns them, minus those marked
            // Ignore; properties never become columns.
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !Column(f).Ignore).ToArray();
        }

        private static ColumnAttribute Column(FieldInfo field)
        {
            // A field without the attribute gets all flags false, so it is an ordinary kept
            // column.
            return field.GetCustomAttribute<ColumnAttribute>() ?? new ColumnAttribute();
        }

        private static string Quote(string name)
        {
            // Double quotes make SQLite read the name as an identifier, not a string.
            return "\"" + name + "\"";
        }
    }
}
