using System;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    public class NORVAVANMailObject : NORVAVANDbObject
    {
        public NORVAVANMailObject(IDbConnection connection) : base(connection) { }
        public int ID { get; set; }
        public string SendMail { get; set; }
        public string ReceiverMails { get; set; }
        public string SendSMTP { get; set; }
        public string SendTitle { get; set; }
        public string SendMailPass { get; set; }
        public string SendPort { get; set; }
        public override bool GetObjectByKey() => throw new NotImplementedException();
        public override bool UpdateObject() => throw new NotImplementedException();
    }
}
