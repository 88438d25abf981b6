/*
 * Obtains a 64-bit number from the stored procedure Sp_genOTP by reading its output parameter,
 * opening a connection on each call and closing it when done.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Api
{
    public class otp
    {
        public long getOtp()
        {
            SqlCommand cmd = null;
            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionStrings"].ToString());
            DataUtility objData = new DataUtility();
            cmd = new SqlCommand();
            cmd.CommandText = "Sp_genOTP";
            cmd.Connection = con;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter outpara = new SqlParameter("@intresult", SqlDbType.BigInt);
            outpara.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(outpara);
            con.Open();
            try
            {
                // The reader is closed before outpara is read because ADO.NET fills output
                // parameters only after the reader is closed.
                SqlDataReader dr = cmd.ExecuteReader();
                dr.Close();
                // A DBNull result becomes an empty string here, which Convert.ToInt64 rejects with
                // a FormatException.
                long otp = Convert.ToInt64(outpara.Value.ToString());
                return otp;
            }
            finally
            {
                // Runs even when execution or conversion throws, so the connection is released;
                // Open sits before the try, so a failed Open never reaches this.
                con.Close();
            }

        }
    }
}
