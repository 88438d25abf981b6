/*
 * Returns the application's configured connection string stored under the name
 * "ConnectionStrings".
 */
using System.Configuration;

namespace Api
{
    public static class Connection
    {
        public static string GetMyConnectionString()
        {
            return ConfigurationManager.ConnectionStrings["ConnectionStrings"].ToString();
        }
    }
}
