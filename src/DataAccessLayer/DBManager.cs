/*
 * Wraps one MariaDB connection for callers that follow a set order: fill a parameter array with
 * CreateParameters and AddParameters, call Open, then run ExecuteDataSet or ExecuteNonQuery. Both
 * execute methods build their command on the shared connection and attach the current array.
 * Output values are read back through Parameters afterwards. Dispose releases the connection, and
 * a later Open builds a new one.
 */
using System;
using System.Data;
using MySqlConnector;

namespace DataAccessLayer
{
    /// <summary>Runs commands on one MariaDB connection with the parameters set before the call.</summary>
    public class DBManager : IDisposable
    {
        private readonly string connectionString;
        private MySqlConnection connection;
        /// <summary>
        /// Stays attached to every later command until CreateParameters replaces it; null means
        /// commands carry no parameters.
        /// </summary>
        private MySqlParameter[] parameters;

        public DBManager(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>The parameters of the last call; output ones hold their values after it.</summary>
        public MySqlParameter[] Parameters
        {
            get { return parameters; }
        }

        /// <summary>Opens the connection, unless it is open already; works again after Dispose().</summary>
        public void Open()
        {
            if (connection == null)
            {
                connection = new MySqlConnection(connectionString);
            }
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        public void CreateParameters(int count)
        {
            // Slots start empty and are filled by index through AddParameters, so count sets how
            // many parameters the next commands can carry.
            parameters = new MySqlParameter[count];
        }

        /// <param name="direction">"Input" or "Output".</param>
        public void AddParameters(int index, string name, object value, string direction, int size)
        {
            parameters[index] = new MySqlParameter(name, value);
            // Enum.Parse matches a ParameterDirection member name case-sensitively, so any member
            // name works; text that names no member throws ArgumentException.
            parameters[index].Direction = (ParameterDirection)Enum.Parse(typeof(ParameterDirection), direction);
            parameters[index].Size = size;
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            DataSet ds = new DataSet();
            // Fill adds one DataTable to the set for each result set the command returns.
            new MySqlDataAdapter(CreateCommand(commandType, commandText)).Fill(ds);
            return ds;
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return CreateCommand(commandType, commandText).ExecuteNonQuery();
        }

        private MySqlCommand CreateCommand(CommandType commandType, string commandText)
        {
            MySqlCommand command = new MySqlCommand(commandText, connection);
            command.CommandType = commandType;
            if (parameters != null)
            {
                // The same parameter objects go on the command, so output values written by the
                // server show up in Parameters after the call.
                command.Parameters.AddRange(parameters);
            }
            return command;
        }

        public void Dispose()
        {
            if (connection != null)
            {
                connection.Dispose();
                // Clearing the field makes the next Open build a new connection instead of
                // reopening the disposed one.
                connection = null;
            }
        }
    }
}
