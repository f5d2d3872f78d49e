/*
 * Runs MySQL stored procedures, opening a fresh connection from the ClaimSearchLog connection
 * string on each call and closing it when the call returns, with each Hashtable entry becoming a
 * parameter named by its key.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace ClaimSearchINFO
{
    public class DAL
    {
        private static MySqlCommand Procedure(MySqlConnection con, string procedure, Hashtable htParam)
        {
            MySqlCommand cmd = new MySqlCommand(procedure, con);
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (DictionaryEntry param in htParam)
            {
                // Each key becomes a parameter name through ToString, so the keys must name the
                // procedure's parameters.
                cmd.Parameters.AddWithValue(param.Key.ToString(), param.Value);
            }
            return cmd;
        }

        private static MySqlConnection Open()
        {
            MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["ClaimSearchLog"].ConnectionString);
            con.Open();
            return con;
        }

        public int execute_sprc_with_return(string procedure, Hashtable htParam)
        {
            using (MySqlConnection con = Open())
            {
                // The first column of the first row is converted to int, and when there are no
                // rows ExecuteScalar returns null, which Convert.ToInt32 turns into 0.
                return Convert.ToInt32(Procedure(con, procedure, htParam).ExecuteScalar());
            }
        }

        public void execute_sprc(string procedure, Hashtable htParam)
        {
            using (MySqlConnection con = Open())
            {
                Procedure(con, procedure, htParam).ExecuteNonQuery();
            }
        }
    }
}
