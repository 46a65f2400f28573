using System;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    /// <summary>
    /// 邮件设置 The alarm mail settings: the one row (ID 1) of RP_Mail.
    /// </summary>
    public class NORVAVANMailObject : NORVAVANDbObject
    {
        public NORVAVANMailObject(IDbConnection connection) : base(connection) { ID = 1; }
        public int ID { get; set; }
        public string SendMail { get; set; }
        public string ReceiverMails { get; set; }
        public string SendSMTP { get; set; }
        public string SendTitle { get; set; }
        public string SendMailPass { get; set; }
        public string SendPort { get; set; }
        /// <summary>
        /// Reads the row of RP_Mail with this ID; false when there is none.
        /// </summary>
        public override bool GetObjectByKey() => Load("RP_Mail", "ID");
        /// <summary>
        /// Writes the row of RP_Mail with this ID, inserting it when missing.
        /// </summary>
        public override bool UpdateObject() => Save("RP_Mail", "ID");
    }
}
