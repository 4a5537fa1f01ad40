using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

public class HDDatabase
{
    #region variable declaration
    private string connectionString = ConfigurationManager.ConnectionStrings["hddb"].ConnectionString;
    #endregion

    #region Queries
    /// <summary>
    /// GetDataset - a table for each statement of the query; values are bound to @p0, @p1, ...
    /// </summary>
    public DataSet GetDataset(string query, params object[] values)
    {
        DataSet ds = new DataSet();
        using (MySqlConnection connection = new MySqlConnection(connectionString))
        {
            new MySqlDataAdapter(GetCommand(connection, query, values)).Fill(ds);
        }
        return ds;
    }

    /// <summary>
    /// GetColumnValue - the first value that the query returns, "" when there is none
    /// </summary>
    public string GetColumnValue(string query, params object[] values)
    {
        DataTable dt = GetDataset(query, values).Tables[0];
        return dt.Rows.Count == 0 ? "" : Convert.ToString(dt.Rows[0][0]);
    }

    public string GetColumnValue(string table, string column, string where)
    {
        return GetColumnValue("select " + column + " from " + table + " where " + where);
    }

    /// <summary>
    /// ExecuteNonQuery - runs a statement; the number of rows it changed
    /// </summary>
    public int ExecuteNonQuery(string query, params object[] values)
    {
        using (MySqlConnection connection = new MySqlConnection(connectionString))
        {
            connection.Open();
            return GetCommand(connection, query, values).ExecuteNonQuery();
        }
    }

    private MySqlCommand GetCommand(MySqlConnection connection, string query, object[] values)
    {
        MySqlCommand command = new MySqlCommand(query, connection);
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i]);
        }
        return command;
    }
    #endregion
}
