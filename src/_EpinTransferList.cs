/*
 * Records one epin transfer with LoginID, NameBy, NameTo, EpinID, EpinNumber and TransferDate. All
 * six are strings in DataMember order 0 to 5, so the id and the date are text.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Api
{
    public class _EpinTransferList
    {
        [DataMember(Order = 0)]
        public string LoginID { get; set; }
        [DataMember(Order = 1)]
        public string NameBy { get; set; }
        [DataMember(Order = 2)]
        public string NameTo { get; set; }
        [DataMember(Order = 3)]
        public string EpinID { get; set; }
        [DataMember(Order = 4)]
        public string EpinNumber { get; set; }
        [DataMember(Order = 5)]
        public string TransferDate { get; set; }
    }
}
