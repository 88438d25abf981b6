/*
 * Holds two data carriers with string values only: _maincategory with an id, a name and an image
 * URL, and _eventdetails with seven event fields. _maincategory uses auto-properties.
 * _eventdetails keeps explicit private fields behind pass-through properties, so each property
 * reads and writes exactly one field with no checks or conversion. Dates and times are stored as
 * the text they are given.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.Data.SqlClient;

namespace Api
{
    public class _maincategory
    {
        [DataMember(Order = 0)]
        public string ImCatid
        {
            get;
            set;
        }

        [DataMember(Order = 1)]
        public string ImCatName
        {
            get;
            set;
        }

        [DataMember(Order = 2)]
        public string Imcatimgurl
        {
            get;
            set;
        }

    }
    public class _eventdetails
    {
        /// <summary>
        /// These are the backing fields for the properties below. Each stays null until its
        /// property is set, and nothing else in the class reads or writes them.
        /// </summary>
        string eventdate;
        string eventvenue;
        string eventname;
        string eventdesc;
        string eventtime;
        string statename;
        string cityname;
        /// <summary>
        /// Property names differ from the field names, for example ieventdate over eventdate, so
        /// anything reading public members sees the property names, not these fields.
        /// </summary>
        [DataMember(Order = 0)]
        public string ieventdate
        {
            get { return eventdate; }
            set
            { eventdate = value; }

        }
        [DataMember(Order = 1)]
        public string Ieventvenue
        {
            get { return eventvenue; }
            set
            { eventvenue = value; }

        }
        [DataMember(Order = 2)]
        public string Ieventname
        {
            get { return eventname; }
            set
            { eventname = value; }

        }
        [DataMember(Order = 3)]
        public string Ieventdesc
        {
            get { return eventdesc; }
            set
            { eventdesc = value; }

        }
        [DataMember(Order = 4)]
        public string Ieventtime
        {
            get { return eventtime; }
            set
            { eventtime = value; }

        }
        [DataMember(Order = 5)]
        public string Istatename
        {
            get { return statename; }
            set
            { statename = value; }

        }
        [DataMember(Order = 6)]
        public string Icityname
        {
            get { return cityname; }
            set
            { cityname = value; }

        }
    }
}
