/*
 * Gives the app its async SQLite connection, backed by a database file in the app's personal
 * documents folder.
 */
using SQLite;
using System;
using System.IO;
using Inventur.Database;

namespace TourApp.Droid.Database
{
    public class SQLite_Android : ISQLite
    {
        public SQLite_Android()
        {
        }

        public SQLiteAsyncConnection GetConnection()
        {
            var sqliteFilename = "moveon.db3";
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path = Path.Combine(documentsPath, sqliteFilename);
            // The true argument stores DateTime values as ticks.
            return new SQLiteAsyncConnection(path, true);
        }
    }
}
