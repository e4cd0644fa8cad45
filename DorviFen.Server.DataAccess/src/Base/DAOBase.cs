using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DorviFen.Server.DataAccess.Base
{
    /// <summary>
    /// Data Access Object, that has been made abstract and provides access to basic CRUD (Create, Read, Update and Delete).
    /// </summary>
    public abstract class DAOBase
    {
        protected const string SqlServerDateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Resolves the database by its configured name through the Enterprise Library factory. The
        /// DAOs here all use DatabaseCustomConnection instead.
        /// </summary>
        public static SIPDatabase DatabaseConfigConnection(string database)
        {
            Database db = DatabaseFactory.CreateDatabase(database);
            SIPDatabase sipDatabase = new SIPDatabase(db);
            return sipDatabase;
        }

        /// <summary>
        /// Builds a SQL Server database from a raw connection string, so every DAO call gets a
        /// fresh wrapper.
        /// </summary>
        public static SIPDatabase DatabaseCustomConnection(string connectionString)
        {
            SqlDatabase db = new SqlDatabase(connectionString);
            SIPDatabase sipDatabase = new SIPDatabase(db);
            return sipDatabase;
        }

        /// <summary>
        /// Fixed at 1200 (20 * 60); nothing here varies it per query.
        /// </summary>
        public static int QueryTimeout
        {
            get
            {
                return 20 * 60;
            }
        }

        /// <summary>
        /// This is a handy function for reading a simple value end return list of them.
        /// </summary>
        /// <typeparam name="T">Type of field to return.</typeparam>
        /// <param name="dataReader">A DataReader object to read from.</param>
        /// <param name="columnName">Name of field to return.</param>
        /// <returns>List of items.</returns>
        protected virtual List<T> ReadSimpleTypeList<T>(IDataReader dataReader, string columnName)
        {
            // Reads the reader to its end and leaves it open, and an empty result gives an empty
            // list. The cast unboxes, so the column type must match T exactly, and a NULL value
            // throws.
            List<T> resultList = new List<T>();
            while (dataReader.Read())
                resultList.Add((T)dataReader[columnName]);
            return resultList;
        }
    }
}
