using System;
using System.Collections.Generic;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    /// <summary>
    /// 匹配区域 A match: the part of the DC frame that the IR frame covers, as fractions (RP_Match). With ID 0 or less UpdateObject adds a new row.
    /// </summary>
    public class NORVAVANMatchObject : NORVAVANDbObject
    {
        public NORVAVANMatchObject(IDbConnection connection) : base(connection) { }
        public int ID { get; set; }
        public string Name { get; set; }
        public float PInPX { get; set; }
        public float PInPY { get; set; }
        public float PInPWidth { get; set; }
        public float PInPHeight { get; set; }
        /// <summary>
        /// All stored matches, ordered by ID.
        /// </summary>
        public static List<NORVAVANMatchObject> GetMatchObjectList(IDbConnection connection)
        {
            List<NORVAVANMatchObject> list = new List<NORVAVANMatchObject>();
            lock (connection)
            {
                using (IDbCommand command = CreateCommand(connection, "select * from RP_Match order by ID"))
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        NORVAVANMatchObject match = new NORVAVANMatchObject(connection);
                        match.Fill(reader);
                        list.Add(match);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Reads the row of RP_Match with this ID; false when there is none.
        /// </summary>
        public override bool GetObjectByKey() => Load("RP_Match", "ID");
        /// <summary>
        /// Writes the row of RP_Match with this ID, inserting it when missing.
        /// </summary>
        public override bool UpdateObject() => Save("RP_Match", "ID");
    }
}
