/*
 * Runs SQL Server queries through a single shared SqlCommand, _mDataCom. Each buffered method
 * works the same way. OpenConnection opens _mCon and attaches a fresh command to it, the method
 * sets the command type, text, timeout and any parameters, and runs it. A finally block then
 * closes the connection, disposes it and sets _mCon to null. Because of that reset, the next call
 * builds its connection from the "ConnectionStrings" configuration entry, so a string passed to
 * the constructor serves only the first call. Reader methods skip the finally block and leave
 * closing to whoever closes the reader. Table and set results are also kept in fields behind the
 * DataTable and DataSet properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Api
{
    internal class DataUtility
    {

            #region "Variables Decleration"
            /// <summary>
            /// Shared by every call. OpenConnection creates it when it is null, and
            /// DisposeConnection sets it back to null after each buffered method.
            /// </summary>
            private SqlConnection _mCon;
            /// <summary>
            /// OpenConnection replaces this command whenever it opens a Closed connection, so a new
            /// call normally starts with an empty Parameters collection.
            /// </summary>
            private SqlCommand _mDataCom;
            private SqlDataAdapter _mDa;
            /// <summary>
            /// _DataTable and _DataSet hold the latest result of the table-returning and
            /// set-returning methods, and each such call overwrites them.
            /// </summary>
            private DataTable _DataTable;
            private DataSet _DataSet;
            #endregion "Variables Decleration"


            #region Constructors and Destructor
            /// <summary>
            /// Leaves _mCon null, so the first OpenConnection reads the connection string from
            /// configuration.
            /// </summary>
            public DataUtility()
            {
            }

            public DataUtility(string Connection)
            {
                // Only builds the connection object; nothing is opened until a query method runs.
                _mCon = new SqlConnection(Connection);
            }
            #endregion Constructors and Destructor




            #region Properties

            /// <summary>
            /// Assigning a connection here makes the next call use it. OpenConnection creates a new
            /// command only if it finds that connection Closed; otherwise the existing _mDataCom is
            /// used as it stands.
            /// </summary>
            public SqlConnection mCon
            {
                get { return this._mCon; }
                set { this._mCon = value; }
            }

            public SqlCommand mDataCom
            {
                set { this._mDataCom = value; }
                get { return (this._mDataCom); }
            }

            public SqlDataAdapter mDa
            {
                set
                {
                    this._mDa = value;
                }
                get
                {
                    // The getter never returns null. A missing adapter is replaced by a new one
                    // with no SelectCommand.
                    if (_mDa == null)
                        _mDa = new SqlDataAdapter();
                    return (this._mDa);
                }
            }

            public DataTable DataTable
            {
                // Returns the table from the latest GetDataTable, GetDataTableSP or GetMaster
                // call, or a new empty table if none has run or null was assigned.
                get
                {
                    if (_DataTable == null)
                        _DataTable = new DataTable();
                    return _DataTable;
                }
                set
                {
                    this._DataTable = value;
                }
            }

            public DataSet DataSet
            {
                // Returns the set from the latest GetDataSet or GetDataSetSP call, or a new empty
                // set when the field is null.
                get
                {
                    if (_DataSet == null)
                        _DataSet = new DataSet();
                    return _DataSet;
                }
                set { this._DataSet = value; }
            }
            #endregion Properties


            #region "Procedures and Functions"

            /// <summary>
            /// Every public query method calls this first; it is what guarantees _mDataCom is bound
            /// to an open connection before the command is configured.
            /// </summary>
            private void OpenConnection()
            {
                // Without a connection, this reads the configuration entry named
                // ConnectionStrings. If that entry is missing, the indexer yields null and
                // ToString throws NullReferenceException.
                if (_mCon == null)
                    _mCon = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionStrings"].ToString());
                // Only a Closed connection is reopened and given a fresh command. A connection in
                // any other state keeps the existing _mDataCom, which must then already exist.
                if (_mCon.State == ConnectionState.Closed)
                {
                    _mCon.Close();
                    _mCon.Open();
                    _mDataCom = new SqlCommand();
                    _mDataCom.Connection = _mCon;
                }
            }
           
            /// <summary>
            /// Expects _mCon to be non-null; every caller runs it after OpenConnection has created
            /// the connection.
            /// </summary>
            private void CloseConnection()
            {
                if (_mCon.State == ConnectionState.Open)
                    _mCon.Close();
            }

            /// <summary>
            /// Setting the field to null after Dispose is what makes the next OpenConnection build
            /// a new connection instead of reopening a disposed one.
            /// </summary>
            private void DisposeConnection()
            {
                if (_mCon != null)
                {
                    _mCon.Dispose();
                    _mCon = null;
                }
            }

            /// <summary>
            /// Returns ExecuteNonQuery's row count, for example 3 after an UPDATE that touches
            /// three rows. Statements other than INSERT, UPDATE and DELETE give -1.
            /// </summary>
            public int ExecuteSql(string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    // CommandTimeout is in seconds, so 14400 allows four hours. Most parameterized
                    // overloads allow 300 seconds, which is five minutes.
                    this._mDataCom.CommandTimeout = 14400;
                    int intCount = _mDataCom.ExecuteNonQuery();
                    return intCount;
                }
                finally
                {
                    // Runs even when the command throws, so the exception reaches the caller only
                    // after the connection is closed and released.
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Each SqlParameter stays attached to this call's command. ADO.NET refuses a parameter
            /// that already belongs to another collection, so callers need new parameter objects
            /// for every call.
            /// </summary>
            public int ExecuteSql(SqlParameter[] arrParam, string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    this._mDataCom.CommandTimeout = 300;
                    // A null arrParam throws NullReferenceException here, after the connection has
                    // opened, and the finally block still closes it. An empty array sends no
                    // parameters.
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    int intCount = _mDataCom.ExecuteNonQuery();
                    return intCount;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }
            public int ExecuteSqlSP(SqlParameter[] arrParam, string strSPName)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = strSPName;
                    this._mDataCom.CommandTimeout = 300;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    _mDataCom.ExecuteNonQuery();
                    // If no @intResult parameter was supplied, the indexer throws. A value that
                    // does not parse as an int makes int.Parse throw FormatException; a returned 7
                    // yields 7.
                    int intResult = int.Parse(_mDataCom.Parameters["@intResult"].Value.ToString());
                    return intResult;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Returns the first column of the first row. The result is null when no rows come back
            /// and DBNull.Value when that cell is SQL NULL.
            /// </summary>
            public object GetScalar(string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    this._mDataCom.CommandTimeout = 300;
                    object Obj = _mDataCom.ExecuteScalar();
                    return Obj;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Fill finds the connection already open and leaves it open, so closing stays with the
            /// finally block. The filled table is also stored in _DataTable.
            /// </summary>
            public DataTable GetDataTable(string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    this._mDataCom.CommandTimeout = 14400;

                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataTable = new DataTable();
                    _mDa.Fill(_DataTable);
                    return _DataTable;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            public DataTable GetDataTable(SqlParameter[] arrParam, string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    // A timeout of zero disables the limit, so this overload waits for as long as
                    // the query runs.
                    this._mDataCom.CommandTimeout = 0;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataTable = new DataTable();
                    _mDa.Fill(_DataTable);
                    return _DataTable;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Fill with a DataTable loads only the procedure's first result set. GetDataSetSP
            /// keeps all of them.
            /// </summary>
            public DataTable GetDataTableSP(SqlParameter[] arrParam, string strSPName)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = strSPName;
                    this._mDataCom.CommandTimeout = 300;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataTable = new DataTable();
                    _mDa.Fill(_DataTable);
                    return _DataTable;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }
            /// <summary>
            /// Same as the overload above but adds no parameters, so it suits procedures that take
            /// none or only defaults.
            /// </summary>
            public DataTable GetDataTableSP(string strSPName)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = strSPName;
                    this._mDataCom.CommandTimeout = 300;
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataTable = new DataTable();
                    _mDa.Fill(_DataTable);
                    return _DataTable;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }



            /// <summary>
            /// Fill adds one table per result set, named Table, Table1, Table2 and so on, so a
            /// batch of three SELECTs yields three tables.
            /// </summary>
            public DataSet GetDataSet(string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    this._mDataCom.CommandTimeout = 300;
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataSet = new DataSet();
                    // The set is also stored in _DataSet, where the DataSet property returns it
                    // later.
                    this._mDa.Fill(_DataSet);
                    return _DataSet;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            public DataSet GetDataSet(SqlParameter[] arrParam, string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    this._mDataCom.CommandTimeout = 300;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataSet = new DataSet();
                    this._mDa.Fill(_DataSet);

                    return _DataSet;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Returns every result set of a procedure that needs no parameters, with the same
            /// table naming as GetDataSet.
            /// </summary>
            public DataSet GetDataSetSP(string strSPName)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = strSPName;
                    this._mDataCom.CommandTimeout = 300;
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataSet = new DataSet();
                    this._mDa.Fill(_DataSet);
                    return _DataSet;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Parameterized form of GetDataSetSP. Each passed parameter must not already belong to
            /// another command.
            /// </summary>
            public DataSet GetDataSetSP(SqlParameter[] arrParam, string strSPName)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = strSPName;
                    this._mDataCom.CommandTimeout = 300;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataSet = new DataSet();
                    this._mDa.Fill(_DataSet);
                    return _DataSet;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }





            /// <summary>
            /// There is no finally block here, so the caller owns the reader and must close it.
            /// CommandBehavior.CloseConnection closes the connection only at that point. _mCon is
            /// neither disposed nor nulled, so a later call on this instance finds it Closed and
            /// reopens it.
            /// </summary>
            public SqlDataReader GetDataReader(string strSql)
            {
                this.OpenConnection();
                this._mDataCom.CommandType = CommandType.Text;
                this._mDataCom.CommandText = strSql;
                // 14400 seconds is four hours, the same as ExecuteSql(string) and
                // GetDataTable(string).
                this._mDataCom.CommandTimeout = 14400;
                return _mDataCom.ExecuteReader(CommandBehavior.CloseConnection);
            }


            /// <summary>
            /// Parameterized reader. Parameters remain attached to the command after the reader is
            /// returned, while the connection stays open until the reader closes.
            /// </summary>
            public SqlDataReader GetDataReader(SqlParameter[] arrParam, string strSql)
            {
                this.OpenConnection();
                this._mDataCom.CommandType = CommandType.Text;
                this._mDataCom.CommandText = strSql;
                this._mDataCom.CommandTimeout = 300;
                for (int X = 0; X < arrParam.Length; X++)
                {
                    _mDataCom.Parameters.Add(arrParam[X]);
                }
                return _mDataCom.ExecuteReader(CommandBehavior.CloseConnection);
            }

            /// <summary>
            /// Streams a stored procedure's rows. The caller closes the reader, and that close also
            /// closes the connection.
            /// </summary>
            public SqlDataReader GetDataReaderSP(SqlParameter[] arrParam, string strSPName)
            {
                this.OpenConnection();
                this._mDataCom.CommandType = CommandType.StoredProcedure;
                this._mDataCom.CommandText = strSPName;
                this._mDataCom.CommandTimeout = 300;
                for (int X = 0; X < arrParam.Length; X++)
                {
                    _mDataCom.Parameters.Add(arrParam[X]);
                }
                return _mDataCom.ExecuteReader(CommandBehavior.CloseConnection);
            }

            /// <summary>
            /// Reader over a stored procedure called with no parameters, closed by the caller as
            /// with the other readers.
            /// </summary>
            public SqlDataReader GetDataReaderSP(string strSPName)
            {
                this.OpenConnection();
                this._mDataCom.CommandType = CommandType.StoredProcedure;
                this._mDataCom.CommandText = strSPName;
                this._mDataCom.CommandTimeout = 300;
                return _mDataCom.ExecuteReader(CommandBehavior.CloseConnection);
            }


            /// <summary>
            /// Follows the same result rules as GetScalar. Clearing the collection first means only
            /// this call's arrParam values are sent.
            /// </summary>
            public object GetScaler(SqlParameter[] arrParam, string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.Parameters.Clear();
                    this._mDataCom.CommandType = CommandType.Text;
                    this._mDataCom.CommandText = strSql;
                    this._mDataCom.CommandTimeout = 300;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    object Obj = _mDataCom.ExecuteScalar();
                    return Obj;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// strSql holds a stored procedure name here, because CommandType is StoredProcedure.
            /// The result is the first column of the procedure's first row.
            /// </summary>
            public object GetScalerSP(SqlParameter[] arrParam, string strSql)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.Parameters.Clear();
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = strSql;
                    this._mDataCom.CommandTimeout = 300;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    object Obj = _mDataCom.ExecuteScalar();
                    return Obj;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Always calls USP_GetMaster with the caller's parameters and returns its first result
            /// set. That table is also kept in _DataTable.
            /// </summary>
            public DataTable GetMaster(SqlParameter[] arrParam)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = "USP_GetMaster";
                    // 18000 seconds is five hours, the longest timeout in this class.
                    this._mDataCom.CommandTimeout = 18000;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    this._mDa = new SqlDataAdapter();
                    this._mDa.SelectCommand = _mDataCom;
                    _DataTable = new DataTable();
                    _mDa.Fill(_DataTable);
                    return _DataTable;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }


            public string ExecuteSqlSPS(SqlParameter[] arrParam, string strSPName)
            {
                this.OpenConnection();
                try
                {
                    this._mDataCom.CommandType = CommandType.StoredProcedure;
                    this._mDataCom.CommandText = strSPName;
                    // 600 seconds allows ten minutes, double the 300 used by the other procedure
                    // calls.
                    this._mDataCom.CommandTimeout = 600;
                    string strResult;
                    for (int X = 0; X < arrParam.Length; X++)
                    {
                        _mDataCom.Parameters.Add(arrParam[X]);
                    }
                    _mDataCom.ExecuteNonQuery();
                    // A missing @strResult makes the indexer throw, and a null Value makes
                    // ToString throw NullReferenceException.
                    strResult=(_mDataCom.Parameters["@strResult"].Value.ToString());
                    return strResult;
                }
                finally
                {
                    this.CloseConnection();
                    this.DisposeConnection();
                }
            }

            /// <summary>
            /// Looks up an active member by loginid through a separate DataUtility built with the
            /// default constructor. The query therefore always uses the configured connection
            /// string, not this instance's connection. Returns 0 when no row matches, and if
            /// several rows match, the last one read wins.
            /// </summary>
            public long GetRegistrationNo(string strValue)
            {
            long RegNumber = 0;
            DataUtility cn = new DataUtility();
            string v_strvalue = strValue.Trim();

            string ssql = " select regno from Member_master where Active=1 and loginid = @strLoginId";
            SqlParameter[] tparams = new SqlParameter[1];
            // A VarChar parameter of size 50 sends at most 50 characters, so a longer login id is
            // cut before comparison.
            tparams[0] = new SqlParameter("@strLoginId", SqlDbType.VarChar, 50);
            tparams[0].Value = v_strvalue;
            // GetDataReader ties this reader to its connection, so dr.Close below also closes that
            // connection.
            SqlDataReader dr = cn.GetDataReader(tparams, ssql);
            
            while(dr.Read())
                {
                    // The column is selected as regno but read as Regno; SqlDataReader falls back
                    // to a case-insensitive name match, so the lookup resolves. A SQL NULL here
                    // makes Convert.ToInt64 throw.
                    RegNumber = Convert.ToInt64(dr["Regno"]);
                }
            dr.Close();
            
                return RegNumber;
            }

            /// <summary>
            /// Returns 1 when member_Login has an active row (LoginActive=1) for this regno whose
            /// epassword equals the given value, and 0 otherwise. The lookup uses the configured
            /// connection through a new DataUtility.
            /// </summary>
            public int Gettransactionpassword(string mRegno,string epassword)
            {
                int result = 0;
                DataUtility cn = new DataUtility();
                string v_strvalue = epassword.Trim();

                string ssql = " Select * From member_Login where regno=@mRegno and epassword=@epassword and LoginActive=1";
                SqlParameter[] tparams = new SqlParameter[2];
                tparams[0] = new SqlParameter("@mRegno", SqlDbType.VarChar, 50);
                tparams[0].Value = mRegno;
                tparams[1] = new SqlParameter("@epassword", SqlDbType.VarChar, 50);
                tparams[1].Value = epassword;
                SqlDataReader dr = cn.GetDataReader(tparams, ssql);

                // Two matching rows give the same 1 as one; the loop only detects that at least
                // one row came back.
                while (dr.Read())
                {
                   
                    result = 1;
                }
                // Closing the reader also closes the connection it was opened with.
                dr.Close();

                return result;
            }

        /// <summary>
        /// Works like Gettransactionpassword but compares the password column. It returns 1 for a
        /// matching active login and 0 when nothing matches.
        /// </summary>
        public int Getloginpassword(string mRegno,string oldloginpass)
        {
                int result = 0;
                DataUtility cn = new DataUtility();
                string v_strvalue = oldloginpass.Trim();

                string ssql = " Select * From member_Login where regno=@mRegno and password=@password and LoginActive=1";
                SqlParameter[] tparams = new SqlParameter[2];
                tparams[0] = new SqlParameter("@mRegno", SqlDbType.VarChar, 50);
                tparams[0].Value = mRegno;
                tparams[1] = new SqlParameter("@password", SqlDbType.VarChar, 50);
                tparams[1].Value = oldloginpass;
                SqlDataReader dr = cn.GetDataReader(tparams, ssql);

                while (dr.Read())
                {

                    result = 1;
                }
                // Releases the reader, and with it the connection opened by the separate
                // DataUtility instance.
                dr.Close();

                return result;
            }

            #endregion "Procedures and Functions"

        public object oldloginpass { get; set; }
    }
}
