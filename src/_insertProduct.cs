/*
 * Carries one product line as an integer pId with pPrice and qty as strings, and has no DataMember
 * attributes.
 */
using System;
using System.Security.Cryptography;

namespace Api
{
    public class _insertProduct
    {
        public Int32 pId { get; set; }

        public string pPrice { get; set; }
        public string qty { get; set; }
        

    }
}
